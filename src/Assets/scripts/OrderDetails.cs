/*
 * Holds an order-details id and three item lists of ids, types and quantities. Start sets the id
 * to empty and the lists to null, and validateItems stays false until all three lists are set.
 * Neither the id nor the list contents are checked, so empty lists pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrderDetails : MonoBehaviour {

    private string Od_id;
    private List<string> stuff_ids;
    private List<string> stuff_types;
    private List<string> stuff_qtys;


    // Start is called before the first frame update
    void Start () {
        setOdid("");
        setOdStuffIds (null);
        setOdStuffQtys (null);
        setOdStuffTypes (null);
    }

    //----------------------
    //  SETTER FUNCTIONS

    public void setOdid (string id) {
        Od_id = id;
    }

    /// <summary>
    /// Keeps the reference it is given, so later changes to the caller's list show up here;
    /// CartManager's getStuff methods hand out the cart's own lists.
    /// </summary>
    public void setOdStuffIds (List<string> ids) {
        stuff_ids = ids;
    }

    public void setOdStuffTypes (List<string> types) {
        stuff_types = types;
    }

    public void setOdStuffQtys (List<string> qtys) {
        stuff_qtys = qtys;
    }

    //-----------------------
    //  GETTER FUNCTIONS

    public string getOdid () {
        return Od_id;
    }

    public List<string> getOdStuffIDs () {
        return stuff_ids;
    }

    public List<string> getOdStuffTypes () {
        return stuff_types;
    }

    public List<string> getOdStuffQtys () {
        return stuff_qtys;
    }

    //-------------------------

    public bool validateItems () {
        if (this.getOdStuffIDs() == null || this.getOdStuffQtys() == null || this.getOdStuffTypes() == null) {
            return false;
        }
        return true;
    }

}
