/*
 * Drives the shop scene through the stub player and checks each shopping job end to end. Commands
 * such as "call <script> <method>" and "click <path>" are passed to run, and the assertions read
 * which panels show, along with texts, dropdown options, sprites, cart state and the stub
 * database. The Firebase stub fires ValueChanged handlers inside SetValueAsync, so a test can
 * change the catalog and check the scripts' lists on the very next line without running frames.
 * Time moves only through Player.runFrames, at 0.02 s a frame, so a video's preparation or a
 * message's fade is measured in frames. The scene lives in Player's statics, so building it again
 * within a test takes Player.reset first.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// One test a job of JOBS.md, then the rules that the jobs rest on.
public class JobTests : ShopTest
{
    [Fact]
    public void startShowsTheStartPanelAndPlaysTheVideo()
    {
        // With prepareTime at zero, the clip counts as prepared as soon as Prepare is called, so
        // the texture exists and must be the very object the RawImage shows.
        VideoPlayer video = find("Video").GetComponent<VideoPlayer>();
        Assert.True(shown("StartPanel"));
        Assert.False(shown("CategoryPanel"));
        Assert.True(video.isPlaying);
        Assert.NotNull(video.texture);
        Assert.Same(video.texture, find("Video").GetComponent<RawImage>().texture);
        Assert.False(shown("NetworkPanel"));

        // A clip that takes longer than a second to prepare.
        Player.reset();
        // Player.reset zeroes prepareTime, so it is set after the reset and before the scene is
        // built.
        VideoPlayer.prepareTime = 1.5f;
        ShopScene.build();
        // 150 frames advance Time.time by 3 s, past the 1.5 s, so the RawImage must pick up the
        // texture once it is ready, not only in the first frames.
        Player.runFrames(150);
        Assert.NotNull(find("Video").GetComponent<RawImage>().texture);
    }

    [Fact]
    public void navigationShowsAndHidesThePanelsItNames()
    {
        // The order of this array fixes the order in which shown panels appear in each expected
        // string.
        string[] panels = { "StartPanel", "CategoryPanel", "InputScreen", "InputScreen2", "SingleRoom", "DoubleRoom", "CartScreen", "DetailsScreen", "FinalScreen" };
        string[] steps =
        {
            "nav1: CategoryPanel", "inputScreenNav: CategoryPanel InputScreen", "closeInputScreen: CategoryPanel",
            "inputScreenNav1: CategoryPanel InputScreen2", "closeInputScreen2: CategoryPanel",
            "inputScreenNav: CategoryPanel InputScreen", "openDressingRoon: SingleRoom", "nav4: CategoryPanel",
            "inputScreenNav1: CategoryPanel InputScreen2", "openDressingRoon2: DoubleRoom", "nav4_1: CategoryPanel",
            "nav5: CategoryPanel CartScreen", "nav6: CategoryPanel", "nav2:", "nav3: StartPanel", "nav1: CategoryPanel",
            "nav7: CategoryPanel DetailsScreen", "nav8_1: CategoryPanel SingleRoom CartScreen",
            "nav7: CategoryPanel DetailsScreen", "nav8_2: CategoryPanel DoubleRoom CartScreen",
            "nav7: CategoryPanel DetailsScreen", "nav9: CategoryPanel DetailsScreen FinalScreen",
            "nav10: CategoryPanel DetailsScreen", "nav9: CategoryPanel DetailsScreen FinalScreen", "nav11: CategoryPanel"
        };
        foreach (string step in steps)
        {
            string[] parts = step.Split(':');
            run("call BasicNavigationScript " + parts[0]);
            // Each step reads "method: shown panels". The actual side is rebuilt from the method
            // name and every panel of the array that shows, each after a space. So "nav2:" expects
            // none of them, and "nav1: CategoryPanel" expects only the category panel.
            Assert.Equal(step, parts[0] + ":" + string.Concat(panels.Where(shown).Select(panel => " " + panel)));
        }
    }

    [Theory]
    [InlineData("t_shirtCat", "T-Shirts", "S M L XL", "44 -30 -27 0")]
    [InlineData("half_shirtCat", "Half-Sleeves", "15-in 15.5-in 16-in 16.5-in", "44 -30 -27 0")]
    [InlineData("full_shirtCat", "Full-Sleeves", "15-in 15.5-in 16-in 16.5-in", "10 -30 0 5")]
    [InlineData("dress_pantCat", "Dress-Pants", "32 34 36 38", "86 -320 -69 -210")]
    [InlineData("jeans_pantCat", "Jeans", "32 34 36 38", "86 -320 -69 -210")]
    public void aCategorySetsTitleOptionsAndTryOnPlace(string category, string title, string sizes, string place)
    {
        run("call BasicNavigationScript nav1", "call dressingRoomScript " + category, "call BasicNavigationScript inputScreenNav");
        Assert.Equal(title, text("TopBar"));
        Assert.Equal(sizes, options("SizeDropdown"));
        Assert.Equal("Any Black Green Blue Red Purple Yellow White", options("ColorDropdown"));
        // The place is compared as four numbers; T-shirts and half sleeves share one, as do dress
        // pants and jeans.
        Assert.Equal(place, offsets("TryOn"));
    }

    [Fact]
    public void browsingListsTheCategorysItemsInStockOfThatSize()
    {
        // Size index 1 of "S M L XL" is M and colour index 0 is Any, as the next line checks; the
        // prices are those of the two M t-shirts in stock, in list order.
        browse("t_shirtCat", 1, 0);
        Assert.Equal(new[] { "M", "Any", "1" }, new[] { "Size", "Color", "Quantity" }.Select(text));
        Assert.Equal(new[] { "Rs. 800", "Rs. 900" }, prices("ItemList"));
        // The width comes from the downloaded PNG's header, since the stub texture reads only
        // that.
        Assert.Equal(20, sprite("ItemList/1/0").texture.width);
        Assert.Equal("b", find("ItemList/1/0").GetComponent<PrivateData>().Id);

        // The catalog changes while the room is open, then after it is left for another category.
        DatabaseReference stock = FirebaseDatabase.DefaultInstance.GetReference("categories/t-shirts/b/quantity");
        // Handlers run inside SetValueAsync, so the new quantity shows at once: a keeps 5 and b
        // goes to 2.
        stock.SetValueAsync(2);
        Assert.Equal(new[] { "a", "b" }, component<FirebaseData>().getIds());
        Assert.Equal(new[] { "5", "2" }, component<FirebaseData>().getQtys());
        run("call dressingRoomScript updateObjects", "call BasicNavigationScript nav4");
        browse("jeans_pantCat", 0, 0);
        // This write still reaches any handler left on the t-shirt path or above it, so ids
        // staying j and k show that the earlier category's data does not come back.
        stock.SetValueAsync(1);
        Assert.Equal(new[] { "j", "k" }, component<FirebaseData>().getIds());
    }

    [Fact]
    public void aColourKeepsOnlyItemsOfThatColour()
    {
        // Colour index 1 is Black, the first colour after Any; of the two M t-shirts only a has
        // that colour.
        browse("t_shirtCat", 1, 1);
        Assert.Equal(new[] { "a" }, component<FirebaseData>().getIds());
        Assert.Equal(new[] { "Rs. 800" }, prices("ItemList"));
    }

    [Fact]
    public void tappingAnItemTriesItOnAndQuantityStaysAtLeastOne()
    {
        browse("t_shirtCat", 1, 0);
        run("click ItemList/1");
        Assert.Same(sprite("ItemList/1/0"), sprite("TryOn"));
        // Two increases from 1 give 3; three decreases would reach 0, but the quantity stops at 1.
        run("call dressingRoomScript increaseQty", "call dressingRoomScript increaseQty");
        Assert.Equal("3", text("Quantity"));
        run("call dressingRoomScript decreaseQty", "call dressingRoomScript decreaseQty", "call dressingRoomScript decreaseQty");
        Assert.Equal("1", text("Quantity"));
    }

    [Fact]
    public void addToCartChecksSelectionStockAndTheCart()
    {
        browse("t_shirtCat", 1, 0);
        // Nothing has been tapped yet, so the add is refused with Message8.
        run("call dressingRoomScript addToCart");
        Assert.True(shown("Message8"));
        run("click ItemList/1", "call dressingRoomScript increaseQty");
        // Item b has 1 in stock, so asking for 2 is refused with a logged message and the cart
        // stays empty.
        Assert.Contains("Available quantity is 1", log("call dressingRoomScript addToCart"));
        Assert.Equal(0, component<CartHandler>().getCartCount());
        run("call dressingRoomScript decreaseQty", "call dressingRoomScript addToCart");
        Assert.Equal(new[] { "(1)", "(1)", "(1)", "(1)" }, counts());
        Assert.True(shown("Message2"));
        // Adding the same item a second time shows Message1 and leaves the count at 1.
        run("call dressingRoomScript addToCart");
        Assert.True(shown("Message1"));
        Assert.Equal(1, component<CartHandler>().getCartCount());
    }

    [Fact]
    public void twoInOneListsBothSidesAndAddsWhatIsChosen()
    {
        twoInOne(1, 0);
        Assert.Equal("2 in One", text("TopBar2"));
        Assert.Equal("S M L XL", options("SizeDropdown2"));
        Assert.Equal("32 34 36 38", options("WaistDropdown"));
        Assert.Equal("44 -30 -27 0", offsets("TryOnShirt"));
        Assert.Equal("86 -320 -69 -210", offsets("TryOnTrousers"));
        Assert.Equal(new[] { "Rs. 800", "Rs. 900" }, prices("LeftList"));
        Assert.Equal(new[] { "Rs. 2500", "Rs. 2400" }, prices("RightList"));
        // With neither side chosen, the add is refused with Message8.
        run("call dressingRoomScript2 addToCart");
        Assert.True(shown("Message8"));
        // One side is enough: only the trousers k go into the cart.
        run("click RightList/1", "call dressingRoomScript2 addToCart");
        Assert.Same(sprite("RightList/1/0"), sprite("TryOnTrousers"));
        Assert.Equal(new[] { "k" }, component<CartHandler>().SelectedItemIDs);
        run("click LeftList/0", "call dressingRoomScript2 addToCart");
        Assert.Same(sprite("LeftList/0/0"), sprite("TryOnShirt"));
        Assert.Equal(new[] { "k", "a" }, component<CartHandler>().SelectedItemIDs);
        // Both lines carry the room's title rather than a category title.
        Assert.Equal(new[] { "2 in One", "2 in One" }, component<CartHandler>().Titles);

        // The catalog changes while the room is open, then after it is left and opened for shirts and trousers not in stock.
        DatabaseReference shirt = FirebaseDatabase.DefaultInstance.GetReference("categories/t-shirts/a/quantity");
        DatabaseReference trousers = FirebaseDatabase.DefaultInstance.GetReference("categories/jeans/k/quantity");
        shirt.SetValueAsync(4);
        trousers.SetValueAsync(1);
        // The new quantities, 4 and 1, keep both items in stock, so each side still lists the same
        // two ids.
        Assert.Equal(new[] { "a", "b" }, component<DataManager2>().getIdsA());
        Assert.Equal(new[] { "j", "k" }, component<DataManager2>().getIdsB());
        run("call dressingRoomScript2 updateObjects", "call BasicNavigationScript nav4_1");
        twoInOne(0, 0, "two_in_one_1");
        shirt.SetValueAsync(3);
        trousers.SetValueAsync(2);
        // These writes reach any handlers still registered on those paths, and the reopened lists
        // must stay empty regardless.
        Assert.Empty(component<DataManager2>().getIdsA());
        Assert.Empty(component<DataManager2>().getIdsB());
    }

    [Theory]
    [InlineData("LeftList/0", "RightList/1", "Available quantity is 2")]
    [InlineData("LeftList/1", "RightList/0", "Available quantity is 1")]
    public void twoInOneQuantityIsCheckedAgainstTheSmallerStock(string shirt, string trousers, string message)
    {
        twoInOne(1, 0);
        // Two increases take the quantity to 3. Shirt a has 5 and shirt b has 1 in stock, as the
        // earlier tests show, so each message names the smaller stock of the pair: the trousers' 2
        // in the first case and the shirt's 1 in the second.
        run("click " + shirt, "click " + trousers, "call dressingRoomScript2 increaseQty", "call dressingRoomScript2 increaseQty");
        Assert.Contains(message, log("call dressingRoomScript2 addToCart"));
        Assert.Equal(0, component<CartHandler>().getCartCount());
    }

    [Fact]
    public void leavingARoomClearsIt()
    {
        browse("t_shirtCat", 1, 0);
        // An item is chosen and the quantity raised to 2 before leaving, so each assertion below
        // sees a reset rather than an untouched default.
        run("click ItemList/0", "call dressingRoomScript increaseQty", "call dressingRoomScript updateObjects", "call BasicNavigationScript nav4");
        Assert.Equal(0, find("ItemList").transform.childCount);
        Assert.Equal(new string[] { null, null, "1" }, new[] { "Size", "Color", "Quantity" }.Select(text));
        Assert.Same(component<VDRStuff>().UIMask, sprite("TryOn"));
        Assert.Equal("", options("SizeDropdown") + options("ColorDropdown"));
        Assert.Null(component<VDRStuff>().getCategory());
        Assert.Null(component<VDRStuff>().getSelectedID());
        Assert.Empty(component<FirebaseData>().getIds());

        twoInOne(1, 0);
        run("click LeftList/0", "click RightList/0", "call dressingRoomScript2 updateObjects", "call BasicNavigationScript nav4_1");
        Assert.Equal(0, find("LeftList").transform.childCount + find("RightList").transform.childCount);
        Assert.Equal(new string[] { null, null, "1" }, new[] { "Size2", "Waist", "Quantity2" }.Select(text));
        Assert.Same(component<VDRStuff_2>().UIMask, sprite("TryOnShirt"));
        Assert.Same(component<VDRStuff_2>().UIMask, sprite("TryOnTrousers"));
        Assert.Null(component<VDRStuff_2>().getSelectedID_A());
        Assert.Empty(component<DataManager2>().getIdsB());

        twoInOne(1, 0);
        // This time the room is left by nav4_1 alone, without updateObjects, and reopened through
        // the input screen; the lists must still be empty.
        run("call BasicNavigationScript nav4_1", "call BasicNavigationScript inputScreenNav1", "call BasicNavigationScript openDressingRoon2");
        Assert.Equal(0, find("LeftList").transform.childCount + find("RightList").transform.childCount);
    }

    [Fact]
    public void theCartShowsItsLinesAndRemovesOne()
    {
        browse("t_shirtCat", 1, 0);
        // The cart gets a with quantity 2 and b with quantity 1.
        run("click ItemList/0", "call dressingRoomScript increaseQty", "call dressingRoomScript addToCart", "click ItemList/1", "call dressingRoomScript decreaseQty", "call dressingRoomScript addToCart");
        foreach (string button in new[] { "CartBtnCat", "CartBtnSingle", "CartBtnDouble", "CartBtnDetails" })
        {
            // nav6 closes the cart first, so each of the four buttons is checked on opening it.
            run("call BasicNavigationScript nav6");
            find(button).GetComponent<Button>().onClick.Invoke();
            Assert.True(shown("CartScreen"));
            Assert.Equal(2, find("CartList").transform.childCount);
        }
        Assert.Equal(new[] { "T-Shirts", "Size: M", "Quantity: 2", "Rs. 800" }, new[] { 1, 3, 4, 5 }.Select(i => text("CartList/0/" + i)));
        Assert.Same(sprite("ItemList/0/0"), sprite("CartList/0/0"));
        // 2 × 800 for a plus 900 for b gives 2500.
        Assert.Equal("Rs. 2500", text("Total"));
        // Child 2 of a line removes that line. The counters count lines, not units, so with b left
        // they still read (1).
        run("click CartList/0/2");
        Assert.Equal(1, find("CartList").transform.childCount);
        Assert.Equal("Rs. 900", text("CartList/0/5"));
        Assert.Equal("Rs. 900", text("Total"));
        Assert.Equal(new[] { "(1)", "(1)", "(1)", "(1)" }, counts());
        Assert.True(shown("Message3"));
    }

    [Fact]
    public void checkoutNeedsItemsInTheCart()
    {
        // The cart is empty, so checkout shows Message0 and stays on the cart.
        run("call BasicNavigationScript nav1", "click CartBtnCat", "click CheckoutBtn");
        Assert.True(shown("Message0"));
        Assert.False(shown("DetailsScreen"));
        checkout();
        Assert.True(shown("DetailsScreen"));
        Assert.False(shown("CartScreen"));
    }

    /// <summary>
    /// Each case breaks one field of the valid details: an empty address gives Message4, a phone of
    /// 10 digits gives Message5, and a CNIC of 12 digits plus a trailing space gives Message6.
    /// </summary>
    [Theory]
    [InlineData("Ali", "03001234567", "3520212345671", "", 4)]
    [InlineData("Ali", "0300 123456", "3520212345671", "Lahore", 5)]
    [InlineData("Ali", "03001234567", "352021234567 ", "Lahore", 6)]
    public void wrongDetailsShowTheirMessage(string name, string phone, string cnic, string address, int message)
    {
        checkout();
        fill(name, phone, cnic, address);
        run("click NextBtn");
        Assert.True(shown("Message" + message));
        Assert.False(shown("FinalScreen"));
    }

    [Fact]
    public void validDetailsLeadToTheFinalScreenAndBackReturnsToTheRoom()
    {
        checkout();
        // Spaces inside the phone and the CNIC are accepted, as long as there are 11 and 13
        // digits.
        fill("Ali Khan", "0300 123 4567", "35202 1234567 1", "12 Mall Road");
        run("click NextBtn");
        Assert.True(shown("FinalScreen"));
        Assert.NotEmpty(component<Customer>().getCid());
        Assert.NotEmpty(component<Order>().getOid());
        run("call BasicNavigationScript nav10", "click BackBtn");
        // BackBtn leaves the details and returns to the single room with its cart open.
        Assert.True(shown("SingleRoom"));
        Assert.True(shown("CartScreen"));
        Assert.False(shown("DetailsScreen"));
    }

    [Fact]
    public void confirmingWritesTheOrderAndEmptiesTheCart()
    {
        checkout();
        fill("Ali Khan", "03001234567", "3520212345671", "12 Mall Road");
        run("click NextBtn", "click FinishBtn");
        // The stub writes the database file after every SetValueAsync, so the file shows what the
        // scripts stored.
        JsonNode database = JsonNode.Parse(File.ReadAllText(databaseFile));
        string customer = component<Customer>().getCid();
        string order = component<Order>().getOid();
        Assert.Equal("Ali Khan 3520212345671 03001234567 12 Mall Road", string.Join(" ", new[] { "c_name", "c_cnic", "c_phone", "c_address" }.Select(f => database["customers"][customer][f])));
        // A bill of 1700 is one a at 800 plus one b at 900, matching the order lines checked
        // below.
        Assert.Equal(customer + " 1700 Pending", string.Join(" ", new[] { "c_id", "bill", "o_status" }.Select(f => database["orders"][order][f])));
        Assert.NotEmpty(database["orders"][order]["o_time"].ToString());
        Assert.Equal(new[] { order + " a 1 t-shirts", order + " b 1 t-shirts" },
            database["orders_details"].AsObject().Select(line => string.Join(" ", new[] { "o_id", "p_id", "p_qty", "p_type" }.Select(f => line.Value[f]))));
        Assert.True(shown("Message7"));
        Assert.Equal(new[] { "(0)", "(0)", "(0)", "(0)" }, counts());
        Assert.Equal("Rs. 0", text("Total"));
        Assert.Equal(0, component<CartHandler>().getCartCount());
        Assert.True(shown("CategoryPanel"));
        Assert.False(shown("DetailsScreen") || shown("FinalScreen"));
        Assert.Equal("", string.Concat(new[] { "NameInput", "PhoneInput", "CnicInput", "AddressInput" }.Select(f => find(f).GetComponent<InputField>().text)));
    }

    [Fact]
    public void withoutNetworkThePanelShowsAndNothingLoadsOrIsWritten()
    {
        // The reachability set here stays until Player.reset, so both rooms open without a
        // network.
        Application.internetReachability = NetworkReachability.NotReachable;
        browse("t_shirtCat", 1, 0);
        twoInOne(1, 0);
        Assert.True(shown("NetworkPanel"));
        Assert.Equal(0, find("ItemList").transform.childCount + find("LeftList").transform.childCount + find("RightList").transform.childCount);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // One frame after the network returns, the panel hides, so reachability is checked on
        // frames.
        Player.runFrames(1);
        Assert.False(shown("NetworkPanel"));
        run("call dressingRoomScript2 getSizeWaist");
        run("click LeftList/0", "call dressingRoomScript2 addToCart", "click CartBtnDouble", "click CheckoutBtn");
        fill("Ali Khan", "03001234567", "3520212345671", "12 Mall Road");
        run("click NextBtn");
        Application.internetReachability = NetworkReachability.NotReachable;
        Player.runFrames(1);
        // The network is cut only after NextBtn, so only the final write is stopped: the file gets
        // no orders node.
        run("click FinishBtn");
        Assert.Null(JsonNode.Parse(File.ReadAllText(databaseFile))["orders"]);
        Assert.True(shown("FinalScreen"));
        Assert.True(shown("NetworkPanel"));
    }

    [Fact]
    public void aMessageShowsFadesOutAndHides()
    {
        CanvasGroup fade = find("Message6").GetComponent<CanvasGroup>();
        run("call LabelsAnimManager DisplayInvalidCnicMsg");
        Assert.True(shown("Message6"));
        Assert.Equal(1f, fade.alpha);
        // 25 frames are 0.5 s, part-way through the fade. 50 more make 1.5 s, by which time the
        // messages panel has hidden and alpha is back at 1 for the next message.
        Player.runFrames(25);
        Assert.InRange(fade.alpha, 0.01f, 0.99f);
        Player.runFrames(50);
        Assert.False(shown("Messages"));
        Assert.False(find("Message6").activeSelf);
        Assert.Equal(1f, fade.alpha);
    }
}
