using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.Database;

/* DB Schema
Each category holds items with the following structure:
    category
        size
        color
        price
        quantity
        downloadUri
*/

public class FirebaseData : MonoBehaviour {
    DatabaseReference databaseRef;
    /// <summary>
    /// Kept so the exact delegate can be detached later. A new lambda from another loadData call is
    /// a different instance and would not remove this one.
    /// </summary>
    System.EventHandler<ValueChangedEventArgs> valueChanged;
    List <string> urls,prices;
    List <string> ids, qtys;
    private void Start () {
        //Query data from firebase

        FirebaseApp.GetInstance("https://shop-catalog-db.example/");
        
        urls = new List<string>();
        prices = new List<string>();
        ids = new List<string>();
        qtys = new List<string>();
    }
    public List<string> getUrls ()
    {
        return urls;
    }
    public List<string> getPrices ()
    {
        return prices;
    }
    public List<string> getIds ()
    {
        return ids;
    }
    public List<string> getQtys ()
    {
        return qtys;
    }
    /// <summary>
    /// Setters store the caller's list itself, so the change handler later clears and refills that
    /// same list.
    /// </summary>
    public void setUrls(List<string> _urls)
    {
        urls = _urls;
    }
    public void setPrices(List<string> _prices)
    {
        prices = _prices;
    }
    public void setIds(List<string> _ids)
    {
        ids = _ids;
    }
    public void setQtys(List<string> _qtys)
    {
        qtys = _qtys;
    }
    public void loadData(string category,string size, string color,IEnumerator load)
    {

        // Detach the previous category's listener first. Otherwise it keeps firing and refills the
        // shared lists with its old size and colour filters.
        if (databaseRef != null)
        {
            databaseRef.ValueChanged -= valueChanged;
        }
        databaseRef = FirebaseDatabase.DefaultInstance.GetReference("categories").Child(category);

        // Fires on every change under the category node, not just once. The four lists are cleared
        // and refilled in step, so index i in each refers to the same item.
        valueChanged = (sender, e) =>
        {
            // A missing or empty category leaves the lists untouched and does not start load.
            if (e.Snapshot != null && e.Snapshot.ChildrenCount > 0)
            {
                //We have data!
                urls.Clear();
                prices.Clear();
                ids.Clear();
                qtys.Clear();

                foreach (var childSnapshot in e.Snapshot.Children)
                {


                    // Items without a downloadUri are skipped before size, colour or quantity is
                    // read.
                    if (childSnapshot.Child("downloadUri") == null
                        || childSnapshot.Child("downloadUri").Value == null)
                    {
                        //URL was bad
                        Debug.Log("Bad data in sample...");
                        continue;
                    }


                    else if (color.Equals("Any")
                        && size.Equals(childSnapshot.Child("size").Value.ToString())
                        && int.Parse(childSnapshot.Child("quantity").Value.ToString()) > 0)
                    {
                        urls.Add(childSnapshot.Child("downloadUri").Value.ToString());
                        prices.Add(childSnapshot.Child("price").Value.ToString());
                        ids.Add(childSnapshot.Key);
                        qtys.Add(childSnapshot.Child("quantity").Value.ToString());
                    }
                    else if(size.Equals(childSnapshot.Child("size").Value.ToString()) && color.Equals(childSnapshot.Child("color").Value.ToString()))
                    {
                        if(int.Parse(childSnapshot.Child("quantity").Value.ToString()) > 0)
                        {
                            urls.Add(childSnapshot.Child("downloadUri").Value.ToString());
                            prices.Add(childSnapshot.Child("price").Value.ToString());
                            ids.Add(childSnapshot.Key);
                            qtys.Add(childSnapshot.Child("quantity").Value.ToString());
                        }
                    }

                }
                // The caller's coroutine starts only after all four lists are filled for this
                // snapshot.
                StartCoroutine(load);
               

               
            }
        };
        databaseRef.ValueChanged += valueChanged;
    }
    /// <summary>
    /// Swaps in new lists instead of clearing them, so lists already handed out by the getters keep
    /// their old contents.
    /// </summary>
    public void updateObjects()
    {
        urls = new List<string>();
        prices = new List<string>();
        ids = new List<string>();
        qtys = new List<string>();
    }
    public void finishCoroutine()
    {
        StopAllCoroutines();
    }

}
