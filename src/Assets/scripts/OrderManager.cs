/*
 * Runs checkout in two steps. next_click copies the form fields and cart contents into the
 * Customer, Order and OrderDetails components, validates them, and passes them to OrderData before
 * moving on. confirm_order submits through OrderData only while NetworkChecker reports a
 * connection. Collaborators are found by tag in Awake, so those tagged objects must already be in
 * the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OrderManager : MonoBehaviour
{
    public InputField nameInput, phoneInput, cnicInput, addressInput;
    public Button backBtn, nextButton, finishButton;

    private Customer customer;
    private Order order;
    private OrderDetails orderDetails;
    private CartManager cartManager;
    private OrderData orderData;
    private NetworkChecker network;
    private LabelsAnimManager labelsManager;
    // Start is called before the first frame update
    void Start()
    {
        backBtn.onClick.AddListener(() => back_click());
        nextButton.onClick.AddListener(() => next_click());
        finishButton.onClick.AddListener(() => confirm_order());

    }

    /// <summary>
    /// Awake runs before Start, so the references exist by the time button clicks can arrive. A
    /// missing tag makes FindGameObjectWithTag return null, and the GetComponent call then throws.
    /// </summary>
    void Awake()
    {
        this.customer = GameObject.FindGameObjectWithTag("Order").GetComponent<Customer>();
        this.order = GameObject.FindGameObjectWithTag("Order").GetComponent<Order>();
        this.orderDetails = GameObject.FindGameObjectWithTag("Order").GetComponent<OrderDetails>();
        this.cartManager = GameObject.FindGameObjectWithTag("CartManager").GetComponent<CartManager>();
        this.orderData = GameObject.FindGameObjectWithTag("DML").GetComponent<OrderData>();
        this.network = GameObject.FindGameObjectWithTag("Network").GetComponent<NetworkChecker>();
        this.labelsManager = GameObject.FindGameObjectWithTag("LabelHandler").GetComponent<LabelsAnimManager>();
    }

    void back_click()
    {

        this.cartManager.CustDetBackNav();
    }

    void next_click()
    {
        this.customer.setCName(nameInput.text);
        this.customer.setCPhone(phoneInput.text);
        this.customer.setCCnic(cnicInput.text);
        this.customer.setCAddress(addressInput.text);
        this.order.setOBill(cartManager.getTotalBill());
        // The time is local and formatted by the current culture.
        this.order.setODateTime(System.DateTime.Now.ToString());
        this.order.setOStatus("Pending");
        this.orderDetails.setOdStuffIds(cartManager.getStuffIDs());
        this.orderDetails.setOdStuffTypes(cartManager.getStuffTypes());
        this.orderDetails.setOdStuffQtys(cartManager.getStuffQtys());


        // Customer validation returns a code. "OK" passes, while "IPN", "INIC" and "MF" select the
        // phone, CNIC or missing-fields message below. If the customer passes but the order or
        // details fail, none of these match and no message is shown.
        if(this.customer.validateItems().Equals("OK") && this.order.validateItems() && this.orderDetails.validateItems())
        {
            orderData.setVariables(customer, order, orderDetails, cartManager.getStuffIDs(), cartManager.getStuffTypes(), cartManager.getStuffQtys());
            cartManager.customerDetailsNav();
        }else{
            
            if(this.customer.validateItems().Equals("IPN"))
            {
                labelsManager.DisplayInvalidPhoneMsg();
            }
            if(this.customer.validateItems().Equals("INIC"))
            {
                labelsManager.DisplayInvalidCnicMsg();
            }
            if(this.customer.validateItems().Equals("MF"))
            {
                labelsManager.DisplayMissingFieldsMsg();
            }
        }

    }

    void confirm_order()
    {
        // While offline the click does nothing, and the typed details stay in place.
        if(network.getNetworkStatus())
        {
            orderData.confirmOrder();
            labelsManager.DisplayOrderPlacedMsg();
            cartManager.confirmBtnNav();
            //reset customer details fields
            nameInput.text = "";
            phoneInput.text = "";
            cnicInput.text = "";
            addressInput.text = "";
        }
    }
}
