/*
 * Shows the local player's profile panel and animates money changes on it. InitDummyUserInfo has
 * to run first, because it parents and places the panel and caches the SubOffset child that the
 * open and hide calls slide to local y 0 or y 500 with iTween. Each open variant refreshes the
 * avatar, grade sprite and nickname from GlobalData, then either sets the money label at once or
 * starts a coroutine that steps it between two totals. It also shows a floating colored label
 * through DirectionManager. The deduct variant also hides the panel through AssignManager once its
 * count ends.
 */
using UnityEngine;
using System.Collections;

public class DummyUserInfo : MonoBehaviour
{
    private Transform _myTF;
    /// <summary>
    /// Child named SubOffset; it is the part that slides, while this transform keeps the offset set
    /// in InitDummyUserInfo.
    /// </summary>
    private Transform _subTF;

    // Foreground
    [SerializeField]
    private UITexture   _texProfile;
    [SerializeField]
    private UISprite    _sprGrade;
    [SerializeField]
    private UISprite    _sprIconGoods_Up;
    [SerializeField]
    private UILabel     _lblLevel;
    [SerializeField]
    private UILabel     _lblNickName;
    [SerializeField]
    private UILabel     _lblGoodsUp;

    /// <summary>
    /// Formatted amount kept for IEdelayEffect and IEdelayDeductEffect, which read it 0.5 s after
    /// the open call sets it.
    /// </summary>
    private string _StrChip;

    [SerializeField]
    private GameObject _goChip;

    void    OnDestroy()
    {

    }

    public void InitDummyUserInfo(Transform parentTopLeft, Vector3 offSet )
    {
        if( null == _myTF )
        {
            _myTF = transform;
        }

        if( null == _subTF )
        {
            _subTF = _myTF.Find("SubOffset");    
        }

        SetGoodsImage();

        // 기본 offset.
        _myTF.parent = parentTopLeft;
        // Scale is reset to one after reparenting, and the offset is applied in the new parent's
        // local space.
        _myTF.localScale = Vector3.one;
        _myTF.localPosition = offSet;
    }

    // 유저 정보 창 켜기.
    public void OpenDummyUserInfo(double chip)
    {
        UpdateUserInfo();
        // Slides the inner part into view at local y 0; HideDummyUserInfo sends it back to y 500.
        iTween.MoveTo(_subTF.gameObject,
                      iTween.Hash("y", 0, "time", 0.3f,                                                            
                                  "isLocal", true,
                                  "easeType", iTween.EaseType.easeOutExpo));

        // A positive amount shows a white '+' label, and a negative one shows a label in another
        // color whose minus sign comes from the number itself; zero shows no label. The label text
        // uses NGUI color tags.
        if (chip > 0) // 따기.            
        {
            Vector3 worldPos = Vector3.zero;
            string _goodsUp = string.Concat("[-][FFFFFF]+ ", chip);
            GameObject obj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, Define.NO_POSITION, _goodsUp, "", false);

            Vector3 startPos = DirectionManager.Instance.GetCalculatePos(_myTF.gameObject);
            startPos.x += 300f;

            // The endpoints here are Vector3.zero and the point 300 units right of the panel; the
            // loss branch below uses that point and one 300 units below it.
            DirectionManager.Instance.Move(obj, worldPos, startPos, 1.0f, 0.4f, new PassParam(true), null, iTween.EaseType.easeOutSine);
            DirectionManager.Instance.Scale(obj, Vector3.one * 0.6f, Vector3.one * 1.5f, 1f, 0f, null, null, iTween.EaseType.linear);
            DirectionManager.Instance.Alpha(obj, 0.5f, 1.0f, 1.0f, 0f, null, null);

        }
        else if (chip < 0) // 잃은 칩.
        {
            Vector3 startPos = DirectionManager.Instance.GetCalculatePos(_myTF.gameObject);
            startPos.x += 300f;

            string _goodsDown = string.Concat("[-][FF00FF] ", chip);
            GameObject obj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, Define.NO_POSITION, _goodsDown, "", false);

