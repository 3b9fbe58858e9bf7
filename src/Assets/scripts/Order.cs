/*
 * Holds an order's id, bill, date-time and status as strings, all set to empty in Start.
 * validateItems is true only when bill, date-time and status are all non-empty. The id isn't
 * checked, so an order can pass before it has one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Order : MonoBehaviour {

    private string O_id;
    private string O_bill;
    private string O_DateTime;
    private string O_Status;

    // Start is called before the first frame update
    void Start () {
        setOid ("");
        setOBill ("");
        setODateTime ("");
        setOStatus ("");
    }

    //----------------------
    //  SETTER FUNCTIONS

    public void setOid (string id) {
        O_id = id;
    }

    public void setOBill (string bill) {
        O_bill = bill;
    }

    public void setODateTime (string dt) {
        O_DateTime = dt;
    }
    public void setOStatus (string st) {
        O_Status = st;
    }

    //-----------------------
    //  GETTER FUNCTIONS

    public string getOid () {
        return O_id;
    }

    public string getOBill () {
        return O_bill;
    }

    public string getODateTime () {
        return O_DateTime;
    }
    public string getOStatus () {
        return O_Status;
    }

    //----------------------
   
	public bool validateItems () {
        // Must run after Start, because before it the fields are null and the Equals calls throw.
        if (getOBill().Equals ("") || getODateTime().Equals ("") || getOStatus().Equals ("")) {
            return false;
        }

        return true;
    }
	
}
