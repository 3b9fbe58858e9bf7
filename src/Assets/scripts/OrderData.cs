/*
 * Saves a placed order to the Firebase Realtime Database as three groups of records: a customer
 * under customers, an order under orders that points to the customer key, and one orders_details
 * record for each cart line that points to the order key. setVariables must run before
 * confirmOrder. It stores the components and the three parallel lists, and it creates push keys
 * for the customer and the order. confirmOrder then writes each field with SetValueAsync and does
 * not wait on the returned tasks.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Database;
using Firebase;
public class OrderData : MonoBehaviour
{
    /* DATABASE SCHEMA
     * Dataset consist of three parts: Customer part, Order part and Order_Details part
     *  Customer: 1)Name 2)CNIC 3)Phone 4)Address
     *  Order: 1)CustomerID 2)Bill 3)DateandTime 4)Status
     *  Order_Details: 1)OrderID 2)DressID 3)Quantity 4)Type
     */                   
    private Customer customer; 
    private Order order;
    private OrderDetails orderDetails;
    private List<string> ids;
    private List<string> types;
    private List<string> qtys;

    DatabaseReference databaseRef;
    DatabaseReference keyReference;
    void Start()
    {
        FirebaseApp.GetInstance("https://shop-catalog-db.example/");
    }
    /// <summary>
    /// Finds the Customer, Order and OrderDetails components on the object tagged Order, and
    /// setVariables later replaces these references.
    /// </summary>
    private void Awake()
    {
        // Find Object to save
        customer = GameObject.FindGameObjectWithTag("Order").GetComponent<Customer>();
        order = GameObject.FindGameObjectWithTag("Order").GetComponent<Order>();
        orderDetails = GameObject.FindGameObjectWithTag("Order").GetComponent<OrderDetails>();
    }
    

    /// <summary>
    /// ids, types and qtys are read in parallel, so entry i of each list describes the same cart
    /// line.
    /// </summary>
    public void setVariables(Customer C, Order O, OrderDetails OD, List<string> ids, List<string> types, List<string> qtys)
    {
        customer = C;
        order = O;
        orderDetails = OD;
        this.ids = ids;
        this.types = types;
        this.qtys = qtys;

        //get key for customet
        keyReference = FirebaseDatabase.DefaultInstance.GetReference("customers");
        // Push().Key creates a new unique child key without writing any data, so the record only
        // appears once confirmOrder writes under that key.
        customer.setCid(keyReference.Push().Key);

        //Get key for order
        keyReference = FirebaseDatabase.DefaultInstance.GetReference("orders");
        order.setOid(keyReference.Push().Key);

    }


    public void confirmOrder()
    {
        //Save data to firebase

        //Customer data
        databaseRef = FirebaseDatabase.DefaultInstance.GetReference("customers/" + customer.getCid());
        databaseRef.Child("c_name").SetValueAsync(customer.getCName());
        databaseRef.Child("c_cnic").SetValueAsync(customer.getCCnic());
        databaseRef.Child("c_phone").SetValueAsync(customer.getCPhone());
        databaseRef.Child("c_address").SetValueAsync(customer.getCAddress());

        //Order data
        databaseRef = FirebaseDatabase.DefaultInstance.GetReference("orders").Child(order.getOid());
        // c_id links this order to the customer key created in setVariables.
        databaseRef.Child("c_id").SetValueAsync(customer.getCid());
        databaseRef.Child("bill").SetValueAsync(order.getOBill());
        databaseRef.Child("o_time").SetValueAsync(order.getODateTime());
        databaseRef.Child("o_status").SetValueAsync(order.getOStatus());

        //Order_details
        keyReference = FirebaseDatabase.DefaultInstance.GetReference("orders_details");
        using (var dressID = ids.GetEnumerator())
        using (var dressQty = qtys.GetEnumerator())
        using (var dressType = types.GetEnumerator())
        {
            // The loop stops at the shortest list. For example, with 3 ids and 2 quantities, only
            // two detail records are written.
            while (dressID.MoveNext() && dressQty.MoveNext() && dressType.MoveNext())
            {
                // Each line gets its own new key, and after the loop orderDetails holds only the
                // last one.
                orderDetails.setOdid(keyReference.Push().Key);
                databaseRef = FirebaseDatabase.DefaultInstance.GetReference("orders_details").Child(orderDetails.getOdid());
                databaseRef.Child("o_id").SetValueAsync(order.getOid());
                databaseRef.Child("p_id").SetValueAsync(dressID.Current);
                databaseRef.Child("p_qty").SetValueAsync(dressQty.Current);
                databaseRef.Child("p_type").SetValueAsync(dressType.Current);
            }
        }

    }
   


}
