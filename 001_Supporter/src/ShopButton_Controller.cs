/*
 * Holds the shop button's icon and label sprites and switches both to fixed plus-shop sprite names
 * when UpdateState_PlusShop is called.
 */
using UnityEngine;

public class ShopButton_Controller : MonoBehaviour
{
    public UISprite sprIcon;
    public UISprite sprShop;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void UpdateState_PlusShop()
    {
        sprIcon.spriteName = "Shop_icon_002";
        sprShop.spriteName = "Shop_tx_special_001";
    }
}
