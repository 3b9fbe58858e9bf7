/*
 * Drives the single-garment dressing room. A category method sets the category on VDR and
 * repositions its stuffObj, and getSizeColor then leads to getScrollList, which asks FirebaseData
 * to load matching items with LoadScrollView as the follow-up that downloads each image and adds a
 * clickable scroll item. Clicking an item records its image, id and price on VDR. addToCart checks
 * the requested quantity against the stock loaded for that id before passing it to CartManager,
 * and updateObjects resets VDR, FirebaseData and the cart's category flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class dressingRoomScript : MonoBehaviour
{

    private VDRStuff VDR;
    private CoordinatesHandler CoordinatesHandler;
    private FirebaseData firebaseData;
    private CartManager cartManager;
    private NetworkChecker networkChecker;
    private LabelsAnimManager labelsAnimManager;

    void Awake()
    {
        VDR = GameObject.FindGameObjectWithTag("VDR").GetComponent<VDRStuff>();
        this.CoordinatesHandler = GameObject.FindGameObjectWithTag("VDR").GetComponent<CoordinatesHandler>();
        this.firebaseData = GameObject.FindGameObjectWithTag("DML").GetComponent<FirebaseData>();
        this.cartManager = GameObject.FindGameObjectWithTag("CartManager").GetComponent<CartManager>();
        this.networkChecker = GameObject.FindGameObjectWithTag("Network").GetComponent<NetworkChecker>();
        this.labelsAnimManager = GameObject.FindGameObjectWithTag("LabelHandler").GetComponent<LabelsAnimManager>();
    }

    /// <summary>
    /// Downloads images one at a time, waiting on each request. A failed request or an empty
    /// texture is logged and skipped, and the loop goes on. The three lists are read in step, so
    /// _prices[i] and _ids[i] must belong to _urls[i].
    /// </summary>
    IEnumerator LoadScrollView(List<string> _urls, List<string> _prices, List<string> _ids)
    {
        for(int i = 0; i < _urls.Count; i++)
        {
            using(UnityWebRequest request = UnityWebRequestTexture.GetTexture(_urls[i]))
            {
                yield return request.SendWebRequest();
                if (request.isHttpError || request.isNetworkError)
                {
                    Debug.Log("Failed downloading image... (Unity Error)");
                }else{
                    
                    Texture2D myTex = DownloadHandlerTexture.GetContent(request);
                    if(myTex != null) GenerateItem(myTex, _prices[i], _ids[i]);
                    else Debug.Log("Failed downloading image... (No Textures)");
                }
            }
        }
    }

    void GenerateItem(Texture2D tex, string price, string id)
    {
        GameObject scrollItemObj;
        // Pants categories get the pants prefab; every other category gets the shirt prefab.
        if(VDR.getCategory().Equals("dress-pants") || VDR.getCategory().Equals("jeans"))
        {
            scrollItemObj = Instantiate(VDR.scrollItemPrefab_P);
        }else{
            scrollItemObj = Instantiate(VDR.scrollItemPrefab_S);
        }
        // Passing false keeps the prefab's local layout instead of its world position, so it fits
        // inside the scroll content.
        scrollItemObj.transform.SetParent(VDR.scrollContent.transform, false);
 
        // A pivot of (0,0) puts the sprite's origin at its bottom-left corner.
        scrollItemObj.transform.GetChild(0).GetComponent<Image>().sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0,0));
        scrollItemObj.transform.GetChild(0).GetComponent<PrivateData>().Id = id;
        scrollItemObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "Rs. " + price;
        // The closure captures this item's id and price, so each button reports its own item.
        scrollItemObj.GetComponent<Button>().onClick.AddListener(delegate{button_click(scrollItemObj.transform.GetChild(0).GetComponent<Image>(), id, price);});
    }

    void button_click(Image img, string id, string price)
    {
        VDR.setSelectedImage(img);
        VDR.setSelectedID(id);
        VDR.setSelectedPrice(price);
    }

    public void t_shirtCat()
    {
        VDR.stuffObj = this.CoordinatesHandler.HalfCord(VDR.stuffObj);
        VDR.setCategory("t-shirts");
    }
    public void half_shirtCat()
    {
        VDR.stuffObj = this.CoordinatesHandler.HalfCord(VDR.stuffObj);
        VDR.setCategory("half-sleeves");
    }
    public void full_shirtCat()
    {
        VDR.stuffObj = this.CoordinatesHandler.FullCord(VDR.stuffObj);
        VDR.setCategory("full-sleeves");
    }
    public void dress_pantCat()
    {
        VDR.stuffObj = this.CoordinatesHandler.PantCord(VDR.stuffObj);
        VDR.setCategory("dress-pants");
    }
    public void jeans_pantCat()
    {
        VDR.stuffObj = this.CoordinatesHandler.PantCord(VDR.stuffObj);
        VDR.setCategory("jeans");
    }

    public void getSizeColor()
    {
        VDR.setSizeText();
        VDR.setColorText();
        VDR.setQtyText("1");
        getScrollList();
    }

    public void getScrollList()
    {
        // Nothing is loaded while offline, and no message is shown.
        if(networkChecker.getNetworkStatus())
            firebaseData.loadData(VDR.getCategory(), VDR.getSize(), VDR.getColor(), LoadScrollView(firebaseData.getUrls(), firebaseData.getPrices(), firebaseData.getIds()));
        
    }

    public void increaseQty()
    {
        VDR.increaseQty();
    }
    public void decreaseQty()
    {
        VDR.decreaseQty();
    }
    public void addToCart()
    {
        if(VDR.getSelectedID() != null)
        {
            // Finds the selected id in the loaded ids to read its stock from the parallel quantity
            // list. For example, with ids ["a","b"], quantities ["5","2"], "b" selected and
            // quantity text "3", x is 1 and the stock is 2, so it only logs and adds nothing,
            // while "2" would be added.
            int x = firebaseData.getIds().IndexOf(VDR.getSelectedID());
            int availQty = int.Parse(firebaseData.getQtys()[x]);
            if(int.Parse(VDR.getQtyText()) > availQty)
            {
                Debug.Log("Invalid Input Quantity, Available quantity is "+availQty);
            }else{
                cartManager.updateCartAdd(VDR.getSelectedID(), VDR.getSelectedImage(), VDR.getTopBarTitle(), VDR.getSize(), VDR.getQtyText(), VDR.getSelectedPrice(), VDR.getCategory());
                cartManager.setCatCheck("Single");
            }
        }else{
            labelsAnimManager.DisplayNoItemSelectedMsg();
        }
    }


    public void updateObjects()
    {
        // Clears the category, dropdowns, selection, size and color, resets the quantity text to
        // "1" and empties the scroll view. It then resets FirebaseData and clears the cart's
        // category flag.
        VDR.setCategory(null);
        VDR.resetDropdowns();
        VDR.setSelectedID(null);
        VDR.setSelectedPrice(null);
        VDR.setSelectedImage(null);
        VDR.setSize(null);
        VDR.setColor(null);
        VDR.setQtyText("1");
        VDR.ClearScrollContents();
        firebaseData.updateObjects();
        firebaseData.finishCoroutine();
        cartManager.setCatCheck("");
    }
}
