/*
 * The mega-spin wheel, a BonusSpin subclass with an offer popup. The offer is taken either through
 * a server request from the star-point button or through a store purchase. SetMegaSpinPopupInfo
 * fills the popup from the server response, requests the product for the purchase button and
 * starts two countdowns: spin time and shop time. Both a successful request and a completed
 * purchase go through Update_PurchaseComplete, which stops the spin-time countdown, reinitialises
 * the popup and plays the swap into the mega wheel. isButtonLock blocks repeat clicks until a
 * reply or purchase callback clears it. The local-push toggle is saved in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MegaSpin : BonusSpin
{
    [Header("MegaSpin Animation")]
    public Animation anim_MegaSpinBgAppear;
    public Animation anim_MegaSpinPanelAppear;

    public UIWidget con_MegaPopup;
    public UIWidget con_MegaSpinPanel;
    public UIWidget con_MegaSpinInfoPanel;

    public UITexture tex_bgLeft;
    public UITexture tex_bgRight;

    [Header("MegaSpinPopup UI")]
    public UILabel lbl_WinUpTo;
    public UILabel lbl_RemainTime;
    public UILabel lbl_GetStarPoint;

    public UIButton btn_StarPoint;
    public UIButton btn_Purchase;
    public UILabel lbl_amount;
    /// <summary>
    /// The first product from the last successful product-list reply. While it is null,
    /// OnClick_Purchase does nothing.
    /// </summary>
    Info_Product curInfo;

    public UIToggle toggle_LocalPushEnable;

    /// <summary>
    /// Set by a star-point or purchase click and cleared by the reply or purchase callback, so a
    /// second request is not sent while one is pending. Start and SetMegaSpinPopupInfo also clear
    /// it.
    /// </summary>
    bool isButtonLock = false;
    /// <summary>
    /// Only a stored 0 unchecks the toggle. A missing key or any other value checks it. This runs
    /// before Start adds the onChange handler, so setting the value here does not write the
    /// preference back.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.HasKey("LOCALPUSH_OPTION"))
        {
            if (PlayerPrefs.GetInt("LOCALPUSH_OPTION") == 0)
            {
                toggle_LocalPushEnable.value = false;
            }
            else
            {
                toggle_LocalPushEnable.value = true;
            }
        }
        else
        {
            toggle_LocalPushEnable.value = true;
        }     
    }
    public override void Start()
    {
        base.Start();

        isButtonLock = false;
        EventDelegate.Add(btn_StarPoint.onClick, OnClick_StarPoint);
        EventDelegate.Add(btn_Purchase.onClick, OnClick_Purchase);
        EventDelegate.Add(toggle_LocalPushEnable.onChange, OnChange_LocalPushEnable);
    }

    /// <summary>
    /// Only the first product of the mega-spin shop is used. A failed request or an empty list
    /// disables the button and its collider. On success, the collider and Normal state are restored
    /// and the purchase callbacks are pointed at this object.
    /// </summary>
    public void Update_PurchaseButton()
    {
        Singleton<PurchaseManager>.Instance.ReqProductList_ByShopType(PurchaseManager.eSHOP_TYPE.MEGA_SPIN, (List<Info_Product> list, bool isPlusShop, bool __isSuccess) =>
        {
            if (__isSuccess && list.Count != 0)
            {
                btn_Purchase.GetComponent<BoxCollider>().enabled = true;
                btn_Purchase.SetState(UIButtonColor.State.Normal, true);

                curInfo = list[0];
                curInfo.onPurchaseComplete = new ProductBase.OnPurchaseComplete(Update_PurchaseComplete);
                curInfo.onPurchaseFail = new ProductBase.OnPurchaseFail(Update_PurchaseFail);

                // Korean shows a won sign with grouping and no decimals, so 1100 gives "￦ 1,100",
                // and 0 prints only the sign. Other languages print the general format after a
                // dollar sign, so 0.99 gives "$ 0.99".
                if (GlobalDefine.eLanguage == GlobalDefine.eLanguageType.ko)
                {
                    lbl_amount.text = string.Format("￦ {0:#,###}", curInfo.resultPrice);
                }
                else
                {
                    lbl_amount.text = string.Format("$ {0:G}", curInfo.resultPrice);
                }
            }
            else
            {
                btn_Purchase.SetState(UIButtonColor.State.Disabled, true);
                btn_Purchase.GetComponent<BoxCollider>().enabled = false;
            }
        }, "");
    }

    public void OnChange_LocalPushEnable()
    {
        Debug.Log("toggle_LocalPushEnable.value : " + toggle_LocalPushEnable.value);
        // Stored as 1 or 0. StartStopWatch_MainSpin schedules a push only for 1, and Awake
        // unchecks the toggle only for 0.
        int tempVal = toggle_LocalPushEnable.value ? 1 : 0;
        SetLocalPushOption(tempVal);
    }

    public void SetLocalPushOption(int option)
    {
        PlayerPrefs.SetInt("LOCALPUSH_OPTION", option);
    }

    /// <summary>
    /// Both server times are handed to the countdowns as seconds. The win-up-to label shows
    /// MegaSpinMaxPrize scaled by FPDefine.MD_MULTIPLY_CHIPS, and the star-point label fills the
    /// BONUSSPIN_MAX_COUNT string with SpinCoin.
    /// </summary>
    public void SetMegaSpinPopupInfo(APIBonusSpin_UserInfo_Res __res)
    {
        Update_PurchaseButton();

        isButtonLock = false;
        StartStopWatch_MainSpin(__res.SpinRemainingTime);
        StartStopWatch_MegaSpinShop(__res.MegaSpinShopRemainTime);

        lbl_WinUpTo.text = string.Format("{0:N0}", __res.MegaSpinMaxPrize * FPDefine.MD_MULTIPLY_CHIPS);
        string tempString = "";
        tempString = string.Format(StringPack.GetString("BONUSSPIN_MAX_COUNT"), __res.SpinCoin);

        lbl_GetStarPoint.text = tempString;
    }


    /// <summary>
    /// The lock is cleared as soon as the reply arrives, before the code is checked. A ReturnCode
    /// of 0 is treated like a completed purchase; any other code shows a toast, and the button can
    /// be pressed again.
    /// </summary>
    public void OnClick_StarPoint()
    {
        if (!isButtonLock)
        {
            isButtonLock = true;

            APIBonusSpin_MegaSpinGet_Req __req = new APIBonusSpin_MegaSpinGet_Req();
            __req.USN = GlobalData.g_iMyUserNo;
            Singleton<APIManager>.Instance.SendAPI<APIBonusSpin_MegaSpinGet_Res>(__req, (tempRes) =>
            {
                isButtonLock = false;
                if (tempRes.ReturnCode == 0)
                {
                    Update_PurchaseComplete();
                }
                else
                {//fail
                    Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SPIN_BONUS_PUSH_NOTIFICATIONS1"), ToastPopup.ePos.ePos_Center);
                }
            }, APIManager.eParamType.QueryString);
        }
    }

    /// <summary>
    /// onClick_Buy starts the store flow. Its completion or failure callback, set in
    /// Update_PurchaseButton, clears the lock again.
    /// </summary>
    public void OnClick_Purchase()
    {
        if (curInfo != null)
        {
            if (!isButtonLock)
            {
                isButtonLock = true;
                curInfo.onClick_Buy(curInfo);
            }
        }
    }

    /// <summary>
    /// The spin-time countdown is removed before bonusSpinPopup.init(), because on expiry that loop
    /// reinitialises the popup and shows a toast. The shop countdown keeps running.
    /// </summary>
    public void Update_PurchaseComplete()
    {
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey_MainSpinRemainTime);

        bonusSpinPopup.init();
        bonusSpinPopup.animationController.Change_MeagSpin();
        isButtonLock = false;
    }

    public void Update_PurchaseFail()
    {
        Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STORE_FACEBOOK_PAYMENT_FAIL"), ToastPopup.ePos.ePos_Center);
        isButtonLock = false;
    }

    /// <summary>
    /// Offer layout: the popup container is opaque, the wheel panel and info panel are transparent,
    /// and the side backgrounds are off. UIState_MegaSpinOpen reverses these settings.
    /// </summary>
    public void initUIState()
    {
        tex_bgLeft.gameObject.SetActive(false);
        tex_bgRight.gameObject.SetActive(false);

        con_MegaPopup.GetComponent<AnimatedAlpha>().alpha = 1.0f;
        con_MegaSpinPanel.GetComponent<AnimatedAlpha>().alpha = 0.0f;
        con_MegaSpinInfoPanel.GetComponent<AnimatedAlpha>().alpha = 0.0f;
    }

    /// <summary>
    /// With isHideInfoPanel true, the info panel's alpha is left unchanged rather than set to 0.
    /// </summary>
    public void UIState_MegaSpinOpen(bool isHideInfoPanel = false)
    {
        tex_bgLeft.gameObject.SetActive(true);
        tex_bgRight.gameObject.SetActive(true);

        con_MegaPopup.GetComponent<AnimatedAlpha>().alpha = 0.0f;
        con_MegaSpinPanel.GetComponent<AnimatedAlpha>().alpha = 1.0f;


        if (!isHideInfoPanel)
        {
            con_MegaSpinInfoPanel.GetComponent<AnimatedAlpha>().alpha = 1.0f;
        }
    }

    string _strStopWatchKey_MainSpinRemainTime = "BonusSpin_MainSpinRemainTime";
    string _strStopWatchKey_MegaShop = "BonusSpin_MegaShop";
    public void StartStopWatch_MainSpin(long __remainTime)
    {
        // The delayed local push is scheduled only when the popup is in its result state and the
        // stored push option is 1.
        _remainTime = __remainTime;
        if (true == bonusSpinPopup._isResultState && PlayerPrefs.GetInt("LOCALPUSH_OPTION") == 1)
        {
            TrackingManager.Instance.DelayLocalPush(_remainTime, StringPack.GetString("STRING_SPIN_BONUS_PUSH_NOTIFICATIONS2"));
        }

        System.TimeSpan ts = new System.TimeSpan(__remainTime * 10000000);
        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopWatchKey_MainSpinRemainTime, (float __f) =>
        {
            ts = new System.TimeSpan((__remainTime * 10000000) + ((long)__f * -10000000));

            // Ends once hours, minutes and seconds are all zero or negative, for example 5 s
            // remaining with 5 s elapsed. The popup is reinitialised, the loop is removed before
            // the toast, and the tick returns without updating the label.
            if (ts.Hours <= 0 && ts.Minutes <= 0 && ts.Seconds <= 0)
            {
                //보너스스핀 넘어갔으니 보너스 스핀 종료 되도록.
                bonusSpinPopup.init();
                syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey_MainSpinRemainTime);
                Singleton<ToastPopup>.Instance.toastMessage(StringPack.GetString("STRING_SPIN_BONUS_PUSH_NOTIFICATIONS2"), ToastPopup.ePos.ePos_Center);
                return;
            }

            lbl_RemainTime.text = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
        });
    }

    /// <summary>
    /// The purchase button stays disabled while the shop countdown runs, and the price label shows
    /// the time left in yellow NGUI colour markup. On expiry, the price is restored if a product is
    /// known, the button and collider are re-enabled and the loop is removed.
    /// </summary>
    public void StartStopWatch_MegaSpinShop(long __remainTime)
    {
        btn_Purchase.SetState(UIButtonColor.State.Disabled, true);
        btn_Purchase.GetComponent<BoxCollider>().enabled = false;

        System.TimeSpan ts = new System.TimeSpan(__remainTime * 10000000);
        syviTia.Singleton<StopWatchManager>.Instance().AddLoop(_strStopWatchKey_MegaShop, (float __f) =>
        {
            ts = new System.TimeSpan((__remainTime * 10000000) + ((long)__f * -10000000));

            if (ts.Hours <= 0 && ts.Minutes <= 0 && ts.Seconds <= 0)
            {
                if (curInfo != null)
                {
                    if (GlobalDefine.eLanguage == GlobalDefine.eLanguageType.ko)
                    {
                        lbl_amount.text = string.Format("￦ {0:#,###}", curInfo.resultPrice);
                    }
                    else
                    {
                        lbl_amount.text = string.Format("$ {0:G}", curInfo.resultPrice);
                    }
                }

                btn_Purchase.GetComponent<BoxCollider>().enabled = true;
                btn_Purchase.SetState(UIButtonColor.State.Normal, true);

                syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey_MegaShop);
            }
            else
            {
                string str = ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
                lbl_amount.text = string.Format("[FFFF00]{0}[-]", str);
            }
        });


    }

    /// <summary>
    /// Does the same as Anim_PanelAppear and also plays the mega-spin open sound effect.
    /// </summary>
    public void AnimTrigger_PanelAppear()
    {
        Anim_PanelAppear();
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.BONUSSPIN_MEGASPIN_OPEN, 0, 0f);
    }
    /// <summary>
    /// The info panel is made transparent first. The panel clip then plays forward from its start
    /// together with the background clip.
    /// </summary>
    public void Anim_PanelAppear()
    {
        con_MegaSpinInfoPanel.GetComponent<AnimatedAlpha>().alpha = 0;

        anim_MegaSpinPanelAppear["Anim_MegaSpin_PanelAppear"].speed = 1;
        anim_MegaSpinPanelAppear["Anim_MegaSpin_PanelAppear"].time = 0;
        anim_MegaSpinPanelAppear.Play();
        anim_MegaSpinBgAppear.Play();
    }

    /// <summary>
    /// Plays the panel clip backwards from its 1.2 s mark, reversing Anim_PanelAppear.
    /// </summary>
    public void Anim_HidePanel()
    {
        anim_MegaSpinPanelAppear["Anim_MegaSpin_PanelAppear"].speed = -1;
        anim_MegaSpinPanelAppear["Anim_MegaSpin_PanelAppear"].time = 1.2f;
        anim_MegaSpinPanelAppear.Play();
    }

    /// <summary>
    /// Both countdown loops are removed so StopWatchManager stops calling into this destroyed
    /// object.
    /// </summary>
    private void OnDestroy()
    {
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey_MainSpinRemainTime);
        syviTia.Singleton<StopWatchManager>.Instance().RemoveLoop(_strStopWatchKey_MegaShop);
    }
}
