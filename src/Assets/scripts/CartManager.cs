/*
 * Drives the cart screen UI on top of the CartHandler it finds by tag. The cart buttons on the
 * catalogue screens rebuild the scroll list from the handler's parallel lists and then navigate to
 * the cart screen. Each row's remove button calls updateCartRemove, which updates the handler,
 * destroys the matching row and refreshes the counts and total. Product screens add items through
 * updateCartAdd, and the checkout and confirm methods move between screens and finally empty the
 * cart. Awake finds the navigation, cart and label components before Start wires the listeners
 * that use them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CartManager : MonoBehaviour {

	public ScrollRect scrollView;
	public GameObject scrollContent;
	public GameObject scrollItemPrefab_S;
	public GameObject scrollItemPrefab_P;
	public Text totalText;
	public Button checkoutBtn;
	public Button cartBtnCat;
	public Button cartBtnSVDR;
	public Button cartBtnDVDR;
	public Button cartBtnCDS;
	public Text cartTextCat;
	public Text cartTextSVDR;
	public Text cartTextDVDR;
	public Text cartTextCDS;

	private BasicNavigationScript cartScreenNavigation;
	private CartHandler cartHandler;
	private LabelsAnimManager labelsManager;
	private string catCheck;

	// Start is called before the first frame update
	void Start () {
		// Listeners run in the order they were added, so the list is rebuilt before nav5 switches
		// screens.
		cartBtnCat.onClick.AddListener (delegate {
			openCart ();
		});
		cartBtnCat.onClick.AddListener (delegate {
			cartScreenNavigation.nav5 ();
		});

		cartBtnSVDR.onClick.AddListener (delegate {
			openCart ();
		});
		cartBtnSVDR.onClick.AddListener (delegate {
			cartScreenNavigation.nav5 ();
		});

		cartBtnDVDR.onClick.AddListener (delegate {
			openCart ();
		});
		cartBtnDVDR.onClick.AddListener (delegate {
			cartScreenNavigation.nav5 ();
		});
		cartBtnDVDR.onClick.AddListener (delegate {
			openCart ();
		});
		cartBtnDVDR.onClick.AddListener (delegate {
			cartScreenNavigation.nav5 ();
		});

		cartBtnCDS.onClick.AddListener (delegate {
			openCart ();
		});
		cartBtnCDS.onClick.AddListener (delegate {
			cartScreenNavigation.nav5 ();
		});

		checkoutBtn.onClick.AddListener (() => checkout_click ());

	}

	private void Awake () {
		cartScreenNavigation = FindObjectOfType<BasicNavigationScript> ();
		cartHandler = GameObject.FindGameObjectWithTag ("CartHandler").GetComponent<CartHandler> ();
		labelsManager = GameObject.FindGameObjectWithTag ("LabelHandler").GetComponent<LabelsAnimManager> ();
	}

	private void openCart () {
		// Clear Cart View list
		for (int i = scrollContent.transform.childCount - 1; i >= 0; i--) {
			// Destroy takes effect at the end of the frame, so the old rows still count as
			// children until then.
			Destroy (scrollContent.transform.GetChild (i).transform.gameObject);
		}

		// Update Cart view list
		for (int i = 0; i < cartHandler.getCartCount (); i++) {
			// Every row is rebuilt from the handler on each opening, one per cart index.
			GameObject stuffObj = Instantiate (scrollItemPrefab_S);
			// The two pants categories use the _P row prefab, and every other category uses _S.
			if (cartHandler.Categories[i].Equals ("dress-pants") || cartHandler.Categories[i].Equals ("jeans")) {
				stuffObj = Instantiate (scrollItemPrefab_P);
			}

			stuffObj.transform.SetParent (scrollContent.transform, false);
			// Prefab children are read by position: 0 is the image holding a PrivateData id, 1 the
			// title, 2 the remove button, 3 the size, 4 the quantity and 5 the price. Reordering
			// the prefab's children breaks this.
			stuffObj.transform.GetChild (0).GetComponent<Image> ().sprite = cartHandler.Images[i].sprite;
			stuffObj.transform.GetChild (0).GetComponent<PrivateData> ().Id = cartHandler.SelectedItemIDs[i];

			stuffObj.transform.GetChild (1).GetComponent<Text> ().text = cartHandler.Titles[i];
			stuffObj.transform.GetChild (3).GetComponent<Text> ().text = "Size: " + cartHandler.Sizes[i];
			stuffObj.transform.GetChild (4).GetComponent<Text> ().text = "Quantity: " + cartHandler.Qtys[i];
			stuffObj.transform.GetChild (5).GetComponent<Text> ().text = "Rs. " + cartHandler.Prices[i];

			// A local declared inside the loop, so each remove listener captures its own row's id
			// and not the loop counter.
			string gid = cartHandler.SelectedItemIDs[i];

			stuffObj.transform.GetChild (2).GetComponent<Button> ().onClick.AddListener (delegate {
				updateCartRemove (gid);
			});

		}

		totalText.text = "Rs. " + cartHandler.getTotalBill ().ToString ();

	}

	void checkout_click () {
		if (cartHandler.getCartCount () == 0) {
			labelsManager.DisplayNoItemsMsg ();
		} else {
			cartScreenNavigation.nav7 ();
		}
	}

	// For Adding Item bruh...
	public void updateCartAdd (string id, Image img, string title, string size, string qty, string price, string cat) {
		// An id already in the cart is refused with a message, and the existing entry's quantity
		// is left unchanged.
		if (cartHandler.checkNewId (id) == false) {
			cartHandler.addToCart (id, img, title, size, qty, price, cat);
			setCartCountText ();
			labelsManager.DisplayAddItemMsg ();
		} else {
			labelsManager.DisplayAlreadyAddMsg ();
		}

	}

	// For Removing Item bruh...
	public void updateCartRemove (string id) {
		// This guard keeps removeFromCart from ever receiving an id that isn't in the cart.
		if (cartHandler.checkNewId (id) == true) {
			cartHandler.removeFromCart (id);

			// Update Cart view list
			for (int i = scrollContent.transform.childCount - 1; i >= 0; i--) {
				// Destroys only the first row, from the end, whose PrivateData id matches, so the
				// whole list need not be rebuilt.
				Transform item = scrollContent.transform.GetChild (i);
				if (item.GetChild (0).GetComponent<PrivateData> ().Id.Equals (id) == true) {
					Destroy (item.transform.gameObject);
					break;
				}
			}

			// Update other stuff
			setCartCountText ();
			totalText.text = "Rs. " + cartHandler.getTotalBill ().ToString ();
			labelsManager.DisplayDeletedItemMsg ();
		}
	}

	/// <summary>
	/// The same count appears on all four cart buttons, for example "(3)".
	/// </summary>
	public void setCartCountText () {
		cartTextCat.text = "(" + cartHandler.getCartCount ().ToString () + ")";
		cartTextSVDR.text = "(" + cartHandler.getCartCount ().ToString () + ")";
		cartTextDVDR.text = "(" + cartHandler.getCartCount ().ToString () + ")";
		cartTextCDS.text = "(" + cartHandler.getCartCount ().ToString () + ")";
	}

	public string getTotalBill () {
		return cartHandler.getTotalBill ().ToString ();
	}

	/// <summary>
	/// Returns the handler's own list, not a copy, and getStuffTypes and getStuffQtys do the same.
	/// Because resetCart later assigns new lists, a caller that holds these references keeps the
	/// old contents.
	/// </summary>
	public List<string> getStuffIDs () {
		return cartHandler.SelectedItemIDs;
	}

	public List<string> getStuffTypes () {
		return cartHandler.Categories;
	}

	public List<string> getStuffQtys () {
		return cartHandler.Qtys;
	}

	public void customerDetailsNav () {
		cartScreenNavigation.nav9 ();
	}

	public void setCatCheck (string cat) {
		catCheck = cat;
	}

	/// <summary>
	/// Goes back to the screen that matches the last setCatCheck value, so setCatCheck must run
	/// first. Any value other than "Single" or "Double" leaves the screen unchanged.
	/// </summary>
	public void CustDetBackNav () {
		if (catCheck.Equals ("Single")) {
			cartScreenNavigation.nav8_1 ();

		} else if (catCheck.Equals ("Double")) {
			cartScreenNavigation.nav8_2 ();
		}
	}

	public string getCatCheck () {
		return catCheck;
	}

	/// <summary>
	/// Navigates to the confirmation screen, then empties the cart and resets the count labels and
	/// the total text.
	/// </summary>
	public void confirmBtnNav () {
		cartScreenNavigation.nav11 ();
		cartHandler.resetCart ();
		setCartCountText ();
		totalText.text = "Rs. 0";

	}

}
