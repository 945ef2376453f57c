/*
 * Backs the popup shown when the player lacks diamonds for a purchase: both buttons close it, the
 * shop button also opens the shop popup, and SetContent writes the shortfall into the label.
 */
using ZALDAREX.Casino;
using UnityEngine;


public class PurchaseFailed : MonoBehaviour
{
    public UILabel lb_content;
    private string content = "You have not enough diamonds\nto purchase the item.\nYou need more diamonds.\nDo you want to visit diamond shop?"; 

    public void OnDontMindClick()
    {
        LobbySystemManager.instance.ClosePopup(PopUpType.PurchaseFailed);
    }

    public void OnShopClick()
    {
        LobbySystemManager.instance.ClosePopup(PopUpType.PurchaseFailed);
        LobbySystemManager.instance.OpenPopup(PopUpType.Shop, true, "OnDiamondsClick", null);
    }

    public void SetContent(string text)
    {
        // The argument goes in unchanged before "diamonds", so "120" gives "You need more 120
        // diamonds."
        lb_content.text = string.Format("You have not enough diamonds\nto purchase the item.\nYou need more {0} diamonds.\nDo you want to visit diamond shop?", text);
    }
}
