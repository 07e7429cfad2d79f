/*
 * Plays a two-card reveal that the player drives by dragging. SetCardNum loads the two face
 * textures and turns control on, and OnPlayerAnimation then shows the card objects and starts a
 * 10-second limit. Drag input scrubs a paused animator clip between 0 and 1. Releasing the press,
 * or running out of time, goes through HideScene, which resets the clip, hides the objects a frame
 * later and calls the stored close callback once. The _isController flag gates all of this: only a
 * valid SetCardNum sets it and every hide clears it, so drag and press input is ignored outside an
 * active reveal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardOpenAction : MonoBehaviour
{
    /// <summary>
    /// 카드 이미지 바꿔주기 안하고싶어서 일단 스크 완성
    /// </summary>
    public enum eTableColorBG
    {
        /// <summary>
        /// Background themes. SetTableColor maps Holdem and Omaha of the same tier to one sprite,
        /// and SitAndGo to the tier 01 sprite.
        /// </summary>
        Holdem01 = 0,
        Holdem02,
        Holdem03,

        Omaha01,
        Omaha02,
        Omaha03,

        Tourna,
        TournaFinal,
        RoyalHoldem,
        SitAndGo,
        Gold,
    }


    [SerializeField]
    public GameObject _goBackImg;

    [SerializeField]
    public UISprite _sprBackColor;

    /// <summary>
    /// 카드 애니메이션 클립
    /// </summary>
    [SerializeField]
    public Animator _aniCard;


    /// <summary>
    /// Material A
    /// </summary>
    [SerializeField]
    public Material _matA;

    /// <summary>
    /// Material B
    /// </summary>
    [SerializeField]
    public Material _matB;


    /// <summary>
    /// Material Back
    /// </summary>
    [SerializeField]
    public Material _matBack;


    /// <summary>
    /// Base Mesh
    /// </summary>
    [SerializeField]
    public Mesh _refMesh;

    /// <summary>
    /// Column A
    /// </summary>
    [SerializeField]
    public MeshFilter _meshA;

    /// <summary>
    /// Column B
    /// </summary>
    [SerializeField]
    public MeshFilter _meshB;

    /// <summary>
    /// Card Number
    /// </summary>
    public int _iCardNumA;
    public int _iCardNumB;


    private readonly string CAMERA_ANIM_NAME = "Camera";

    /// <summary>
    /// 컨트롤 가능
    /// </summary>
    private bool _isController = false;

    /// <summary>
    /// Press 중
    /// </summary>
    private bool _isPress = false;

    /// <summary>
    /// Drag 누적
    /// </summary>
    private int _iAccrue = 0;

    /// <summary>
    /// Card face textures indexed by the 0-based card number from SetCardNum, so this array needs
    /// at least 52 entries.
    /// </summary>
    public Texture2D[] textures;
    /// <summary>
    /// Card back textures, indexed 0 to 8 by the name lookup in Start.
    /// </summary>
    public Texture2D[] texCardBack;

    /// <summary>
    /// 끝나고 실행될 델리게이트
    /// </summary>
    private System.Action _cbCloseMethod;



    /// <summary>
    /// 객체들 할당
    /// </summary>
    private void Start()
    {        
        // Speed 0 freezes the clip, so its position changes only through Play with a normalized
        // time from the drag code.
        _aniCard.speed = 0f;

        _meshA.mesh = _refMesh;
        _meshB.mesh = _refMesh;

        // Maps the configured back file name to an index into texCardBack. A name not in the table
        // leaves the index at 0, the first back.
        Dictionary<string, int> dicCardBack = new Dictionary<string, int>();
        dicCardBack.Add("card_back_000", 0);
        dicCardBack.Add("card_back_001", 1);
        dicCardBack.Add("card_back_002", 2);
        dicCardBack.Add("card_back_003", 3);
        dicCardBack.Add("card_back_004", 4);
        dicCardBack.Add("card_back_005", 5);
        dicCardBack.Add("card_back_006", 6);
        dicCardBack.Add("card_back_007", 7);
        dicCardBack.Add("card_back_008", 8);
        int iIndex = 0;

        if(dicCardBack.ContainsKey(GameManager.Instance.strCardBackFileName))
        {
            iIndex = dicCardBack[GameManager.Instance.strCardBackFileName];
        }

        _matBack.mainTexture = texCardBack[iIndex];
    }


    public void SetTableColor(eTableColorBG _eGameKind)
    {
        switch (_eGameKind)
        {
            case eTableColorBG.Holdem01:
            case eTableColorBG.Omaha01:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_001";
                } break;
            case eTableColorBG.Holdem02:
            case eTableColorBG.Omaha02:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_002";
                } break;
            case eTableColorBG.Holdem03:
            case eTableColorBG.Omaha03:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_003";
                } break;
            case eTableColorBG.Tourna:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_004";
                } break;
            case eTableColorBG.TournaFinal:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_005";
                } break;
            case eTableColorBG.RoyalHoldem:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_006";
                } break;
            case eTableColorBG.SitAndGo:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_001";
                } break;
            case eTableColorBG.Gold:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_007";
                } break;
            default:
                {
                    _sprBackColor.spriteName = "Ingame_CardMotion_bg_001";
                } break;
        }
    }


    /// <summary>
    /// Jumps the clip to a normalized position. Mathf.Lerp(0, 1, t) clamps t to 0..1, so 1.3
    /// becomes 1 and -0.2 becomes 0.
    /// </summary>
    public void OnEvent_Ani(float __f)
    {
        if (false == _isController)
        {
            return;
        }

        float fEventNum = Mathf.Lerp(0, 1, __f);

        if (fEventNum >= 1f)
        {
            fEventNum = 1f;
        }

        _aniCard.Play("Ani_IngameCard", -1, fEventNum);
    }


    /// <summary>
    /// Arguments come in B, A order. Numbers are 1-based (1 to 52) and are stored 0-based, so card
    /// 1 uses textures[0] and card 52 uses textures[51]. Any value outside the range turns control
    /// off and keeps the previous textures.
    /// </summary>
    public void SetCardNum(int __iCardNumB, int __iCardNumA)
    {
        Debug.Log("CardOpenAction::SetCardNum _iCardNumA:" + __iCardNumA + " _iCardNumB:" + __iCardNumB);

        if (__iCardNumA < 1 || __iCardNumA > 52 || __iCardNumB < 1 || __iCardNumB > 52)
        {
            _isController = false;
            Debug.LogWarning("CardOpenAction::SetCardNum Error CardNum");
            return;
        }

        _isController = true;

        _iCardNumA = __iCardNumA - 1;
        _iCardNumB = __iCardNumB - 1;

        Texture texPlay = textures[_iCardNumA];
        Texture texPlay02 = textures[_iCardNumB];

        _matA.mainTexture = texPlay;
        _matB.mainTexture = texPlay02;
    }


    /// <summary>
    /// Does nothing unless a valid SetCardNum came first. The limit coroutine is started by name so
    /// that HideScene can stop it by the same name.
    /// </summary>
    public void OnPlayerAnimation(System.Action __cbCloseMethod)
    {
        Debug.Log("CardOpenAction::OnPlayerAnimation");

        if (_isController)
        {
            _cbCloseMethod = __cbCloseMethod;

            _goBackImg.SetActive(true);
            _aniCard.gameObject.SetActive(true);
            StartCoroutine("LimitPlayTime", 10.0f);
        }
    }


    /// <summary>
    /// Stops the time limit first so it cannot hide the scene a second time. Clearing both flags
    /// stops drag and press input at once.
    /// </summary>
    public void HideScene()
    {
        StopCoroutine("LimitPlayTime");
        _isController = false;
        _isPress = false;

        StartCoroutine("IEHideScene");
    }


    IEnumerator IEHideScene()
    {
        _aniCard.Play("Ani_IngameCard", -1, 0f);

        // 지정된 프레임에 action 시 한 프레임이 밀림
        // 지금 코드가 한프레임은 기다려야 하는 상황이다
        yield return null;

        _goBackImg.SetActive(false);
        _aniCard.gameObject.SetActive(false);

        // The callback is cleared after it runs, so a later hide does not call it again.
        if (_cbCloseMethod != null)
        {
            _cbCloseMethod();
            _cbCloseMethod = null;
        }
    }


    public void OnCompleteOpenAction()
    {
        _isController = false;
        HideScene();
    }


    public void OnTextureBlur()
    {
    }


    /// <summary>
    /// After the wait this hides the scene, unless HideScene has already stopped the coroutine.
    /// </summary>
    IEnumerator LimitPlayTime(float __fLimitTime)
    {
        Debug.Log("CardOpenAction::LimitPlayTime" + __fLimitTime);

        yield return YieldCache.WaitForSeconds(__fLimitTime);

        HideScene();
    }

    /// <summary>
    /// 드래그할 경우
    /// </summary>
    /// <param name="delta"></param>
    private void OnDrag(Vector2 delta)
    {
        // Adds both axes, so positive x or y opens the card and negative moves close it. Each axis
        // is cut to an int per event, so a 0.7-pixel move adds nothing. Example: moves totalling
        // 200 give 200 / 400 = 0.5, half-way through the clip, and the fraction is clamped to
        // 0..1.
        if (_isController && _isPress)
        {
            _iAccrue += (int)delta.x + (int)delta.y;

            float fEventNum = (float)_iAccrue / (float)400;

            if (fEventNum > 1f)
            {
                fEventNum = 1f;
            }

            if (fEventNum < 0f)
            {
                fEventNum = 0f;
            }            

            OnEvent_Ani(fEventNum);
        }
    }

    void OnPress(bool isDown)
    {
        if (_isController)
        {
            _isPress = isDown;

            // A new press restarts the count from 0. Releasing ends the reveal through
            // OnCompleteOpenAction and HideScene.
            if (isDown)
            {
                _iAccrue = 0;
            }
            else
            {
                OnCompleteOpenAction();
            }
        }
    }
}
