/*
 * Backs a single-product screen. setCategory stores the category, rebuilds the top bar title from
 * it and refills the size and colour dropdowns. The setters for id, price and image record the
 * chosen product, and the image setter shows its sprite, or UIMask when the image is null.
 * setSizeText and setColorText copy dropdown choices into text labels. The quantity lives only in
 * qtyText and is parsed back each time it changes, and ClearScrollContents empties the scroll
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VDRStuff : MonoBehaviour
{
    //Scroll View
    public ScrollRect scrollView;
    public GameObject scrollContent;
    public GameObject scrollItemPrefab_S;
    public GameObject scrollItemPrefab_P;

    //Other
    public GameObject stuffObj;
    public Dropdown sizeDropdown;
    public Dropdown colorDropdown;
    public Text sizeText;
    public Text colorText;
    public Text qtyText;
    public Text topbarText;
    public Sprite UIMask;

    private string Category;
    private string selectedID;
    private string selectedPrice;
    private Image selectedImage;
    private List<string> dropDownItems;

    //Dropdown Builder Functions
    public void resetDropdowns () {
        sizeDropdown.ClearOptions();
        colorDropdown.ClearOptions();
    }

    /// <summary>
    /// Size options depend on the category, and a category outside the three branches gets no size
    /// options. Every non-null category gets the colour list.
    /// </summary>
    public void setDropdownsOptions()
    {
        if (getCategory() != null)
        {
            if (getCategory().Equals("t-shirts"))
            {
                dropDownItems = new List<string>() { "S", "M", "L", "XL" };
                sizeDropdown.AddOptions(dropDownItems);
            }
            else if (getCategory().Equals("half-sleeves") || getCategory().Equals("full-sleeves"))
            {
                dropDownItems = new List<string>() { "15-in", "15.5-in", "16-in", "16.5-in" };
                sizeDropdown.AddOptions(dropDownItems);
            }
            else if (getCategory().Equals("dress-pants") || getCategory().Equals("jeans"))
            {
                dropDownItems = new List<string>() { "32", "34", "36", "38" };
                sizeDropdown.AddOptions(dropDownItems);
            }
            dropDownItems = new List<string>() { "Any", "Black", "Green", "Blue", "Red", "Purple", "Yellow", "White" };
            colorDropdown.AddOptions(dropDownItems);
        }

    }

    //Topbar Builder Functions
    public void setTopBarTitle () {
        if (getCategory() != null)
        {
            // Each hyphen-separated word gets an upper-case first letter and the hyphens stay; for
            // example, "dress-pants" becomes "Dress-Pants" and "t-shirts" becomes "T-Shirts".
            string[] words = getCategory().Split('-');
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = (char.ToUpper(words[i][0]) + words[i].Substring(1));
            }
            String newTitle = words[0];
            for (int i = 1; i < words.Length; i++)
            {
                newTitle = newTitle + "-" + words[i];
            }
            topbarText.text = newTitle;

        }
    }

    public string getTopBarTitle () {
        return topbarText.text;
    }

    //Setters & Getters
    public void setSizeText()
    {
        // Reads the currently chosen option, so the dropdown must have options or the indexing
        // throws.
        sizeText.text = sizeDropdown.options[sizeDropdown.value].text;
    }

    public void setColorText () {
        colorText.text = colorDropdown.options[colorDropdown.value].text;
    }

    public void setQtyText(string qty)
    {
        qtyText.text = qty;
    }

    public string getQtyText()
    {
        return qtyText.text;
    }

    /// <summary>
    /// qtyText must hold an integer, because the count is parsed back from the label on every step.
    /// </summary>
    public void increaseQty()
    {
        int q = int.Parse(qtyText.text);
        q++;
        setQtyText(q.ToString());
    }

    public void decreaseQty()
    {
        int q = int.Parse(qtyText.text);
        // Stepping down stops at 1: from 1 the quantity stays 1.
        if (q != 1)
        {
            q--;
        }
        setQtyText(q.ToString());
    }

    public string getColor()
    {
        return colorText.text;
    }

    public void setColor(string color)
    {
        colorText.text = color;

    }
    public string getSize()
    {
        return sizeText.text;
    }

    public void setSize(string size)
    {
        sizeText.text = size;

    }

	/// <summary>
	/// The order of these calls matters. The title and dropdown builders read Category, and the
	/// dropdowns are cleared before options are added so that repeated calls don't pile options up.
	/// </summary>
	public void setCategory(string cat) {
		Category = cat;
        setTopBarTitle();
        resetDropdowns();
        setDropdownsOptions();
	}

	public string getCategory(){
		return Category;
	}

    public void setSelectedID (string ID) {
        selectedID = ID;
    }

    public string getSelectedID () {
        return selectedID;
    }

    public void setSelectedPrice(string price)
    {
        selectedPrice = price;
    }

    public string getSelectedPrice()
    {
        return selectedPrice;
    }

    /// <summary>
    /// A null image is still stored, but stuffObj shows UIMask instead of a sprite.
    /// </summary>
    public void setSelectedImage(Image image) {
        selectedImage = image;
        if (selectedImage != null)
        {
            setStuffObjSprite(selectedImage.sprite);
        }
        else
        {
            setStuffObjSprite(UIMask);
        }
    }

    public Image getSelectedImage()
    {
        return selectedImage;
    }

    public void setStuffObjSprite(Sprite sprite)
    {
        stuffObj.GetComponent<Image>().sprite = sprite;
    }

    //Clear Scroll Contents
    public void ClearScrollContents()
    {
        //Clear List
        for (int i = scrollContent.transform.childCount - 1; i >= 0; i--)
        {
            // Destroy takes effect at the end of the frame, so these children are still counted
            // until then.
            Destroy(scrollContent.transform.GetChild(i).transform.gameObject);
        }
    }

}
