/*
 * Popup that lists bonus packages. On enable it turns off the curtain and close-button colliders,
 * shows a loading indicator and asks PurchaseManager for the bonus package list. The reply
 * re-enables closing and rebuilds the grid from clones of _refItem, with buyable products placed
 * ahead of unbuyable ones. Each product's purchase result, and any item whose reSet flag turns on,
 * triggers the same rebuild. _listItem mirrors the grid's children and is emptied at the start of
 * every rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusPackagePopup : PopupBase
{
    //Seller 변수
    public UIScrollView _scroll;                //Bonus list 를 담을 Scroll
    public UIGrid _grid;                        //Bonus list 정렬 용 Grid

    public itemBonusPackage _refItem;           //Bonus 아이템
    public GameObject goCurtain;
    public GameObject goBtnClose;

    //수신용 변수
    private List<itemBonusPackage> _listItem = new List<itemBonusPackage>();       //UI에 표기될 Bonus list
    private int _nListCnt = 0;                                                     //li패킷에서 app_id 개수

    //본 번들의 리스트를 저장함.
    private List<Product_Bonus> list_BonusPackageProduct = null;

    /// <summary>
    /// Finds the scroll view and grid by their paths under this popup; it runs before UpdateOffer,
    /// which uses both.
    /// </summary>
    void InitUI()
    {
        Util.SafeFindComponent<UIScrollView>(ref _scroll, transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/panelListArea/trMove/Scroll");
        Util.SafeFindComponent<UIGrid>(ref _grid, transform, "Anchor(Bottom)/Popup_Container(NonAnchored)/panelListArea/trMove/Scroll/grid");
    }

    protected override void OnEnable()
    {
        // Closing stays blocked until the product request answers; UpdateOffer's callback turns
        // both colliders back on, whether the request succeeded or failed.
        goCurtain.GetComponent<BoxCollider>().enabled = false;
        goBtnClose.GetComponent<BoxCollider>().enabled = false;

        // Paired with DeleteLoading in UpdateOffer's callback.
        PopupManager.Instance.AddLoading();

        InitUI();
        base.OnEnable();

        UpdateOffer();

        StartCoroutine(reSetItem());

        TrackingManager.Instance.InAppEvent("store_bonuspack");
    }
    
    /// <summary>
    /// Checks the items once a second for as long as the coroutine runs. The scan stops at the
    /// first item with reSet set, so there is at most one rebuild per tick.
    /// </summary>
    IEnumerator reSetItem()
    {
        while(true)
        {
            if(_listItem.Count > 0)
            {
                for(int i=0; i<_listItem.Count; i++)
                {
                    if(_listItem[i].reSet)
                    {
                        UpdateOffer();
                        break;
                    }
                }
               
            }
            yield return new WaitForSeconds(1);
        }
    }

    // Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Empties the list and destroys the grid's children before sending the request, so the grid
    /// stays empty until the reply arrives.
    /// </summary>
    public void UpdateOffer()
    {
        _listItem.Clear();
        if (_grid.transform.childCount > 0)
        {
            NGUITools.DestroyChildren(_grid.transform);
        }
        Singleton<PurchaseManager>.Instance.ReqProductList_BonusPackage(( __list, __isSuccess) =>
        {
            if (!__isSuccess)
            {
                //실패
                PopupManager.Instance.DeleteLoading();
                goCurtain.GetComponent<BoxCollider>().enabled = true;
                goBtnClose.GetComponent<BoxCollider>().enabled = true;
                return;
            }
            if (__isSuccess)
            {
                PopupManager.Instance.DeleteLoading();
                goCurtain.GetComponent<BoxCollider>().enabled = true;
                goBtnClose.GetComponent<BoxCollider>().enabled = true;
                // This first pass places only buyable products (ibuyAble 1). The second pass
                // places ibuyAble 0, so purchasable entries come first, and products with any
                // other value are not shown.
                for (int i = 0; i < __list.Count; i++)
                {
                    if (__list[i].ibuyAble == 1)
                    {               //구매 가능
                        GameObject goItemBonus = GameObject.Instantiate(_refItem.gameObject) as GameObject;
                        if (null != _grid)
                        {
                            goItemBonus.transform.SetParent(_grid.transform);
                            goItemBonus.transform.localScale = Vector3.one;
                            goItemBonus.transform.position = Vector3.zero;

                            // A purchase success or failure on this product calls UpdateOffer, so
                            // the grid is rebuilt with the new states.
                            __list[i].onPurchaseComplete = Update_PurchaseComplete;
                            __list[i].onPurchaseFail = Update_PurchaseFail;

                            _listItem.Add(goItemBonus.GetComponent<itemBonusPackage>());
                            _listItem[_listItem.Count - 1].SetItem(__list[i]);
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                for (int i = 0; i < __list.Count; i++)
                {
                    if (__list[i].ibuyAble == 0)
                    {               //구매 불가
                        GameObject goItemBonus = GameObject.Instantiate(_refItem.gameObject) as GameObject;
                        if (null != _grid)
                        {
                            goItemBonus.transform.SetParent(_grid.transform);
                            goItemBonus.transform.localScale = Vector3.one;
                            goItemBonus.transform.position = Vector3.zero;

                            __list[i].onPurchaseComplete = Update_PurchaseComplete;
                            __list[i].onPurchaseFail = Update_PurchaseFail;

                            _listItem.Add(goItemBonus.GetComponent<itemBonusPackage>());
                            _listItem[_listItem.Count - 1].SetItem(__list[i]);
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // Lays the new children out in the grid, then moves the scroll view back to its
                // start.
                _grid.Reposition();
                _scroll.ResetPosition();

                for (int i = 0; i < _listItem.Count; i++)
                {
                    // After layout, each item is raised by 0.07 in world space; for example, an
                    // item at y 0.50 ends up at y 0.57.
                    _listItem[i].transform.position = new Vector3(_listItem[i].transform.position.x, _listItem[i].transform.position.y + 0.07f, _listItem[i].transform.position.z);
                }
            }
        });
    }


    /// <summary>
    /// Both purchase outcomes refresh the list the same way.
    /// </summary>
    public void Update_PurchaseComplete()
    {
        UpdateOffer();
    }

    public void Update_PurchaseFail()
    {
        UpdateOffer();
    }


    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    /// <summary>
    /// Has no body, so a failed download triggers nothing here.
    /// </summary>
    public static void OnFailedGetBonusPackageData(CDownManagerItem __json)
    {
    }
}
