/*
 * Base class for the shop tests. Its constructor writes a JSON database of two categories into a
 * fresh temp folder, along with image header files. It points FIREBASE_DATABASE_FILE at that
 * database, resets Player, builds the scene and runs one frame. The helpers drive the UI through
 * text commands sent to Commands.run and read state back through Commands.find. Parallel tests are
 * disabled because the environment variable, Console.Out and the scene are process-wide.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh scene, as example/ builds it, on a small database of its own in a temporary folder.
public abstract class ShopTest : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so the folder exists by the time item
    /// writes image files into it.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("shop").FullName;
    protected readonly string databaseFile;

    protected ShopTest()
    {
        databaseFile = Path.Combine(folder, "database.json");
        JsonObject categories = new JsonObject
        {
            ["t-shirts"] = new JsonObject
            {
                ["a"] = item("M", "Black", 800, 5, "a.png", 30, 40),
                ["b"] = item("M", "White", 900, 1, "b.png", 20, 50),
                ["c"] = item("M", "Black", 700, 0, "a.png", 30, 40),
                ["d"] = item("M", "Black", 600, 3, null, 0, 0),
                ["e"] = item("L", "Black", 500, 2, "a.png", 30, 40)
            },
            ["jeans"] = new JsonObject
            {
                ["j"] = item("32", "Blue", 2500, 4, "j.png", 10, 60),
                ["k"] = item("32", "Black", 2400, 2, "j.png", 10, 60)
            }
        };
        File.WriteAllText(databaseFile, new JsonObject { ["categories"] = categories }.ToJsonString());
        // The variable is set before Player.reset and ShopScene.build, so the scene is built with
        // this test's database path already in place.
        Environment.SetEnvironmentVariable("FIREBASE_DATABASE_FILE", databaseFile);
        Player.reset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ShopScene.build();
        // Runs one frame after the build, so every test starts from a scene that has already had a
        // frame.
        Player.runFrames(1);
    }

    public void Dispose()
    {
        // The recursive delete removes the database and every image file written by item.
        Directory.Delete(folder, true);
    }

    // A record, with the header of a blank PNG of that size as its image.
    JsonObject item(string size, string color, int price, int quantity, string image, int width, int height)
    {
        JsonObject record = new JsonObject { ["size"] = size, ["color"] = color, ["price"] = price, ["quantity"] = quantity };
        // Item d passes null, so its record has no downloadUri and no file is written for it.
        if (image != null)
        {
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 0, 0, 0, 0, 0, 8, 0, 0, 0, 0 };
            // Width goes at byte 16 and height at byte 20, both big-endian. For example, a.png
            // gets 30 and 40. Items a, c and e all write a.png with the same size, so the later
            // writes rewrite identical bytes.
            BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
            BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
            File.WriteAllBytes(Path.Combine(folder, image), png);
            // downloadUri is a local file path inside the temp folder.
            record["downloadUri"] = Path.Combine(folder, image);
        }
        return record;
    }

    protected static void run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.run(command);
        }
    }

    // What Debug.Log printed while the command ran.
    protected static string log(string command)
    {
        // The finally block restores the console even if the command throws. In that case the
        // exception propagates and the captured text is lost.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Commands.run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static void browse(string category, int size, int color)
    {
        // The commands run in order. size and color are dropdown indexes, not labels.
        run("call BasicNavigationScript nav1", "call dressingRoomScript " + category, "call BasicNavigationScript inputScreenNav",
            "pick SizeDropdown " + size, "pick ColorDropdown " + color, "call BasicNavigationScript openDressingRoon", "call dressingRoomScript getSizeColor");
    }

    protected static void twoInOne(int size, int waist, string set = "two_in_one_3")
    {
        run("call BasicNavigationScript nav1", "call dressingRoomScript2 " + set, "call BasicNavigationScript inputScreenNav1",
            "pick SizeDropdown2 " + size, "pick WaistDropdown " + waist, "call BasicNavigationScript openDressingRoon2", "call dressingRoomScript2 getSizeWaist");
    }

    // Items a and b (M, Any) in the cart, then on to the customer details.
    protected static void checkout()
    {
        // Size index 1 and color index 0. Each item is clicked and then added before the next one.
        browse("t_shirtCat", 1, 0);
        run("click ItemList/0", "call dressingRoomScript addToCart", "click ItemList/1", "call dressingRoomScript addToCart", "click CartBtnSingle", "click CheckoutBtn");
    }

    protected static void fill(string name, string phone, string cnic, string address)
    {
        run("type NameInput " + name, "type PhoneInput " + phone, "type CnicInput " + cnic, "type AddressInput " + address);
    }

    protected static GameObject find(string path)
    {
        return Commands.find(path);
    }

    protected static bool shown(string path)
    {
        return find(path).activeInHierarchy;
    }

    protected static string text(string path)
    {
        return find(path).GetComponent<Text>().text;
    }

    protected static Sprite sprite(string path)
    {
        return find(path).GetComponent<Image>().sprite;
    }

    protected static string options(string path)
    {
        // Option texts are joined with single spaces, so an option that contains a space cannot be
        // told apart from two options.
        return string.Join(" ", find(path).GetComponent<Dropdown>().options.Select(o => o.text));
    }

    protected static string offsets(string path)
    {
        RectTransform place = find(path).GetComponent<RectTransform>();
        // The result reads as "minX minY maxX maxY".
        return $"{place.offsetMin.x} {place.offsetMin.y} {place.offsetMax.x} {place.offsetMax.y}";
    }

    protected static string[] prices(string list)
    {
        Transform content = find(list).transform;
        // For each child of the list, the price is read at child 1, then its child 0 Text. A row
        // with a different structure throws.
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetChild(1).GetChild(0).GetComponent<Text>().text).ToArray();
    }

    protected static string[] counts()
    {
        // Returns four counts in this fixed order: category, single, double, details.
        return new[] { "CartBtnCatCount", "CartBtnSingleCount", "CartBtnDoubleCount", "CartBtnDetailsCount" }.Select(text).ToArray();
    }

    protected static T component<T>() where T : UnityEngine.Object
    {
        // Returns a loaded object of type T, or null if the scene has none.
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
