/*
 * Backs a two-product screen that pairs a top (A) with pants (B). setCategoryA only stores its
 * value, while setCategoryB also sets the top bar title and rebuilds both dropdowns, so A must be
 * set before B for the options to match. Each side keeps its own id, price, image and display
 * title, and the images are shown on stuffObj_S and stuffObj_P. Size and waist choices are copied
 * from the dropdowns into labels, one shared quantity lives in qtyText, and ClearScrollContents
 * empties both scroll lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VDRStuff_2 : MonoBehaviour {

    //Scroll View
    public ScrollRect scrollView_L;
    public GameObject scrollContent_L;

    public ScrollRect scrollView_R;
    public GameObject scrollContent_R;

    public GameObject scrollItemPrefab_S;
    public GameObject scrollItemPrefab_P;

    //Other
    public GameObject stuffObj_S;
    public GameObject stuffObj_P;
    public Dropdown sizeDropdown;
    public Dropdown waistDropdown;
    public Text sizeText;
    public Text waistText;
    public Text qtyText;
    public Text topbarText;
    public Sprite UIMask;

    private string Category_A;
    private string Category_B;
    private string selectedID_A;
    private string selectedID_B;
    private string selectedPrice_A;
    private string selectedPrice_B;
    private Image selectedImage_A;
    private Image selectedImage_B;
    private string title_A;
    private string title_B;
    private List<string> dropDownItems;

    //Topbar Builder Functions
    public void setTopBarTitle()
    {
        // A fixed title that doesn't depend on either category.
        topbarText.text = "2 in One";
    }
    public string getTopBarTitle()
    {
        return topbarText.text;
    }

    //Dropdown Builder Functions
    public void resetDropdowns()
    {
        sizeDropdown.ClearOptions();
        waistDropdown.ClearOptions();
    }

    public void setDropdownsOptions()
    {
        // Nothing is added unless both categories are set. If A is null, the dropdowns stay empty
        // after the reset in setCategoryB.
        if (getCategoryA() != null && getCategoryB() != null)
        {
            //Size dropdown item list
            if (getCategoryA().Equals("half-sleeves") || getCategoryA().Equals("full-sleeves"))
            {
                // Size options and title A come from category A. Any other category adds no sizes
                // and leaves title A at its previous value.
                dropDownItems = new List<string>() { "15-in", "15.5-in", "16-in", "16.5-in" };
                sizeDropdown.AddOptions(dropDownItems);
                if (getCategoryA().Equals("half-sleeves"))
                {
                    setTitleA("Half Sleeves");
                }
                else if (getCategoryA().Equals("full-sleeves"))
                {
                    setTitleA("Full Sleeves");
                }
            }
            else if (getCategoryA().Equals("t-shirts"))
            {
                dropDownItems = new List<string>() { "S", "M", "L", "XL" };
                sizeDropdown.AddOptions(dropDownItems);
                setTitleA("T-Shirt");
            }

            //Waist dropdown item list
            dropDownItems = new List<string>() { "32", "34", "36", "38" };
            // The same four waist options are added for every pair, whatever category B is.
            waistDropdown.AddOptions(dropDownItems);

            // Title B is set only for the two pants categories, and any other category keeps the
            // previous title.
            if (getCategoryB().Equals("jeans"))
            {
                setTitleB("Jeans");

            }
            else if (getCategoryB().Equals("dress-pants"))
            {
                setTitleB("Dress Pant");
            }

        }
    }

    /// <summary>
    /// Only stores the value; nothing is rebuilt until setCategoryB runs.
    /// </summary>
    public void setCategoryA(string cat)
    {
        Category_A = cat;
    }

    /// <summary>
    /// Rebuilds after storing, so the checks read the new category B together with whatever A was
    /// set earlier.
    /// </summary>
    public void setCategoryB(string cat)
    {
        Category_B = cat;
        setTopBarTitle();
        resetDropdowns();
        setDropdownsOptions();
    }

    public string getCategoryA()
    {
        return Category_A;
    }
    public string getCategoryB()
    {
        return Category_B;
    }

    public void setTitleA (string title) {
        title_A = title;
    }

    public void setTitleB (string title) {
        title_B = title;
    }

    public string getTitleA () {
        return title_A;
    }

    public string getTitleB () {
        return title_B;
    }

    //Setters and Getters

    public void setSizeText()
    {
        // Reads the chosen option, which throws when the dropdown is empty, for example when
        // category A matched none of the size lists.
        sizeText.text = sizeDropdown.options[sizeDropdown.value].text;
    }

    public void setWaistText()
    {
        waistText.text = waistDropdown.options[waistDropdown.value].text;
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
    /// One quantity covers the whole pair, and the value is parsed back from qtyText each time.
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

    public string getWaist()
    {
        return waistText.text;
    }

    public void setWaist(string waist)
    {
        waistText.text = waist;

    }

    public string getSize()
    {
        return sizeText.text;
    }

    public void setSize(string size)
    {
        sizeText.text = size;
    }

    public void setSelectedID_A(string ID)
    {
        selectedID_A = ID;
    }

    public string getSelectedID_A()
    {
        return selectedID_A;
    }

    public void setSelectedID_B(string ID)
    {
        selectedID_B = ID;
    }

    public string getSelectedID_B()
    {
        return selectedID_B;
    }

    public void setSelectedPrice_A(string price)
    {
        selectedPrice_A = price;
    }

    public string getSelectedPrice_A()
    {
        return selectedPrice_A;
    }

    public void setSelectedPrice_B(string price)
    {
        selectedPrice_B = price;
    }

    public string getSelectedPrice_B()
    {
        return selectedPrice_B;
    }

    /// <summary>
    /// A null image is still stored, but stuffObj_S shows UIMask; setSelectedImage_B does the same
    /// for stuffObj_P.
    /// </summary>
    public void setSelectedImage_A(Image image)
    {
        selectedImage_A = image;
        if (selectedImage_A != null)
        {
            setStuffObjSprite_A(selectedImage_A.sprite);
        }
        else
        {
            setStuffObjSprite_A(UIMask);
        }
    }

    public Image getSelectedImage_A()
    {
        return selectedImage_A;
    }

    public void setSelectedImage_B(Image image)
    {
        selectedImage_B = image;
        if (selectedImage_B != null)
        {
            setStuffObjSprite_B(selectedImage_B.sprite);
        }
        else
        {
            setStuffObjSprite_B(UIMask);
        }
    }

    public Image getSelectedImage_B()
    {
        return selectedImage_B;
    }

    /// <summary>
    /// Side A always draws on stuffObj_S and side B always draws on stuffObj_P.
    /// </summary>
    public void setStuffObjSprite_A(Sprite sprite)
    {
        stuffObj_S.GetComponent<Image>().sprite = sprite;
    }

    public void setStuffObjSprite_B(Sprite sprite)
    {
        stuffObj_P.GetComponent<Image>().sprite = sprite;
    }

    //Clear Scroll Contents
    public void ClearScrollContents()
    {
        //Clear List
        for (int i = scrollContent_L.transform.childCount - 1; i >= 0; i--)
        {
            // Both lists are cleared, and Destroy takes effect only at the end of the frame.
            Destroy(scrollContent_L.transform.GetChild(i).transform.gameObject);
        }
        for (int i = scrollContent_R.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(scrollContent_R.transform.GetChild(i).transform.gameObject);
        }
    }

}
