/*
 * Holds the cart as seven parallel lists, where one index across every list describes one item,
 * plus a running integer total. addToCart appends to each list and adds price times quantity to
 * the total. removeFromCart finds the id's index, subtracts that item's share of the total, then
 * removes that index from every list so the lists stay aligned. resetCart swaps in new empty lists
 * and sets the total to zero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Database;
using System;

public class CartHandler : MonoBehaviour {

	private List<string> selectedItemIDs;
	private List<Image> images;
	private List<string> titles;
	private List<string> sizes;
	private List<string> qtys;
	private List<string> prices;
	private List<string> categories;
	private int totalPrice;

	// Start is called before the first frame update
	void Start () {
		// The lists are created here, so addToCart or removeFromCart called before this object's
		// Start runs would find them null.
		selectedItemIDs = new List<string> ();
		images = new List<Image> ();
		titles = new List<string> ();
		sizes = new List<string> ();
		qtys = new List<string> ();
		prices = new List<string> ();
		categories = new List<string> ();
	}

	public List<string> SelectedItemIDs { get => selectedItemIDs; set => selectedItemIDs = value; }
	public List<Image> Images { get => images; set => images = value; }
	public List<string> Titles { get => titles; set => titles = value; }
	public List<string> Sizes { get => sizes; set => sizes = value; }
	public List<string> Qtys { get => qtys; set => qtys = value; }
	public List<string> Prices { get => prices; set => prices = value; }
	public List<string> Categories { get => categories; set => categories = value; }
	public int TotalPrice { get => totalPrice; set => totalPrice = value; }

	public void addToCart (string id, Image img, string title, string size, string qty, string price, string cat) {
		SelectedItemIDs.Add (id);
		Images.Add (img);
		Titles.Add (title);
		Sizes.Add (size);
		Qtys.Add (qty);
		Prices.Add (price);
		Categories.Add (cat);
		// Both strings must parse as integers, or int.Parse throws after the lists have already
		// been appended; for example, price "1500" with qty "2" adds 3000.
		TotalPrice = TotalPrice + ((int.Parse (price)) * (int.Parse (qty)));

	}

	/// <summary>
	/// The id must be present, because IndexOf gives -1 otherwise and the indexing below throws;
	/// CartManager.updateCartRemove checks with checkNewId first. Only the first matching entry is
	/// removed.
	/// </summary>
	public void removeFromCart (string id) {
		int removeIndex = SelectedItemIDs.IndexOf (id);

		// Subtract before the RemoveAt calls, while Prices and Qtys still hold this item at
		// removeIndex.
		TotalPrice = TotalPrice - ((int.Parse (Prices[removeIndex])) * (int.Parse (Qtys[removeIndex])));

		SelectedItemIDs.RemoveAt (removeIndex);
		Images.RemoveAt (removeIndex);
		Titles.RemoveAt (removeIndex);
		Sizes.RemoveAt (removeIndex);
		Qtys.RemoveAt (removeIndex);
		Prices.RemoveAt (removeIndex);
		Categories.RemoveAt (removeIndex);
	}

	/// <summary>
	/// Assigns new lists rather than clearing the old ones, so lists handed out earlier through the
	/// properties keep their contents.
	/// </summary>
	public void resetCart () {
		SelectedItemIDs = new List<string> ();
		Images = new List<Image> ();
		Titles = new List<string> ();
		Sizes = new List<string> ();
		Qtys = new List<string> ();
		Prices = new List<string> ();
		Categories = new List<string> ();
		TotalPrice = 0;
	}

	public int getCartCount () {
		return SelectedItemIDs.Count;
	}

	public int getTotalBill () {
		return TotalPrice;
	}

	/// <summary>
	/// True when the id is already in the cart.
	/// </summary>
	public bool checkNewId (string id) {
		return SelectedItemIDs.Contains (id);
	}

}
