/*
 * Shows the league shop's products in a fixed set of slots. SetProductInfo hides every slot, shows
 * a loading popup and requests the league shop list. In the reply it splits the products by
 * purchase state, moves one buyable product chosen by the player's grade to the front, then fills
 * the slots with buyable, locked and disabled products in that order. A successful purchase calls
 * SetProductInfo again with the stored grade, so the list is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
public class Subview_RankingShop : MonoBehaviour
{
    private const int ITEM_SHOP_HEIGHT = 303;

    public UIScrollView scr_Shop;

    public Item_RankingShop[] item_Products;

    /// <summary>
    /// Grade of the last request, reused to reload the list after a purchase.
    /// </summary>
    private int _curMyGrade = 0;

	// Use this for initialization
	void Start () {
	    
	}
	private void init()
    {
        for (int i = 0; i < item_Products.Length; i++)
        {
            item_Products[i].SetEnable(false,0);
            item_Products[i].gameObject.SetActive(false);
        }
        scr_Shop.ResetPosition();
    }
	public void SetProductInfo(int iMyGrade)
    {
        init();
        _curMyGrade = iMyGrade;
        PopupManager.Instance.AddLoading();
        Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.LEAGUE_RANKING,
            (List<Info_Product> list, bool isSpecial, bool __isSuccess) =>
        {
            int _curGrade = iMyGrade;

            // A failed or empty reply leaves every slot hidden, but the loading popup is still
            // removed below.
            if (__isSuccess && list.Count > 0)
            {
                for(int i = 0; i < item_Products.Length; i++)
                {
                    item_Products[i].gameObject.SetActive(true);
                }
                for(int i = 0; i < list.Count; i++)
                {
                    // Each product keeps its position from the server list before the resort.
                    list[i].itemIndex = i;
                }
                List<Info_Product> _resortList_lux = new List<Info_Product>();
                _resortList_lux.AddRange(list);

                List<Info_Product> _curGradeProductList = new List<Info_Product>();
                List<Info_Product> _disAbledProductList = new List<Info_Product>();
                List<Info_Product> _lockedProductList = new List<Info_Product>();

                // The grade maps to an index in the reversed buyable list: grades up to 2 give 0
                // and higher grades subtract 2, so grade 4 gives index 2.
                if (_curGrade <= 2)
                {
                    _curGrade = 0;
                }
                else
                {
                    _curGrade -= 2;
                }

                for (int i = 0; i < _resortList_lux.Count; i++)
                {
                    // ibuyAble 1 is buyable, 2 is disabled, and any other value is locked.
                    if (_resortList_lux[i].ibuyAble == 1)
                    {
                        _curGradeProductList.Add(_resortList_lux[i]);
                    }
                    else if (_resortList_lux[i].ibuyAble == 2)
                    {
                        _disAbledProductList.Add(_resortList_lux[i]);
                    }
                    else{
                        _lockedProductList.Add(_resortList_lux[i]);
                    }
                }
                Info_Product _curGradeProduct = null;
                _curGradeProductList.Reverse();
                // Reversal puts the buyable list back to front, so A, B, C, D becomes D, C, B, A,
                // and with index 2 B moves ahead to give B, D, C, A. An index past the end moves
                // nothing.
                for (int i = 0; i < _curGradeProductList.Count; i++)
                {
                    if (i == _curGrade)
                    {
                        // The item moved to the front is taken from the reversed buyable list at the
                        // grade position.
                        _curGradeProduct = _curGradeProductList[i];
                        _curGradeProductList.RemoveAt(i);
                        _curGradeProductList.Insert(0, (_curGradeProduct));
                    }
                }
                _resortList_lux.Clear();
                _resortList_lux.AddRange(_curGradeProductList);
                _resortList_lux.AddRange(_lockedProductList);
                _resortList_lux.AddRange(_disAbledProductList);
                for (int i = 0; i < _resortList_lux.Count && i < item_Products.Length; i++)
                {
                    _resortList_lux[i].onPurchaseComplete = OnPurchaseSuccess;
                    _resortList_lux[i].onPurchaseFail = OnPurchaseFail;
                    // Products beyond the last slot are not shown.
                    item_Products[i].SetItem(_resortList_lux[i], i);
                }
            }
            PopupManager.Instance.DeleteLoading();
        }, "");
        TrackingManager.Instance.InAppEvent("store_league");
    }
    public void OnPurchaseSuccess()
    {
        SetProductInfo(_curMyGrade);
    }
    public void OnPurchaseFail()
    {

    }
}
