/*
 * Plays a staged ticket-making result sequence in three phases: intro, making, then result. Each
 * phase uses one of two parallel object sets, To or Bt, chosen by comparing a ticket value with
 * 10000000. Callers set the static makingTicketNum, resultTicketState and resultTicketValue before
 * the popup starts, because InitUI feeds them into the Animators and setAniName. Start runs
 * InitUI, then the startAni coroutine polls Animator state names and normalizedTime to move
 * through the phases, swapping particle objects partway through the result clip. Update re-applies
 * animSpeed every frame, so the skip handlers only raise animSpeed, and after the result clip ends
 * the touch handler switches from skipping to closing.
 */
using System.Collections;
using UnityEngine;

public class TicketProdResultPopup : PopupBase
{
    /// <summary>
    /// Static so callers can set it before the popup is created; it feeds the TicketNum Animator
    /// parameter, and the values 2 to 5 also pick the making clip name.
    /// </summary>
    public static int makingTicketNum;  // 제작 티켓 갯수
    /// <summary>
    /// The values 0, 1 and 2 pick the fail, success and jackpot result clips in setAniName; the
    /// value is also sent as the TicketState Animator parameter.
    /// </summary>
    public static int resultTicketState;    // 결과 티켓 상태
    /// <summary>
    /// Compared with 10000000 in OnResult, setParticle2, endAniObj and SetTweenLabel to pick the To
    /// or Bt result objects, and shown as money on the result slot label.
    /// </summary>
    public static int resultTicketValue;    // 결과 티켓 금액

    GameObject _goIntroTo;
    Animator _aniIntroTo;
    GameObject _goIntroBt;
    Animator _aniIntroBt;
    /// <summary>
    /// Static because the static setParticle1 and setParticle2 toggle these objects; they hold the
    /// objects found by whichever instance last ran InitUI.
    /// </summary>
    public static GameObject _goPsTo1;
    public static GameObject _goPsTo2;
    public static GameObject _goPsBt1;
    public static GameObject _goPsBt2;
    GameObject _goBgEfTo;
    GameObject _goBgEfBt;
    GameObject _goTouchTo;
    GameObject _goTouchBt;
    TweenAlpha _taTouchTo;
    UILabel _lblTouchTo;
    TweenAlpha _taTouchBt;
    UILabel _lblTouchBt;
    Animator _aniEnchantTo1;
    GameObject _goEnchantTo1;
    Animator _aniEnchantTo2;
    GameObject _goEnchantTo2;
    Animator _aniEnchantBt1;
    GameObject _goEnchantBt1;
    Animator _aniEnchantBt2;
    GameObject _goEnchantBt2;
    UILabel _lblType;
    UILabel _lblValue;
    UILabel _lblTicket;
    UIEventListener _evSkip;

    /// <summary>
    /// Update applies this value to the four enchant Animators every frame; InitUI sets it to 1,
    /// and the skip paths raise it to 20.
    /// </summary>
    float animSpeed;    // 애니메이션 속도 상수
    string strMakingAni;    // 제작슬롯 애니메이션 이름
    string strResultAni;    // 제작결과 애니메이션 이름
    /// <summary>
    /// Set when the making phase starts; ClosePopup only closes the popup while this is true.
    /// </summary>
    bool endOpening = false;    // OPENING이 종료되었는가

