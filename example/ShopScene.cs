// The scene that Unity would load, built in code: the objects that the scripts look up, with the scripts'
// own components and the fields that the inspector would set. No Unity scene or prefab is written.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// ShopScene builds the hierarchy in code: panels under Canvas, root objects carrying the scripts,
/// and the references between them. The names it gives are the paths that Commands.find and show
/// use.
/// </summary>
public static class ShopScene
{
    /// <summary>
    /// Each string becomes the Text of its own inactive child of Messages, made in this order, so
    /// child i of Messages holds messages[i]; for example, Messages/2 holds "Item added to the
    /// cart".
    /// </summary>
    static readonly string[] messages =
    {
        "No items in the cart", "Item already in the cart", "Item added to the cart", "Item removed from the cart",
        "Please fill in every field", "Invalid phone number", "Invalid CNIC", "Order placed", "No item selected"
    };

    public static void build()
    {
        // This one 1x1 sprite is given to both UIMask fields and to every try-on Image, so show
        // prints "sprite 1x1" for those objects.
        Sprite mask = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0, 0));
        // Canvas is active, but every panel made with false starts hidden. StartPanel is the only
        // panel on screen until a script activates another.
        GameObject canvas = make("Canvas", null);
        // Navigation is a root object, so its path is just "Navigation", and
        // BasicNavigationScript's panel fields point at the panels under Canvas.
        BasicNavigationScript nav = make("Navigation", null).AddComponent<BasicNavigationScript>();
        nav.startPanel = make("StartPanel", canvas);
        nav.categoryPanel = make("CategoryPanel", canvas, false);
        nav.inputScreen = make("InputScreen", canvas, false);
        nav.inputScreen2 = make("InputScreen2", canvas, false);
        nav.Single_Cat_VDR_Panel = make("SingleRoom", canvas, false);
        nav.Double_Cat_VDR_Panel = make("DoubleRoom", canvas, false);
        nav.cartScreen = make("CartScreen", canvas, false);
        nav.Cust_Det_screen = make("DetailsScreen", canvas, false);
        nav.Final_Order_Screen = make("FinalScreen", canvas, false);

        // The Video object sits under StartPanel, and its RawImage is on the same object as
        // playVideo.
        playVideo video = make("Video", nav.startPanel).AddComponent<playVideo>();
        video.image = video.gameObject.AddComponent<RawImage>();
        video.clip = new VideoClip();

        // tagged makes a root object whose name and tag are both the given string, so it can be
        // found by either.
        NetworkChecker network = tagged("Network").AddComponent<NetworkChecker>();
        network.NetworkPanel = make("NetworkPanel", canvas, false);
        // The NoNetwork Text is inside the inactive NetworkPanel, so it does not show until that
        // panel is activated.
        text("NoNetwork", network.NetworkPanel, "No internet connection");

        LabelsAnimManager labels = tagged("LabelHandler").AddComponent<LabelsAnimManager>();
        labels.Messages_Obj = make("Messages", canvas, false);
        for (int i = 0; i < messages.Length; i++)
        {
            // Each message object gets a CanvasGroup as well as its Text.
            GameObject message = make("Message" + i, labels.Messages_Obj, false);
            message.AddComponent<CanvasGroup>();
            message.AddComponent<Text>().text = messages[i];
        }

        tagged("CartHandler").AddComponent<CartHandler>();
        CartManager cart = tagged("CartManager").AddComponent<CartManager>();
        // Some objects carry several scripts: DML and Order hold three each, and VDR holds three.
        // OrderManager is made without a tag.
        GameObject data = tagged("DML");
        data.AddComponent<FirebaseData>();
        data.AddComponent<DataManager2>();
        data.AddComponent<OrderData>();
        GameObject order = tagged("Order");
        order.AddComponent<Customer>();
        order.AddComponent<Order>();
        order.AddComponent<OrderDetails>();
        GameObject room = tagged("VDR");
        VDRStuff vdr = room.AddComponent<VDRStuff>();
        room.AddComponent<CoordinatesHandler>();
        room.AddComponent<dressingRoomScript>();
        VDRStuff_2 vdr2 = tagged("VDR_2").AddComponent<VDRStuff_2>();
        vdr2.gameObject.AddComponent<dressingRoomScript2>();
        OrderManager orders = make("OrderManager", null).AddComponent<OrderManager>();

        // Prefabs is an inactive root, so the templates made under it are never on screen and
        // component refuses them.
        GameObject prefabs = make("Prefabs", null, false);
        // Only the templates for VDRStuff_2 (true) also get PrivateData on their price Text.
        vdr.scrollItemPrefab_S = listItem("ItemS", prefabs, false);
        vdr.scrollItemPrefab_P = listItem("ItemP", prefabs, false);
        vdr2.scrollItemPrefab_S = listItem("Item2S", prefabs, true);
        vdr2.scrollItemPrefab_P = listItem("Item2P", prefabs, true);
        cart.scrollItemPrefab_S = cartLine("LineS", prefabs);
        cart.scrollItemPrefab_P = cartLine("LineP", prefabs);

        // cartButton returns the Button and fills the cart's count field through out. The count is
        // a child Text named with "Count" added, such as CartBtnCatCount, and starts as "(0)".
        cart.cartBtnCat = cartButton("CartBtnCat", nav.categoryPanel, out cart.cartTextCat);

        // The dropdowns start with no options and value 0 until a script adds options.
        vdr.sizeDropdown = make("SizeDropdown", nav.inputScreen).AddComponent<Dropdown>();
        vdr.colorDropdown = make("ColorDropdown", nav.inputScreen).AddComponent<Dropdown>();
        vdr2.sizeDropdown = make("SizeDropdown2", nav.inputScreen2).AddComponent<Dropdown>();
        vdr2.waistDropdown = make("WaistDropdown", nav.inputScreen2).AddComponent<Dropdown>();

        GameObject single = nav.Single_Cat_VDR_Panel;
        vdr.UIMask = mask;
        // The top bar starts as an empty string, Size and Color start as null, and Quantity starts
        // as "1".
        vdr.topbarText = text("TopBar", single, "");
        vdr.stuffObj = tryOn("TryOn", single, mask);
        vdr.sizeText = text("Size", single, null);
        vdr.colorText = text("Color", single, null);
        vdr.qtyText = text("Quantity", single, "1");
        vdr.scrollView = make("ItemScroll", single).AddComponent<ScrollRect>();
        // Each list object is the child of its ScrollRect object, so ItemScroll/0 and ItemList
        // reach the same object.
        vdr.scrollContent = make("ItemList", vdr.scrollView.gameObject);
        cart.cartBtnSVDR = cartButton("CartBtnSingle", single, out cart.cartTextSVDR);

        GameObject two = nav.Double_Cat_VDR_Panel;
        vdr2.UIMask = mask;
        vdr2.topbarText = text("TopBar2", two, "");
        vdr2.stuffObj_S = tryOn("TryOnShirt", two, mask);
        vdr2.stuffObj_P = tryOn("TryOnTrousers", two, mask);
        vdr2.sizeText = text("Size2", two, null);
        vdr2.waistText = text("Waist", two, null);
        vdr2.qtyText = text("Quantity2", two, "1");
        vdr2.scrollView_L = make("LeftScroll", two).AddComponent<ScrollRect>();
        vdr2.scrollContent_L = make("LeftList", vdr2.scrollView_L.gameObject);
        vdr2.scrollView_R = make("RightScroll", two).AddComponent<ScrollRect>();
        vdr2.scrollContent_R = make("RightList", vdr2.scrollView_R.gameObject);
        cart.cartBtnDVDR = cartButton("CartBtnDouble", two, out cart.cartTextDVDR);
        // clearScrollView is put on the double panel and given the same two list objects as vdr2.
        clearScrollView clear = two.AddComponent<clearScrollView>();
        clear.scrollContents_L = vdr2.scrollContent_L;
        clear.scrollContents_R = vdr2.scrollContent_R;

        cart.scrollView = make("CartScroll", nav.cartScreen).AddComponent<ScrollRect>();
        cart.scrollContent = make("CartList", cart.scrollView.gameObject);
        cart.totalText = text("Total", nav.cartScreen, "Rs. 0");
        cart.checkoutBtn = make("CheckoutBtn", nav.cartScreen).AddComponent<Button>();

        GameObject details = nav.Cust_Det_screen;
        // The four InputFields start with the text "" and are found by name, for example "type
        // PhoneInput ...".
        orders.nameInput = make("NameInput", details).AddComponent<InputField>();
        orders.phoneInput = make("PhoneInput", details).AddComponent<InputField>();
        orders.cnicInput = make("CnicInput", details).AddComponent<InputField>();
        orders.addressInput = make("AddressInput", details).AddComponent<InputField>();
        orders.backBtn = make("BackBtn", details).AddComponent<Button>();
        orders.nextButton = make("NextBtn", details).AddComponent<Button>();
        cart.cartBtnCDS = cartButton("CartBtnDetails", details, out cart.cartTextCDS);
        // None of the buttons made here has a listener; any listener comes from the scripts.
        orders.finishButton = make("FinishBtn", nav.Final_Order_Screen).AddComponent<Button>();
    }

    static GameObject make(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        // When parent is null the object stays a root. Passing false keeps its local values rather
        // than its world position.
        gameObject.transform.SetParent(parent?.transform, false);
        // SetActive runs after parenting. A child made active under a hidden panel is activeSelf
        // but not activeInHierarchy, so show skips it with its panel and component refuses it.
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject tagged(string tag)
    {
        GameObject gameObject = make(tag, null);
        gameObject.tag = tag;
        return gameObject;
    }

    static Text text(string name, GameObject parent, string value)
    {
        Text text = make(name, parent).AddComponent<Text>();
        // value may be null, and show then prints empty quotes.
        text.text = value;
        return text;
    }

    static GameObject tryOn(string name, GameObject parent, Sprite mask)
    {
        GameObject gameObject = make(name, parent);
        // The try-on Image starts with the shared mask sprite.
        gameObject.AddComponent<Image>().sprite = mask;
        return gameObject;
    }

    static Button cartButton(string name, GameObject parent, out Text count)
    {
        Button button = make(name, parent).AddComponent<Button>();
        count = text(name + "Count", button.gameObject, "(0)");
        return button;
    }

    // A list item: a Button; child 0 an Image with PrivateData; child 1 holding the price Text.
    static GameObject listItem(string name, GameObject parent, bool priceData)
    {
        GameObject item = make(name, parent);
        item.AddComponent<Button>();
        GameObject image = make(name + "Image", item);
        image.AddComponent<Image>();
        image.AddComponent<PrivateData>();
        Text price = text(name + "Price", make(name + "Label", item), "");
        if (priceData)
        {
            price.gameObject.AddComponent<PrivateData>();
        }
        return item;
    }

    // A cart line: an Image with PrivateData, title, remove Button, size, quantity and price.
    static GameObject cartLine(string name, GameObject parent)
    {
        GameObject line = make(name, parent);
        GameObject image = make(name + "Image", line);
        image.AddComponent<Image>();
        image.AddComponent<PrivateData>();
        text(name + "Title", line, "");
        make(name + "Remove", line).AddComponent<Button>();
        text(name + "Size", line, "");
        text(name + "Quantity", line, "");
        text(name + "Price", line, "");
        return line;
    }
}
