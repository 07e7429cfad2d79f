/*
 * Shows up to three tiered booster products in ascending baseValue order. Tiers already bought get
 * a completion mark, and the first open tier is highlighted. The single purchase button is moved
 * under that tier's anchor. Start wires that button so a click passes curInfo to its own
 * onClick_Buy. When a purchase completes, the popup asks PurchaseManager for the event-tab list
 * again and rebuilds itself through SetInfos.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusBoosterPopup : PopupBase, IPopupOption_CloseOnCurtainClick
{
    public UITexture[] tex_shadow;
    public UITexture[] tex_Eff;
    public UITexture[] tex_complete;
    public Transform[] tr_ButtonPosition;
    public UIButton[] btn_mainPurchase;
    public UITexture textrue_bg;
    public UIButton btn_Purchase;
    public UILabel lbl_resultPrice;

    private Info_Product curInfo;

    void Start()
    {
        EventDelegate.Add(btn_Purchase.onClick, OnClick_Purchase);
    }

    public void SetInfos(List<Info_Product> __infos)
    {
        // A null or empty list leaves the popup as it was.
        if (__infos == null || __infos.Count <= 0)
            return;

        int curIndex = 0;
        int maxIndex = 0;
        // SetInfos runs again after every purchase, so earlier handlers are removed first and only
        // the current tier's button keeps one.
        for (int i = 0; i < btn_mainPurchase.Length; i++)
        {
            EventDelegate.Remove(btn_mainPurchase[i].onClick, OnClick_Purchase);
        }

        // Sorts in ascending order so the slot index follows value; for example, baseValues 300,
        // 100, 200 land in slots 0, 1, 2 as 100, 200, 300.
        __infos.Sort((Info_Product x, Info_Product y) =>
        {
            return x.baseValue.CompareTo(y.baseValue);
        });

        maxIndex = __infos.Count;
        // Only the three lowest-value products are laid out, and the extra ones are logged as an
        // error.
        if (maxIndex > 3)
        {
            maxIndex = Mathf.Clamp(maxIndex, 0, 3);
            Debug.LogError("List<Info_Product>'s count is over. __infos.Count:" + __infos.Count);
        }

        for (int i = 0; i < maxIndex; i++)
        {
            Debug.Log("id : " + __infos[i].productID + "Sorting : " + __infos.Count);
            // curIndex counts every non-buyable product among the shown slots and then serves as
            // the active slot; for example, two bought tiers give curIndex 2, so the third slot is
            // active.
            if (!__infos[i].buyAble)
            {
                curIndex++;
            }

            tex_shadow[i].gameObject.SetActive(true);
            tex_Eff[i].gameObject.SetActive(false);
            tex_complete[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < maxIndex; i++)
        {
            Debug.Log("curIndex : " + curIndex);
            // The slot at curIndex drops its shadow and shows the effect, while every slot below
            // it shows the completion mark.
            if (curIndex == i)  //index활성화
            {
                tex_shadow[i].gameObject.SetActive(false);
                tex_Eff[i].gameObject.SetActive(true);
            }
            if (curIndex > i)
            {
                //미리 index채우기 
                tex_complete[i].gameObject.SetActive(true);
            }
        }
        // When all shown products are non-buyable, curIndex equals maxIndex, so no slot is active
        // and the purchase button is hidden.
        if (curIndex < maxIndex)
        {
            ButtonMove(curIndex);
            EventDelegate.Add(btn_mainPurchase[curIndex].onClick, OnClick_Purchase);
            curInfo = __infos[curIndex];
            // Hooking this callback lets a finished purchase refresh the tiers through
            // Update_PurchaseComplete.
            curInfo.onPurchaseComplete = Update_PurchaseComplete;
        }
        else
        {
            btn_Purchase.gameObject.SetActive(false);
        }
    }

    void ButtonMove(int curIndex)
    {
        // Stops the running ping-pong idle loop before the button is reparented and tweened into
        // place.
        iTween.Stop(btn_Purchase.gameObject);
        btn_Purchase.transform.SetParent(tr_ButtonPosition[curIndex]);
        // Tweens local position, scale and rotation back to identity over 0.5 s, and calls
        // CompleteAfter_IdleAnim on this object when the move ends.
        iTween.MoveTo(btn_Purchase.gameObject, iTween.Hash("time", 0.5f, "position", new Vector3(0, 0, 0), "isLocal", true, "easeType", iTween.EaseType.easeOutSine, "oncompleteTarget", gameObject, "oncomplete", "CompleteAfter_IdleAnim"));
        iTween.ScaleTo(btn_Purchase.gameObject, iTween.Hash("time", 0.5f, "scale", Vector3.one, "isLocal", true, "easeType", iTween.EaseType.easeOutSine));
        iTween.RotateTo(btn_Purchase.gameObject, iTween.Hash("time", 0.5f, "rotation", Vector3.zero, "isLocal", true, "easeType", iTween.EaseType.easeOutSine));
    }

    void CompleteAfter_IdleAnim()
    {
        // Loops the button between local x 0 and -10 until the next ButtonMove stops it.
        iTween.MoveTo(btn_Purchase.gameObject, iTween.Hash("time", 0.5f, "position", new Vector3(-10, 0, 0), "isLocal", true, "easeType", iTween.EaseType.easeInCubic,"loopType", iTween.LoopType.pingPong));
    }

    public void OnClick_Purchase()
    {
        curInfo.onClick_Buy(curInfo);
    }

    public void Update_PurchaseComplete()
    {
        PurchaseManager.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.EVENT_TAP, delegate (List<Info_Product> __list, bool isPlus, bool __isSuccess) {
            // If the request fails, the popup keeps showing its previous state.
            if (__isSuccess)
            {
                SetInfos(__list);
            }
        }, "");
    }
}
