/*
 * Drives the two-in-one dressing room, which pairs a top (side A, left list) with a bottom (side
 * B, right list). A preset method sets both categories and repositions both garment objects, and
 * getSizeWaist then leads to getScrollList, which has DataManager2 load each side with its own
 * download coroutine filling scrollContent_L or scrollContent_R. Clicking an item records its
 * image, id and price for that side on VDR_2. addToCart checks stock for whichever sides are
 * selected and adds one or two cart lines with the same quantity, and updateObjects resets VDR_2
 * and DataManager2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class dressingRoomScript2 : MonoBehaviour
{
    private VDRStuff_2 VDR_2;
    private DataManager2 dataManager_2;
    private CoordinatesHandler CoordinatesHandler;
    private CartManager cartManager;
    private NetworkChecker networkChecker;
    private LabelsAnimManager labelsAnimManager;


    void Awake()
    {
        this.cartManager = GameObject.FindGameObjectWithTag("CartManager").GetComponent<CartManager>();
        VDR_2 = GameObject.FindGameObjectWithTag("VDR_2").GetComponent<VDRStuff_2>();
        // The coordinate helper is taken from the object tagged "VDR", the same one the
        // single-item room uses.
        this.CoordinatesHandler = GameObject.FindGameObjectWithTag("VDR").GetComponent<CoordinatesHandler>();
        dataManager_2 = GameObject.FindGameObjectWithTag("DML").GetComponent<DataManager2>();
        this.networkChecker = GameObject.FindGameObjectWithTag("Network").GetComponent<NetworkChecker>();
        this.labelsAnimManager = GameObject.FindGameObjectWithTag("LabelHandler").GetComponent<LabelsAnimManager>();
    }

    /// <summary>
    /// Does the same sequential download as the right-hand loader but builds items for the left
    /// list. A failed request or an empty texture is logged and skipped without stopping the loop,
    /// and _prices[i] and _ids[i] must belong to _urls[i].
    /// </summary>
    IEnumerator LoadScrollView_L(List<string> _urls, List<string> _prices, List<string> _ids)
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
                    if(myTex != null) GenerateItemA(myTex, _prices[i], _ids[i]);
                    else Debug.Log("Failed downloading image... (No Textures)");
                }
            }
        }
    }
    /// <summary>
    /// The right-hand counterpart, which builds side B items through GenerateItemB.
    /// </summary>
    IEnumerator LoadScrollView_R(List<string> _urls, List<string> _prices, List<string> _ids)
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
                    if(myTex != null) GenerateItemB(myTex, _prices[i], _ids[i]);
                    else Debug.Log("Failed downloading image... (No Textures)");
                }
            }
        }
    }

    /// <summary>
    /// Builds a side A item from the shirt prefab under the left scroll content, with its sprite
    /// pivot at the bottom-left and a price label.
    /// </summary>
    void GenerateItemA(Texture2D tex, string price, string id)
    {
        GameObject scrollItemObj_A = Instantiate(VDR_2.scrollItemPrefab_S);
        // Passing false keeps the prefab's local layout rather than its world position.
        scrollItemObj_A.transform.SetParent(VDR_2.scrollContent_L.transform, false);
 
        scrollItemObj_A.transform.GetChild(0).GetComponent<Image>().sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0,0));
        scrollItemObj_A.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "Rs. " + price;
        scrollItemObj_A.transform.GetChild(1).GetChild(0).GetComponent<PrivateData>().Id = "Rs. " + price;
        // The closure captures this item's id and price, so a click records that item as the side
        // A selection.
        scrollItemObj_A.GetComponent<Button>().onClick.AddListener(delegate{button_click_A(scrollItemObj_A.transform.GetChild(0).GetComponent<Image>(), id, price);});
    }
    /// <summary>
    /// Mirrors GenerateItemA for side B, using the pants prefab and the right scroll content.
    /// </summary>
    void GenerateItemB(Texture2D tex, string price, string id)
    {
        GameObject scrollItemObj_B = Instantiate(VDR_2.scrollItemPrefab_P);
        scrollItemObj_B.transform.SetParent(VDR_2.scrollContent_R.transform, false);
 
        scrollItemObj_B.transform.GetChild(0).GetComponent<Image>().sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0,0));
        scrollItemObj_B.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "Rs. " + price;
        scrollItemObj_B.transform.GetChild(1).GetChild(0).GetComponent<PrivateData>().Id = "Rs. " + price;
        scrollItemObj_B.GetComponent<Button>().onClick.AddListener(delegate{button_click_B(scrollItemObj_B.transform.GetChild(0).GetComponent<Image>(), id, price);});
    }

    void button_click_A(Image img, string id, string price)
    {
        VDR_2.setSelectedImage_A(img);
        VDR_2.setSelectedID_A(id);
        VDR_2.setSelectedPrice_A(price);
    }
    void button_click_B(Image img, string id, string price)
    {
        VDR_2.setSelectedImage_B(img);
        VDR_2.setSelectedID_B(id);
        VDR_2.setSelectedPrice_B(price);
    }

    //two in ones cat definations
    public void two_in_one_1()
    {
        // Each preset repositions the top with the sleeve-length coordinates and the bottom with
        // the pant coordinates, then sets the two category names that the loaders query.
        VDR_2.stuffObj_S = this.CoordinatesHandler.HalfCord(VDR_2.stuffObj_S);
        VDR_2.stuffObj_P = this.CoordinatesHandler.PantCord(VDR_2.stuffObj_P);
        VDR_2.setCategoryA("half-sleeves");
        VDR_2.setCategoryB("dress-pants");
    }

    public void two_in_one_2()
    {
        VDR_2.stuffObj_S = this.CoordinatesHandler.FullCord(VDR_2.stuffObj_S);
        VDR_2.stuffObj_P = this.CoordinatesHandler.PantCord(VDR_2.stuffObj_P);
        VDR_2.setCategoryA("full-sleeves");
        VDR_2.setCategoryB("dress-pants");
    }

    /// <summary>
    /// T-shirts reuse the half-sleeve coordinates and are paired here with jeans.
    /// </summary>
    public void two_in_one_3()
    {
        VDR_2.stuffObj_S = this.CoordinatesHandler.HalfCord(VDR_2.stuffObj_S);
        VDR_2.stuffObj_P = this.CoordinatesHandler.PantCord(VDR_2.stuffObj_P);
        VDR_2.setCategoryA("t-shirts");
        VDR_2.setCategoryB("jeans");
    }

    public void getSizeWaist()
    {
        VDR_2.setSizeText();
        VDR_2.setWaistText();
        VDR_2.setQtyText("1");
        getScrollList();
    }
    public void getScrollList()
    {
        // Runs only while online. Side A is filtered by size and side B by waist. Each coroutine
        // is built over the lists DataManager2 returns now, which its handler fills before
        // starting it, so the two sides load independently.
        if(networkChecker.getNetworkStatus())
        {
            dataManager_2.loadDataA(VDR_2.getCategoryA(), VDR_2.getSize(), LoadScrollView_L(dataManager_2.getUrlsA(), dataManager_2.getPricesA(), dataManager_2.getIdsA()));
            dataManager_2.loadDataB(VDR_2.getCategoryB(), VDR_2.getWaist(), LoadScrollView_R(dataManager_2.getUrlsB(), dataManager_2.getPricesB(), dataManager_2.getIdsB()));
        }
    }

    public void increaseQty()
    {
        VDR_2.increaseQty();
    }
    public void decreaseQty()
    {
        VDR_2.decreaseQty();
    }
    public void addToCart()
    {
        // With both sides selected, the requested quantity must fit both stocks. For example, with
        // shirt stock 4, pants stock 2 and quantity "3", the check fails and logs 2, the smaller
        // stock. A quantity of "2" adds two cart lines of quantity 2: the shirt with the size and
        // the pants with the waist.
        if (VDR_2.getSelectedID_A() != null && VDR_2.getSelectedID_B() != null)
        {
            // Each selected id is looked up in its side's ids, and the stock is read at the same
            // index of that side's quantity list.
            int x = dataManager_2.getIdsA().IndexOf(VDR_2.getSelectedID_A());
            int availQtyS = int.Parse(dataManager_2.getQtysA()[x]);

            int y = dataManager_2.getIdsB().IndexOf(VDR_2.getSelectedID_B());
            int availQtyP = int.Parse(dataManager_2.getQtysB()[y]);

            int actualAvailQty = Mathf.Min(availQtyS, availQtyP);
            if (int.Parse(VDR_2.getQtyText()) > availQtyS || int.Parse(VDR_2.getQtyText()) > availQtyP)
            {
                Debug.Log("Invalid Input Quantity, Available quantity is " + actualAvailQty);
            }
            else
            {
                cartManager.updateCartAdd(VDR_2.getSelectedID_A(), VDR_2.getSelectedImage_A(), VDR_2.getTopBarTitle(), VDR_2.getSize(), VDR_2.getQtyText(), VDR_2.getSelectedPrice_A(), VDR_2.getCategoryA());
                cartManager.updateCartAdd(VDR_2.getSelectedID_B(), VDR_2.getSelectedImage_B(), VDR_2.getTopBarTitle(),VDR_2.getWaist(), VDR_2.getQtyText(), VDR_2.getSelectedPrice_B(), VDR_2.getCategoryB());
                cartManager.setCatCheck("Double");
            }
        }
        else if (VDR_2.getSelectedID_A() != null)
        {
            // With only one side selected, that side alone is checked and added. All three adding
            // branches set the cart flag to "Double".
            int x = dataManager_2.getIdsA().IndexOf(VDR_2.getSelectedID_A());
            int availQty = int.Parse(dataManager_2.getQtysA()[x]);
            if (int.Parse(VDR_2.getQtyText()) > availQty)
            {
                Debug.Log("Invalid Input Quantity, Available quantity is " + availQty);
            }
            else
            {
                cartManager.updateCartAdd(VDR_2.getSelectedID_A(), VDR_2.getSelectedImage_A(), VDR_2.getTopBarTitle(),VDR_2.getSize(), VDR_2.getQtyText(), VDR_2.getSelectedPrice_A(), VDR_2.getCategoryA());
                cartManager.setCatCheck("Double");
            }
        }
        else if (VDR_2.getSelectedID_B() != null)
        {
            int y = dataManager_2.getIdsB().IndexOf(VDR_2.getSelectedID_B());
            int availQty = int.Parse(dataManager_2.getQtysB()[y]);
            if (int.Parse(VDR_2.getQtyText()) > availQty)
            {
                Debug.Log("Invalid Input Quantity, Available quantity is " + availQty);
            }
            else
            {
                cartManager.updateCartAdd(VDR_2.getSelectedID_B(), VDR_2.getSelectedImage_B(), VDR_2.getTopBarTitle(),VDR_2.getWaist(), VDR_2.getQtyText(), VDR_2.getSelectedPrice_B(), VDR_2.getCategoryB());
                cartManager.setCatCheck("Double");
            }
        }
        else
        {
            // When neither side is selected, the no-selection label is shown.
            labelsAnimManager.DisplayNoItemSelectedMsg();
        }
    }


    public void updateObjects()
    {
        // Clears both sides' selections, prices, images, size and waist, resets the quantity text
        // to "1" and calls ClearScrollContents before clearing both categories.
        VDR_2.resetDropdowns();
        VDR_2.setSelectedID_A(null);
        VDR_2.setSelectedID_B(null);
        VDR_2.setSelectedPrice_A(null);
        VDR_2.setSelectedPrice_B(null);
        VDR_2.setSelectedImage_A(null);
        VDR_2.setSelectedImage_B(null);
        VDR_2.setSize(null);
        VDR_2.setWaist(null);
        VDR_2.setQtyText("1");
        VDR_2.ClearScrollContents();

        //for two in ones
        VDR_2.setCategoryA(null);
        VDR_2.setCategoryB(null);
        
        // DataManager2 runs the download coroutines itself, so finishCoroutine stops any pending
        // image downloads for both sides after its lists have been replaced.
        dataManager_2.updateObjects();
        dataManager_2.finishCoroutine();
        cartManager.setCatCheck("");
    }
}
