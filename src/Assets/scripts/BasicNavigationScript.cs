/*
 * Switches UI screens by turning assigned panel GameObjects on and off, so buttons can move
 * between a start panel, a category panel, two input screens, two dressing-room panels, a cart, a
 * customer-details screen and a final order screen. Each method only calls SetActive on fields set
 * in the Inspector, so every field a method touches must be assigned before a button calls it.
 * Some methods open a screen as an overlay without hiding what is under it, while others swap one
 * panel for another.
 */
using UnityEngine;
public class BasicNavigationScript : MonoBehaviour {

    public GameObject startPanel,categoryPanel,inputScreen,inputScreen2,Single_Cat_VDR_Panel,Double_Cat_VDR_Panel,cartScreen,Cust_Det_screen,Final_Order_Screen;

    public void inputScreenNav()
    {
        inputScreen.SetActive(true);
    }
    public void inputScreenNav1()
    {
        inputScreen2.SetActive(true);
    }
    public void closeInputScreen()
    {
        inputScreen.SetActive(false);
    }
    public void closeInputScreen2()
    {
        inputScreen2.SetActive(false);
    }
    /// <summary>
    /// Hides both the category panel and the first input screen so that only the single-category
    /// dressing room stays visible.
    /// </summary>
    public void openDressingRoon()
    {
        categoryPanel.SetActive(false);
        inputScreen.SetActive(false);
        Single_Cat_VDR_Panel.SetActive(true);
    }
    /// <summary>
    /// Same swap as openDressingRoon, but it pairs inputScreen2 with the double-category panel.
    /// </summary>
    public void openDressingRoon2()
    {
        categoryPanel.SetActive(false);
        inputScreen2.SetActive(false);
        Double_Cat_VDR_Panel.SetActive(true);
    }
    public void nav1()
    {
        startPanel.SetActive(false);
        categoryPanel.SetActive(true);
    }
    /// <summary>
    /// Only hides the category panel and shows nothing in its place.
    /// </summary>
    public void nav2()
    {
        categoryPanel.SetActive(false);
    }
    public void nav3()
    {
        categoryPanel.SetActive(false);
        startPanel.SetActive(true);
    }
    public void nav4()
    {
        Single_Cat_VDR_Panel.SetActive(false);
        categoryPanel.SetActive(true);
    }
    public void nav4_1()
    {
        Double_Cat_VDR_Panel.SetActive(false);
        categoryPanel.SetActive(true);
    }
    /// <summary>
    /// Opens the cart over the current panel without hiding it, and nav6 closes it again.
    /// </summary>
    public void nav5()
    {
        cartScreen.SetActive(true);
    }
    public void nav6()
    {
        cartScreen.SetActive(false);
    }
    /// <summary>
    /// Hides both dressing-room panels whichever one was open, so either path can reach customer
    /// details.
    /// </summary>
    public void nav7()
    {
        Single_Cat_VDR_Panel.SetActive(false);
        Double_Cat_VDR_Panel.SetActive(false);
        cartScreen.SetActive(false);
        Cust_Det_screen.SetActive(true);
    }
    /// <summary>
    /// The caller must choose nav8_1 or nav8_2 to match the dressing room it came from, and the
    /// cart reopens on top of it.
    /// </summary>
    public void nav8_1()
    {
        Cust_Det_screen.SetActive(false);
        Single_Cat_VDR_Panel.SetActive(true);
        cartScreen.SetActive(true);
    }
    public void nav8_2()
    {
        Cust_Det_screen.SetActive(false);
        Double_Cat_VDR_Panel.SetActive(true);
        cartScreen.SetActive(true);
    }
    public void nav9()
    {
        Final_Order_Screen.SetActive(true);
    }
    public void nav10()
    {
        Final_Order_Screen.SetActive(false);
    }
    public void nav11()
    {
        Cust_Det_screen.SetActive(false);
        Final_Order_Screen.SetActive(false);
        categoryPanel.SetActive(true);
    }

}