    /// <summary>
    /// Finds every object by its path under this popup, seeds the Animator parameters, sets the
    /// touch labels to skip text with their fade turned off, and hides every phase object so
    /// startAni can show them one at a time. Must run before startAni, which dereferences all of
    /// these fields.
    /// </summary>
    void InitUI()
    {
        // Paths are relative to this popup's transform, and each result is stored through the ref
        // argument.
        Util.SafeFindGameObject(ref _goIntroTo, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/Ani_TournaEnchant_intro");
        Util.SafeFindComponent(ref _aniIntroTo, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/Ani_TournaEnchant_intro/TicketEnchant_introEffect");
        Util.SafeFindGameObject(ref _goIntroBt, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/Ani_BigTournaEnchant_intro");
        Util.SafeFindComponent(ref _aniIntroBt, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/Ani_BigTournaEnchant_intro/TicketEnchant_introEffect");

        Util.SafeFindGameObject(ref _goPsTo1, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/sprBg/pf_tourna_TicketEnchantSpecial_01");
        Util.SafeFindGameObject(ref _goPsTo2, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/sprBg/pf_tourna_TicketEnchantSpecial");
        Util.SafeFindGameObject(ref _goPsBt1, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/sprBg/pf_Bigtourna_TicketEnchantSpecial_01");
        Util.SafeFindGameObject(ref _goPsBt2, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/sprBg/pf_Bigtourna_TicketEnchantSpecial");
        Util.SafeFindGameObject(ref _goBgEfTo, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/sprBg/bgEffectAnimationTo");
        Util.SafeFindGameObject(ref _goBgEfBt, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/sprBg/bgEffectAnimationBt");
        Util.SafeFindGameObject(ref _goTouchTo, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/lbl_touchscreen_To");
        Util.SafeFindGameObject(ref _goTouchBt, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/lbl_touchscreen_Bt");
        Util.SafeFindComponent(ref _taTouchTo, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/lbl_touchscreen_To");
        Util.SafeFindComponent(ref _lblTouchTo, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/lbl_touchscreen_To");
        Util.SafeFindComponent(ref _taTouchBt, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/lbl_touchscreen_Bt");
        Util.SafeFindComponent(ref _lblTouchBt, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/lbl_touchscreen_Bt");
        Util.SafeFindComponent(ref _aniEnchantTo1, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_To1");
        Util.SafeFindGameObject(ref _goEnchantTo1, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_To1");
        Util.SafeFindComponent(ref _aniEnchantTo2, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_To2");
        Util.SafeFindGameObject(ref _goEnchantTo2, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_To2");
        Util.SafeFindComponent(ref _aniEnchantBt1, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_Bt1");
        Util.SafeFindGameObject(ref _goEnchantBt1, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_Bt1");
        Util.SafeFindComponent(ref _aniEnchantBt2, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_Bt2");
        Util.SafeFindGameObject(ref _goEnchantBt2, transform, "Popup_Container(NonAnchored)/Anchor(Bottom)/itemTicketEnchant_Effect/TicketEnchant_Bt2");
        Util.SafeFindComponent(ref _evSkip, transform, "Popup_Container(NonAnchored)/touchScreen");

        // Animator값 조정
        _aniEnchantTo1.GetComponent<Animator>().SetInteger("TicketNum", makingTicketNum);
        _aniEnchantTo2.GetComponent<Animator>().SetInteger("TicketState", resultTicketState);
        _aniEnchantBt1.GetComponent<Animator>().SetInteger("TicketNum", makingTicketNum);
        _aniEnchantBt2.GetComponent<Animator>().SetInteger("TicketState", resultTicketState);
        // TouchScreen 이름 변경
        _goTouchTo.GetComponent<TweenAlpha>().enabled = false;
        // The touch labels start with skip text; SetTweenLabel later swaps in the tap prompt and
        // starts the fade.
        _goTouchTo.GetComponent<UILabel>().text = StringPack.GetString("STRING_TUTORIAL_BUTTON_SKIP");
        _goTouchBt.GetComponent<TweenAlpha>().enabled = false;
        _goTouchBt.GetComponent<UILabel>().text = StringPack.GetString("STRING_TUTORIAL_BUTTON_SKIP");

        // Normal playback; any later skip raises this value.
        animSpeed = 1.0f;

        // 애니메이션 이름 레벨에 맞도록 변경
        setAniName();

        // 오브젝트 비활성화
        _goIntroTo.SetActive(false);
        _goIntroBt.SetActive(false);
        _goPsTo1.SetActive(false);
        _goPsTo2.SetActive(false);
        _goPsBt1.SetActive(false);
        _goPsBt2.SetActive(false);
        _goBgEfTo.SetActive(false);
        _goBgEfBt.SetActive(false);
        _goEnchantTo1.SetActive(false);
        _goEnchantTo2.SetActive(false);
        _goEnchantBt1.SetActive(false);
        _goEnchantBt2.SetActive(false);
        _goTouchTo.SetActive(false);
        _goTouchBt.SetActive(false);
    }

    void Start()
    {
        InitUI();
        // Started by name, so it can also be stopped by the name "startAni".
        StartCoroutine("startAni");
    }

    /// <summary>
    /// Moves through the phases by polling: each while loop yields one frame until the Animator
    /// leaves the named state or its normalizedTime reaches the threshold. The loop first waits on
    /// "Idle" and then on the named clip, so the Animator can enter the clip before the clip's own
    /// end is tested.
    /// </summary>
    IEnumerator startAni()
    {
        // 대기
        yield return new WaitForSeconds(0.1f);

        // Intro 실행
        Animator tmpAni = OnIntro();
        // The loading overlay is removed only after the intro objects are active.
        PopupManager.Instance.DeleteLoading();

        // Intro 종료 대기
        while (tmpAni.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        // Making 실행
        tmpAni = OnMaking();

        // 대기
        yield return new WaitForSeconds(0.1f);

        // Intro 종료
        OffIntro();

        // The skip handler is attached only here, after the intro is hidden; from this point
        // ClosePopup can also close once the result clip ends.
        _evSkip.onClick = onClickSkip;
        endOpening = true;


        // 애니메이션 대기
        while (tmpAni.GetCurrentAnimatorStateInfo(0).IsName("Idle") && tmpAni.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }
        // Shows the designated-grade particles once the making Animator has left Idle or finished
        // its Idle time.
        setParticle1();

        // Waits until the making clip for the current ticket count finishes or the Animator moves
        // to another state.
        while (tmpAni.GetCurrentAnimatorStateInfo(0).IsName(strMakingAni) && tmpAni.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        // Result 실행
        tmpAni = OnResult();

        // Making 종료
        yield return new WaitForSeconds(0.1f);
        // The making objects are hidden 0.1 s after the result objects appear, so the two briefly
        // overlap.
        OffMaking();

        // 대기
        while (tmpAni.GetCurrentAnimatorStateInfo(0).IsName("Idle") && tmpAni.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        // At a quarter of the result clip, the first particle set is swapped for the second.
        while (tmpAni.GetCurrentAnimatorStateInfo(0).IsName(strResultAni) && tmpAni.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.25f)
        {
            yield return null;
        }

        // Hides the first set before the second is shown, so both sets are never visible at once.
        OffParticle1();
        setParticle2();

        while (tmpAni.GetCurrentAnimatorStateInfo(0).IsName(strResultAni) && tmpAni.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
        {
            yield return null;
        }

        // After the result clip ends, the touch label fades in with the tap prompt and the next
        // touch closes the popup instead of skipping.
        SetTweenLabel();
        _evSkip.onClick = closePopup;
    }

    // 매 프레임 애니메이션 속도 적용
    void Update()
    {
        // Keeps all four enchant Animators at animSpeed, including ones activated after a skip.
        setSpeed(animSpeed);
    }


    // 팝업 닫기
    public override void ClosePopup()
    {
        // 연출 스킵 시도
        if (endAniObj().GetCurrentAnimatorStateInfo(0).IsName(strResultAni) && endAniObj().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
        {
            // When the result clip has finished but endOpening is still false, this does nothing.
            if (endOpening)
            {
                OffIntro();
                OffMaking();
                OffResult();

                OffParticle2();

                base.ClosePopup();
            }
        }
        else
        {
            // 연출 스킵
            animSpeed = 20f;
            // In any other state, a close request speeds the animations up twenty times instead of
            // closing, so the first request acts as a skip.
            setSpeed(animSpeed);
        }
    }

    /// <summary>
    /// Touch handler used once the result clip has ended: plays the button sound, hides every phase
    /// and the second particle set, then asks PopupManager to close this popup.
    /// </summary>
    void closePopup(GameObject obj)
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0);

        OffIntro();
        OffMaking();
        OffResult();

        OffParticle2();

        PopupManager.Instance.ClosePopup(this);
    }

    /// <summary>
    /// Touch handler during the making and result phases; a higher animSpeed makes startAni's
    /// polling reach each threshold sooner, so the sequence still runs in order, only faster.
    /// </summary>
    void onClickSkip(GameObject obj)
    {
        // 연출 스킵
        animSpeed = 20f;
        setSpeed(animSpeed);
    }

#region 팝업 조작
    /// <summary>
    /// Picks the To set when TicketProdPopup.lMatTicketValue is below 10000000 and the Bt set
    /// otherwise. For example, 5000000 shows the To intro and background effect. Returns the
    /// Animator that startAni polls.
    /// </summary>
    Animator OnIntro()
    {
        if(TicketProdPopup.lMatTicketValue < 10000000)
        {
            _goBgEfTo.SetActive(true);
            _goBgEfBt.SetActive(false);
            _goIntroTo.SetActive(true);
            _goIntroBt.SetActive(false);
            return _aniIntroTo;
        }
        else
        {
            _goBgEfTo.SetActive(false);
            _goBgEfBt.SetActive(true);
            _goIntroTo.SetActive(false);
            _goIntroBt.SetActive(true);
            return _aniIntroBt;
        }
    }
    void OffIntro()
    {
        _goIntroTo.SetActive(false);
        _goIntroBt.SetActive(false);
    }

    /// <summary>
    /// Uses the same lMatTicketValue split as OnIntro, re-sends TicketNum and fills the slot labels
    /// before returning the Animator to poll.
    /// </summary>
    Animator OnMaking()
    {
        if(TicketProdPopup.lMatTicketValue < 10000000)
        {
            _goEnchantTo1.SetActive(true);
            _goEnchantBt1.SetActive(false);

            _goTouchTo.SetActive(true);
            _goTouchBt.SetActive(false);

            _aniEnchantTo1.GetComponent<Animator>().SetInteger("TicketNum", makingTicketNum);
            setLabel(_goEnchantTo1);
            return _aniEnchantTo1;
        }
        else
        {
            _goEnchantTo1.SetActive(false);
            _goEnchantBt1.SetActive(true);

            _goTouchTo.SetActive(false);
            _goTouchBt.SetActive(true);

            _aniEnchantBt1.GetComponent<Animator>().SetInteger("TicketNum", makingTicketNum);
            setLabel(_goEnchantBt1);
            return _aniEnchantBt1;
        }
    }
    void OffMaking()
    {
        _goEnchantTo1.SetActive(false);
        _goEnchantBt1.SetActive(false);
    }

    /// <summary>
    /// Splits on resultTicketValue instead of the material value, so the side can change between
    /// phases. For example, material 9000000 with result 12000000 shows the To making set and then
    /// the Bt result set. When _mixType is 2, the first particle set is shown again on the chosen
    /// side.
    /// </summary>
    Animator OnResult()
    {
        if(resultTicketValue < 10000000)
        {
            _goBgEfTo.SetActive(true);
            _goBgEfBt.SetActive(false); 
            _goEnchantTo2.SetActive(true);
            _goEnchantBt2.SetActive(false);

            _goTouchTo.SetActive(true);
            _goTouchBt.SetActive(false);

            if (TicketProdPopup._mixType == 2)  // 지정 티켓 등급 성공이면
            {
                _goPsTo1.SetActive(true);
                _goPsBt1.SetActive(false);
            }

            _aniEnchantTo2.GetComponent<Animator>().SetInteger("TicketState", resultTicketState);
            setLabel(_goEnchantTo2);

            return _aniEnchantTo2;
        }
        else
        {
            _goBgEfTo.SetActive(false);
            _goBgEfBt.SetActive(true);
            _goEnchantTo2.SetActive(false);
            _goEnchantBt2.SetActive(true);

            _goTouchBt.SetActive(true);
            _goTouchTo.SetActive(false);

            if (TicketProdPopup._mixType == 2)  // 지정 티켓 등급 성공이면
            {
                _goPsBt1.SetActive(true);
                _goPsTo1.SetActive(false);
            }

            _aniEnchantBt2.GetComponent<Animator>().SetInteger("TicketState", resultTicketState);
            setLabel(_goEnchantBt2);

            return _aniEnchantBt2;
        }
    }
    void OffResult()
    {
        _goEnchantTo2.SetActive(false);
        _goEnchantBt2.SetActive(false);
    }

    /// <summary>
    /// Static and reads only static fields; when _mixType is 2 it shows the first particle object
    /// on the side chosen by lMatTicketValue, and otherwise it hides both.
    /// </summary>
    public static void setParticle1()   // 지정 티켓 등급 성공이면
    {
        if (TicketProdPopup._mixType == 2)
        {
            if (TicketProdPopup.lMatTicketValue < 10000000)
            {
                _goPsTo1.SetActive(true);
                _goPsBt1.SetActive(false);
            }
            else
            {
                _goPsBt1.SetActive(true);
                _goPsTo1.SetActive(false);
            }
        } else
        {
            _goPsTo1.SetActive(false);
            _goPsBt1.SetActive(false);
        }
    }
    void OffParticle1()
    {
        _goPsTo1.SetActive(false);
        _goPsBt1.SetActive(false);
    }

    /// <summary>
    /// Works like setParticle1 but uses the second particle set and splits on resultTicketValue,
    /// which matches the side OnResult chose.
    /// </summary>
    public static void setParticle2()   // 지정 티켓 등급 성공이면
    {
        if (TicketProdPopup._mixType == 2)
        {
            if (resultTicketValue < 10000000)
            {
                _goPsTo2.SetActive(true);
                _goPsBt2.SetActive(false);
            }
            else
            {
                _goPsBt2.SetActive(true);
                _goPsTo2.SetActive(false);
            }
        } else
        {
            _goPsTo2.SetActive(false);
            _goPsBt2.SetActive(false);
        }
    }
    void OffParticle2()
    {
        _goPsTo2.SetActive(false);
        _goPsBt2.SetActive(false);
    }

    // 라벨 입력
    void setLabel( GameObject Object )
    {
        // 슬롯이미지
        for (int i = 1; i < 6; i++)
        {
            // Builds the child names item_01 to item_05; every slot shows the material ticket
            // value.
            string temp = string.Format("item_0{0}", i);
            Object.transform.Find(string.Format("{0}/grb_ticketType/lbl_tournaType", temp)).gameObject.GetComponent<UILabel>().text = StringPack.GetString("STRING_TOURNAMENT_U");
            Object.transform.Find(string.Format("{0}/grb_ticketType/lbl_value", temp)).gameObject.GetComponent<UILabel>().text = GameManager.Instance.ToStringMoney(TicketProdPopup.lMatTicketValue, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
            Object.transform.Find(string.Format("{0}/grb_ticketType/lbl_ticket", temp)).gameObject.GetComponent<UILabel>().text = StringPack.GetString("STRING_TICKET_U");
        }

        // 결과이미지
        Object.transform.Find("item_Result/grb_item/grb_ticketType/lbl_tournaType").gameObject.GetComponent<UILabel>().text = StringPack.GetString("STRING_TOURNAMENT_U");
        // The result slot shows resultTicketValue, and all three outcome label groups are filled
        // whatever the value of resultTicketState.
        Object.transform.Find("item_Result/grb_item/grb_ticketType/lbl_value").gameObject.GetComponent<UILabel>().text = GameManager.Instance.ToStringMoney(resultTicketValue, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
        Object.transform.Find("item_Result/grb_item/grb_ticketType/lbl_ticket").gameObject.GetComponent<UILabel>().text = StringPack.GetString("STRING_TICKET_U");
        Object.transform.Find("item_Result/grb_result_fail/lbl_enchatcondition").gameObject.GetComponent<UILabel>().text = StringPack.GetString("STRING_MAKING_TICKET_FAIL");
        Object.transform.Find("item_Result/grb_result_seccess/lbl_enchatcondition").gameObject.GetComponent<UILabel>().text = StringPack.GetString("STRING_MAKING_TICKET_SUCCESE1");
        Object.transform.Find("item_Result/grb_result_jackpot/lbl_enchatcondition").gameObject.GetComponent<UILabel>().text = StringPack.GetString("STRING_MAKING_TICKET_SUCCESE2");
    }


    // 애니메이션 스피드 조절기
    void setSpeed(float fSpeed)
    {
        // Only the making and result Animators are changed here; the intro Animators' speed is not
        // set.
        _aniEnchantTo1.speed = fSpeed;
        _aniEnchantTo2.speed = fSpeed;
        _aniEnchantBt1.speed = fSpeed;
        _aniEnchantBt2.speed = fSpeed;
    }

    // Making 종료시 Object 선택
    Animator endAniObj()
    {
        // Uses the same resultTicketValue split as OnResult, so ClosePopup checks the result
        // Animator that was actually shown.
        if(resultTicketValue < 10000000)
        {
            return _aniEnchantTo2;
        }
        else
        {
            return _aniEnchantBt2;
        }
    }

    // 애니메이션 이름 세팅
    void setAniName()
    {
        // Only counts 2 to 5 set a making clip name; any other count leaves strMakingAni
        // unchanged.
        switch (makingTicketNum)
        {
            case 2:
                strMakingAni = "Ani_TicketEncahnt_02th";
                break;
            case 3:
                strMakingAni = "Ani_TicketEncahnt_03th";
                break;
            case 4:
                strMakingAni = "Ani_TicketEncahnt_04th";
                break;
            case 5:
                strMakingAni = "Ani_TicketEncahnt_05th";
                break;
        }
        // Only states 0, 1 and 2 set a result clip name; any other state leaves strResultAni
        // unchanged.
        switch (resultTicketState)
        {
            case 0:
                strResultAni = "Ani_TicketEnchant_Result_fail";
                break;
            case 1:
                strResultAni = "Ani_TicketEnchant_Result_success";
                break;
            case 2:
                strResultAni = "Ani_TicketEnchant_Result_jackpot";
                break;
        }
    }

    // 라벨 전환
    void SetTweenLabel()
    {
        // Uses the result-side split, so the prompt appears on the touch label that OnResult
        // activated.
        if(resultTicketValue < 10000000)
        {
            _goTouchTo.GetComponent<TweenAlpha>().enabled = true;
            _goTouchTo.GetComponent<UILabel>().text = StringPack.GetString("STRING_LEAGUE_TAB_SCREEN");
        }
        else
        {
            _goTouchBt.GetComponent<TweenAlpha>().enabled = true;
            _goTouchBt.GetComponent<UILabel>().text = StringPack.GetString("STRING_LEAGUE_TAB_SCREEN");
        }
    }
#endregion
}
