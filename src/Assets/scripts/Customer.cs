/*
 * Stores customer details as strings and checks them. validateItems runs its checks in a fixed
 * order and returns the first failing code: "MF" if name, phone, CNIC or address is empty, then
 * "IPN" from the phone check, then "INIC" from the CNIC check, and otherwise "OK". The id is never
 * checked.
 */
using UnityEngine;

public class Customer : MonoBehaviour {

    private string customer_id;
    private string customer_name;
    private string customer_phone;
    private string customer_cnic;
    private string customer_address;

    // Start is called before the first frame update
    void Start () {
        setCid ("");
        setCName ("");
        setCCnic ("");
        setCPhone ("");
        setCAddress ("");
    }

    //----------------------
    //  SETTER FUNCTIONS

    public void setCid (string id) {
        customer_id = id;
    }

    public void setCName (string name) {
        customer_name = name;
    }
    public void setCPhone (string phone) {
        customer_phone = phone;
    }
    public void setCCnic (string cnic) {
        customer_cnic = cnic;
    }
    public void setCAddress (string add) {
        customer_address = add;
    }

    //-----------------------
    //  GETTER FUNCTIONS

    public string getCid () {
        return customer_id;
    }

    public string getCName () {
        return customer_name;
    }

    public string getCPhone () {
        return customer_phone;
    }

    public string getCCnic () {
        return customer_cnic;
    }

    public string getCAddress () {
        return customer_address;
    }

    //--------------------------

	public bool validatePhone () {
		// Counts every character that is not whitespace, and exactly 11 passes. A 12-character
		// value containing one space passes, while dashes and letters are counted like digits.
		char[] charphone = getCPhone().ToCharArray();
		int counter = 0;
		for(int i=0 ; i<charphone.Length; i++) {
			if(char.IsWhiteSpace(charphone[i])==false) {
			counter++;
			}
		}
		if(counter==11) {
			return true;
		} return false;
	}

	/// <summary>
	/// Counts the same way as validatePhone but needs exactly 13 non-whitespace characters.
	/// </summary>
	public bool validateCnic () {
		char[] charcnic = getCCnic().ToCharArray();
		int counter = 0;
		for(int i=0 ; i<charcnic.Length; i++) {
			if(char.IsWhiteSpace(charcnic[i])==false) {
			counter++;
			}
		}
		if(counter==13){
			return true;
		} return false;
	}

    public string validateItems () {
        if (getCName().Equals ("") || getCPhone().Equals ("") || getCCnic().Equals ("") || getCAddress().Equals ("")) {
            return "MF";
        }
		if (validatePhone () == false) {
            return "IPN";
        }
        if (validateCnic () == false) {
            return "INIC";
        }
        return "OK";
    }

}