            Vector3 targetPos = startPos;
            targetPos.y += -300f;
            DirectionManager.Instance.Move(obj, startPos, targetPos, 1.0f, 0.3f, new PassParam(true), null, iTween.EaseType.easeOutSine);
            DirectionManager.Instance.Scale(obj, Vector3.zero, Vector3.one, 0.1f, 0.2f, null, null, iTween.EaseType.linear);
            DirectionManager.Instance.Scale(obj, Vector3.one * 1.5f, 1f, 0.3f, null, null, iTween.EaseType.linear);
            DirectionManager.Instance.Alpha(obj, 1.0f, 0.0f, 1.0f, 0.3f, null, null);
        }
    }

    public void OpenDummyUserInfoEffect(string chip)
    {
        UpdateUserInfo_Effect();
        iTween.MoveTo(_subTF.gameObject,
                      iTween.Hash("y", 0, "time", 0.3f,
                                  "isLocal", true,
                                  "easeType", iTween.EaseType.easeOutExpo));

        // IEdelayEffect shows this string as it is, after a '- ' prefix.
        _StrChip = chip;
        StartCoroutine("IEdelayEffect");
    }
    public void OpenDummyUserInfoEffectToString(long chip)
    {
        GameSceneManager mGameSceneManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

        // The count starts from the current total plus chip and steps down by one big blind, while
        // the floating label shows the chip amount formatted for the room type.
        UpdateUserInfo_EffectToString(chip);
        iTween.MoveTo(_subTF.gameObject,
                      iTween.Hash("y", 0, "time", 0.3f,
                                  "isLocal", true,
                                  "easeType", iTween.EaseType.easeOutExpo));

        // Gold rooms format with GoldToStringMoney and other rooms with ToStringMoney; the deduct
        // variant below makes the same choice with different flags.
        if (mGameSceneManager.gameUI.GetCurBaseGame().isGoldRoom)
            _StrChip = GameManager.Instance.GoldToStringMoney(chip, Define.eMoneyType.MONEY_DEFAULT, true, true);
        else
            _StrChip = GameManager.Instance.ToStringMoney(chip, Define.eMoneyType.MONEY_DEFAULT, true, false, true);

        StartCoroutine("IEdelayEffect");
    }
    public void OpenDummyDeductChipEffect(long Account, long PlayMoney, long CapMoney)
    {
        // Counts the money label up from (Account + PlayMoney) - CapMoney to Account + PlayMoney
        // while a '+' label shows CapMoney.
        UpdateDeduct_Effect(Account, PlayMoney, CapMoney);
        iTween.MoveTo(_subTF.gameObject,
                      iTween.Hash("y", 0, "time", 0.3f,
                                  "isLocal", true,
                                  "easeType", iTween.EaseType.easeOutExpo));

        GameSceneManager mGameSceneManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager>();

        if (mGameSceneManager.gameUI.GetCurBaseGame().isGoldRoom)
            _StrChip = GameManager.Instance.GoldToStringMoney(CapMoney, Define.eMoneyType.MONEY_DEFAULT, false, true);
        else
            _StrChip = GameManager.Instance.ToStringMoney(CapMoney, Define.eMoneyType.MONEY_DEFAULT, true, false, true);

        StartCoroutine("IEdelayDeductEffect");
    }

    // 유저 창 닫기.
    public void HideDummyUserInfo()
    {
        // Moves the inner part up to local y 500, faster than the 0.3 s open slide; the outer
        // transform stays where it is.
        iTween.MoveTo(_subTF.gameObject,
                      iTween.Hash("y", 500, "time", 0.2f,
                                  "isLocal", true,
                                  "easeType", iTween.EaseType.easeOutExpo));
    }

    // 유저 데이터... 최신으로 갱신.
    public void UpdateUserInfo()
    {
        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(GlobalData.GetDBLoginInfo().nUserNo, _texProfile, null);
        _sprGrade.spriteName = GameManager.Instance.getUserGradeImgFileName(GlobalData.GetDBLoginInfo().bUserLevel, false);
        // The level label is set to a single space, so it shows nothing.
        _lblLevel.text = " ";
        _lblNickName.text = GlobalData.g_strNickName;
        setGoodsText();
    }

    // 유저 데이터... 최신으로 갱신.
    public void UpdateUserInfo_Effect()
    {
        // The count shows this total first and then steps it down by up to one big blind.
        long tmpMoney = GlobalData.lAccountMoney + GlobalData.lPlayMoney;

        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(GlobalData.GetDBLoginInfo().nUserNo, _texProfile, null);
        _sprGrade.spriteName = GameManager.Instance.getUserGradeImgFileName(GlobalData.GetDBLoginInfo().bUserLevel, false);
        _lblLevel.text = " ";
        _lblNickName.text = GlobalData.g_strNickName;

        StartCoroutine(IEchangeMoney(tmpMoney));
    }

    // 유저 데이터... 최신으로 갱신.
    public void UpdateUserInfo_EffectToString(long chip)
    {
        long tmpMoney = GlobalData.lAccountMoney + GlobalData.lPlayMoney + chip;

        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(GlobalData.GetDBLoginInfo().nUserNo, _texProfile, null);
        _sprGrade.spriteName = GameManager.Instance.getUserGradeImgFileName(GlobalData.GetDBLoginInfo().bUserLevel, false);
        _lblLevel.text = " ";
        _lblNickName.text = GlobalData.g_strNickName;

        StartCoroutine(IEchangeMoney(tmpMoney));
    }

    IEnumerator IEchangeMoney(long tmpMoney)
    {
        setGoodsUpText(tmpMoney);
        yield return new WaitForSeconds(0.5f);
        // Counts down in steps of a tenth of the big blind, about eleven updates. The step is at
        // least 1, so it always ends.
        for (long idx = 0; idx <= Dealer._lBBlind; idx += System.Math.Max(1L, (long)Dealer._lBBlind/10))
        {
            // For example, with a big blind of 1000 the step is 100, so the label goes from
            // tmpMoney down to tmpMoney - 1000.
            setGoodsUpText(tmpMoney - idx);
            // A wait this short resumes on the next frame, so each step takes about one frame.
            yield return new WaitForSeconds(0.001f);
        }
    }

    // 유저 데이터... 최신으로 갱신.
    public void UpdateDeduct_Effect(long Account, long PlayMoney, long CapMoney)
    {
        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(GlobalData.GetDBLoginInfo().nUserNo, _texProfile, null);
        _sprGrade.spriteName = GameManager.Instance.getUserGradeImgFileName(GlobalData.GetDBLoginInfo().bUserLevel, false);
        _lblLevel.text = " ";
        _lblNickName.text = GlobalData.g_strNickName;

        StartCoroutine(IEchangeDeductMoney(Account, PlayMoney, CapMoney));
    }

    IEnumerator IEchangeDeductMoney(long Account, long PlayMoney, long CapMoney)
    {
        setGoodsUpText((Account + PlayMoney) - CapMoney);
        yield return new WaitForSeconds(0.5f);
        // Steps are CapMoney / 30, at least 1: a CapMoney of 3000 gives steps of 100 and 31
        // updates ending at Account + PlayMoney. The last value shown is the largest multiple of
        // the step not above CapMoney, and a negative CapMoney skips the loop.
        for (long idx = 0; idx <= CapMoney; idx += System.Math.Max(1L, (long)CapMoney / 30))
        {
            setGoodsUpText((Account + PlayMoney) - CapMoney + idx);
            yield return new WaitForSeconds(0.001f);
        }

        // After a one-second hold the panel hides itself through AssignManager, unlike the other
        // open paths here.
        yield return new WaitForSeconds(1f);
        AssignManager.Instance.HideDummyUserInfo(false);
    }

    IEnumerator IEdelayEffect()
    {
        // Waits the same 0.5 s as the pause before the money count starts, so the label appears
        // when the numbers begin to move.
        yield return new WaitForSeconds(0.5f);

        Vector3 worldPos = DirectionManager.Instance.GetCalculatePos(_myTF.gameObject);
        // The label sits 400 units right of the panel's computed position and is moved 20 units
        // down while it fades from 1 to 0.
        worldPos.x += 400f;
        string _goodsDown = string.Concat("[-][DF3A01]- ", _StrChip);
        GameObject obj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, Define.NO_POSITION, _goodsDown, "", false);

        Vector3 startPos = worldPos;
        startPos.y += -20f;
        DirectionManager.Instance.Move(obj, worldPos, startPos, 1.0f, 0.3f, new PassParam(true), null, iTween.EaseType.easeOutSine);
        DirectionManager.Instance.Scale(obj, Vector3.one * 1f, Vector3.one * 1f, 1.0f, 0.01f, null, null, iTween.EaseType.linear);
        DirectionManager.Instance.Alpha(obj, 1.0f, 0f, 1.0f, 0.3f, null, null);
    }

    IEnumerator IEdelayDeductEffect()
    {
        yield return new WaitForSeconds(0.5f);

        Vector3 worldPos = DirectionManager.Instance.GetCalculatePos(_myTF.gameObject);
        worldPos.x += 400f;
        string _goodsDown = string.Concat("[-][FFFF00]+ ", _StrChip);
        GameObject obj = DirectionManager.Instance.CreateDirObject(DirectionManager.DIR_OBJECT_TYPE.LABEL, Define.NO_POSITION, _goodsDown, "", false);

        Vector3 startPos = worldPos;
        // Same as IEdelayEffect except for the '+' prefix, a different color tag and a drift of 20
        // units up.
        startPos.y += 20f;
        DirectionManager.Instance.Move(obj, worldPos, startPos, 1.0f, 0.3f, new PassParam(true), null, iTween.EaseType.easeOutSine);
        DirectionManager.Instance.Scale(obj, Vector3.one * 1f, Vector3.one * 1f, 1.0f, 0.01f, null, null, iTween.EaseType.linear);
        DirectionManager.Instance.Alpha(obj, 1.0f, 0f, 1.0f, 0.3f, null, null);
    }

    void SetGoodsImage()
    {
        // The panel always shows the chip icon at 30 by 30, whatever the room type.
        _sprIconGoods_Up.spriteName = "Lobby_icon_chip";
        _sprIconGoods_Up.SetDimensions(30, 30);
    }

    void setGoodsText()
    {
        // Shows the sum of account and play money with no animation.
        _lblGoodsUp.text = GameManager.Instance.ToStringMoney(GlobalData.lAccountMoney + GlobalData.lPlayMoney, Define.eMoneyType.MONEY_DEFAULT, false, false, true);
    }

    void setGoodsUpText(long lMoney)
    {

        _lblGoodsUp.text = GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT, false, false, true);


    }
}
