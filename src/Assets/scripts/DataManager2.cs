/*
 * Loads the two halves of a two-in-one outfit from Firebase Realtime Database. loadDataA fills the
 * A lists (shirts) and loadDataB fills the B lists (pants) from a category under "categories",
 * keeping items whose size matches and whose quantity is above zero. Each loader subscribes a
 * ValueChanged handler that rebuilds its four parallel lists and then starts the caller's
 * coroutine on this component. Callers read the lists through the getters, and updateObjects swaps
 * in empty lists while finishCoroutine stops every coroutine running here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Database;
using Firebase;


public class DataManager2 : MonoBehaviour
{
    /// <summary>
    /// Both loaders write this shared reference. The per-side fields below keep each side's own
    /// reference, so its handler can still be detached after the other loader has overwritten this
    /// one.
    /// </summary>
    private DatabaseReference databaseRef;
    private DatabaseReference databaseRef_A, databaseRef_B;
    /// <summary>
    /// Each handler is kept so the exact delegate that was subscribed can be removed again, since a
    /// newly created lambda would not match it.
    /// </summary>
    private System.EventHandler<ValueChangedEventArgs> valueChanged_A, valueChanged_B;
    //a is for shirts
    private List<string> urls_A;
    /// <summary>
    /// Kept parallel with urls_A, ids_A and qtys_A. The handler adds one entry to each for every
    /// accepted item, so index i describes one item across all four.
    /// </summary>
    private List<string> prices_A;
    private List<string> ids_A;
    private List<string> qtys_A;
    //b is for pants
    private List<string> urls_B;
    private List<string> prices_B;
    private List<string> ids_B;
    private List<string> qtys_B;


    // Start is called before the first frame update
    void Start()
    {
        FirebaseApp.GetInstance("https://your-project.firebaseio.example/");
        // The lists start empty so the getters return usable instances before any data has
        // arrived.
        urls_A = new List<string>();
        prices_A = new List<string>();
        ids_A = new List<string>();
        qtys_A = new List<string>();
        urls_B = new List<string>();
        prices_B = new List<string>();
        ids_B = new List<string>();
        qtys_B = new List<string>();
    }


    public List<string> getUrlsA()
    {
        return urls_A;
    }
    public List<string> getPricesA()
    {
        return prices_A;
    }
    public List<string> getIdsA()
    {
        return ids_A;
    }
    public List<string> getQtysA()
    {
        return qtys_A;
    }
    public List<string> getUrlsB()
    {
        return urls_B;
    }
    public List<string> getPricesB()
    {
        return prices_B;
    }
    public List<string> getIdsB()
    {
        return ids_B;
    }
    public List<string> getQtysB()
    {
        return qtys_B;
    }
    public void setUrlsA(List<string> _urls)
    {
        this.urls_A = _urls;
    }
    public void setPricesA(List<string> _prices)
    {
        this.prices_A = _prices;
    }
    public void setIdsA(List<string> _ids)
    {
        this.ids_A = _ids;
    }
    public void setQtysA(List<string> _qtys)
    {
        this.qtys_A = _qtys;
    }
    public void setUrlsB(List<string> _urls)
    {
        this.urls_B = _urls;
    }
    public void setPricesB(List<string> _prices)
    {
        this.prices_B = _prices;
    }
    public void setIdsB(List<string> _ids)
    {
        this.ids_B = _ids;
    }
    public void setQtysB(List<string> _qtys)
    {
        this.qtys_B = _qtys;
    }
    //the loadata will load data for two in ones only

    public void loadDataA(string categoryA, string size, IEnumerator loadA)
    {
        // Detaches the handler left by the previous call, so repeated loads do not leave several
        // listeners attached to the old category.
        if (databaseRef_A != null)
        {
            databaseRef_A.ValueChanged -= valueChanged_A;
        }
        databaseRef = FirebaseDatabase.DefaultInstance.GetReference("categories").Child(categoryA);
        databaseRef_A = databaseRef;
        valueChanged_A = (object sender, ValueChangedEventArgs e) => {
            // Firebase raises ValueChanged once with the current data and again on each change. An
            // empty or missing category leaves the previous lists as they were and starts nothing.
            if (e.Snapshot != null && e.Snapshot.ChildrenCount > 0)
            {
                urls_A.Clear();
                prices_A.Clear();
                ids_A.Clear();
                qtys_A.Clear();
                foreach (DataSnapshot data in e.Snapshot.Children)
                {
                    // Items without a downloadUri value are logged and skipped, so they never
                    // enter any list.
                    if (data.Child("downloadUri") == null || data.Child("downloadUri").Value == null)
                    {
                        Debug.Log("Bad data in sample...");
                        continue;
                    }
                    // An item is kept only when its size string equals the requested one exactly
                    // and its quantity parses above zero. For example, size "M" with quantity "3"
                    // is kept, quantity "0" is dropped, and a request for "m" does not match "M".
                    if (size.Equals(data.Child("size").Value.ToString()) && int.Parse(data.Child("quantity").Value.ToString()) > 0)
                    {
                        urls_A.Add(data.Child("downloadUri").Value.ToString());
                        prices_A.Add(data.Child("price").Value.ToString());
                        // The child key becomes the item id that later cart lookups search for.
                        ids_A.Add(data.Key);
                        qtys_A.Add(data.Child("quantity").Value.ToString());
                    }
                }
                
                // An iterator body runs only once it is started, so the coroutine reads these
                // lists after they have been filled here.
                StartCoroutine(loadA);
            }
        };
        databaseRef.ValueChanged += valueChanged_A;
    }
    public void loadDataB(string categoryB, string waist, IEnumerator loadB)
    {
        if (databaseRef_B != null)
        {
            databaseRef_B.ValueChanged -= valueChanged_B;
        }
        databaseRef = FirebaseDatabase.DefaultInstance.GetReference("categories").Child(categoryB);
        databaseRef_B = databaseRef;
        valueChanged_B = (object sender, ValueChangedEventArgs e) => {
            if (e.Snapshot != null && e.Snapshot.ChildrenCount > 0)
            {
                urls_B.Clear();
                prices_B.Clear();
                ids_B.Clear();
                qtys_B.Clear();
                foreach (DataSnapshot data in e.Snapshot.Children)
                {
                    if (data.Child("downloadUri") == null || data.Child("downloadUri").Value == null)
                    {
                        Debug.Log("Bad data in sample...");
                        continue;
                    }
                    if (waist.Equals(data.Child("size").Value.ToString()) && int.Parse(data.Child("quantity").Value.ToString()) > 0)
                    {
                        urls_B.Add(data.Child("downloadUri").Value.ToString());
                        prices_B.Add(data.Child("price").Value.ToString());
                        ids_B.Add(data.Key);
                        qtys_B.Add(data.Child("quantity").Value.ToString());
                    }
                }
                
                StartCoroutine(loadB);
            }
        };
        databaseRef.ValueChanged += valueChanged_B;
    }

    public void updateObjects()
    {
        // This assigns new instances instead of clearing the old ones. Enumerators created earlier
        // keep the old lists, while later getter calls return the new ones.
        urls_A = new List<string>();
        prices_A = new List<string>();
        ids_A = new List<string>();
        qtys_A = new List<string>();
        urls_B = new List<string>();
        prices_B = new List<string>();
        ids_B = new List<string>();
        qtys_B = new List<string>();
    }

    public void finishCoroutine()
    {
        // Both loaders start their coroutines on this component, so this stops the A and B image
        // downloads together.
        StopAllCoroutines();
    }
}
