/*
 * Stores one string identifier on a GameObject through the Id property.
 */
using UnityEngine;

public class PrivateData : MonoBehaviour {
  

    private string id;
    public string Id
    {
        set
        {
            this.id = value;
        }
        get
        {
            return this.id;
        }
    }
  
}
