/*
 * Runs a star-rating popup that steps through an opening page, three question pages and a closing
 * page, with _roPageUI showing the page by its enum integer. The opening page starts at 5 stars.
 * Each question page starts at 0 stars with the bottom button disabled until a star is picked.
 * OnClick_BottomButton moves the pages forward and stores each question's rating. After the third
 * question it sends the three ratings with the user number as a web request. Return code 0 moves
 * to the closing page, other codes show messages, and a failed request offers a retry.
 */
using UnityEngine;

public class EvaluationPopup : PopupBase
{
    /// <summary>
    /// Values are passed to _roPageUI.Set as integers, so NONE is -1 and the pages are 0 to 4 in
    /// this order.
    /// </summary>
    public enum E_Page{
         NONE=-1
        ,_0_OPENING
        ,_1_QUESTION
        ,_2_QUESTION
        ,_3_QUESTION
        ,_4_CLOSING
    };

    /// <summary>
    /// Wraps the star row; its activated object count is the rating the popup reads.
    /// </summary>
    [System.Serializable]
    public class StarRateController{
        public UISerializeObject    soSelectedStar;
    };

    [SerializeField]
    E_Page                          _ePageCurrent;
    [SerializeField]
    UIRadioObject                   _roPageUI;
    [SerializeField]
    UILabel                         _lblQuestion;
    [SerializeField]
    UILabel                         _lblButtonMsg;
    [SerializeField]
    UIButton                        _btnCloseButton;
    [SerializeField]
    StarRateController              _starRateController;

    /// <summary>
    /// Star counts for questions 1 to 3 at indices 0 to 2. The opening page's rating is not stored.
    /// </summary>
    int[]                           _arrBSelectedStarCount  =new int[3];

    protected override void OnEnable()
    {
        base.OnEnable();
        // The popup restarts at the opening page each time it is enabled. Earlier answers stay in
        // the array until the question pages overwrite them.
        SetPage( E_Page._0_OPENING );
    }

    void SetPage(E_Page __ePageNum)
    {
        _ePageCurrent   =__ePageNum;
        _roPageUI.Set((int)_ePageCurrent , true);

        switch(_ePageCurrent)
        {
        case E_Page.NONE: break;
        case E_Page._0_OPENING:
            {
                _starRateController.soSelectedStar.gameObject.SetActive(true);
                // The opening page starts at 5 stars with the button enabled, so the first press
                // always passes the zero-star check.
                _starRateController.soSelectedStar.Set( 5 );

                _btnCloseButton.gameObject.SetActive( true );
                _btnCloseButton.isEnabled   =true;

                _lblQuestion.text   =StringPack.GetString("STRING_POPUP_RATE_US0");
                _lblButtonMsg.text  =StringPack.GetString("STRING_POPUP_RATE_RATEIT");
            }
            break;
        case E_Page._1_QUESTION:
            {
                _starRateController.soSelectedStar.gameObject.SetActive(true);
                // Question pages start at 0 stars with the button disabled until OnClick_Star
                // picks a rating.
                _starRateController.soSelectedStar.Set( 0 );

                _btnCloseButton.gameObject.SetActive( true );
                _btnCloseButton.isEnabled   =false;

                _lblQuestion.text   =StringPack.GetString("STRING_POPUP_RATE_US1");
                _lblButtonMsg.text  =StringPack.GetString("STRING_POPUP_RATE_NEXT");
            }
            break;
        case E_Page._2_QUESTION:
            {
                _starRateController.soSelectedStar.gameObject.SetActive(true);
                _starRateController.soSelectedStar.Set( 0 );

                _btnCloseButton.gameObject.SetActive( true );
                _btnCloseButton.isEnabled   =false;

                _lblQuestion.text   =StringPack.GetString("STRING_POPUP_RATE_US2");
                _lblButtonMsg.text  =StringPack.GetString("STRING_POPUP_RATE_NEXT");
            }
            break;
        case E_Page._3_QUESTION:
            {
                _starRateController.soSelectedStar.gameObject.SetActive(true);
                _starRateController.soSelectedStar.Set( 0 );

                _btnCloseButton.gameObject.SetActive( true );
                _btnCloseButton.isEnabled   =false;

                _lblQuestion.text   =StringPack.GetString("STRING_POPUP_RATE_US3");
                _lblButtonMsg.text  =StringPack.GetString("STRING_POPUP_RATE_NEXT");
            }
            break;
        case E_Page._4_CLOSING:
            {
                _lblQuestion.text   ="";
                _starRateController.soSelectedStar.gameObject.SetActive(false);

                _btnCloseButton.gameObject.SetActive( true );
                _btnCloseButton.isEnabled   =true;

                _lblButtonMsg.text  =StringPack.GetString("STRING_OK_U");

                Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_IN_THE_MONEY);
            }
            break;
        default: 
            // Reached only for values outside the declared members, such as an out-of-range
            // integer cast.
            Debug.LogError("__ePageNum is wrong:"+_ePageCurrent);
            _starRateController.soSelectedStar.gameObject.SetActive(false);
            break;
        }

    }
        
    public void OnClick_Star(GameObject __go)
    {
        // Stars cannot change on the opening or closing page, or before any page is set.
        if( _ePageCurrent==E_Page.NONE
       ||   _ePageCurrent==E_Page._0_OPENING
       ||   _ePageCurrent==E_Page._4_CLOSING)
        {
            Debug.LogWarning("star click locked.");
            return;
        }

        // Each star object is named by its count, so a star named "3" sets three stars. A
        // non-numeric name throws a FormatException.
        int __iNum  =int.Parse(__go.name);

        // Clicking the count that is already selected does nothing, not even the sound.
        if( _starRateController.soSelectedStar.iActivatedObjectCount==__iNum)
            return;
        
        // The first pick on a question page enables the button that SetPage disabled.
        if( _btnCloseButton.isEnabled==false )
            _btnCloseButton.isEnabled   =true;

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BETGUAGE);
            
        _starRateController.soSelectedStar.Set( __iNum);
    }

    public void OnClick_BottomButton()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
        
        switch(_ePageCurrent)
        {
        case E_Page.NONE: break;
        case E_Page._0_OPENING:
        case E_Page._1_QUESTION:
        case E_Page._2_QUESTION:
        case E_Page._3_QUESTION:
            // On a question page, zero stars blocks moving on and shows a toast. The opening page
            // can never be at zero because it starts at 5.
            if( _starRateController.soSelectedStar.iActivatedObjectCount==0)
            {
                Singleton<ToastPopup>.Instance.toastMessage( StringPack.GetString("STRING_POPUP_RATE_NEED_STARRATE"), ToastPopup.ePos.ePos_Center , false);
                return;
            }

            switch(_ePageCurrent)
            {
            case E_Page._0_OPENING: 
                SetPage(E_Page._1_QUESTION);
                break;
            case E_Page._1_QUESTION: 
                // The rating is saved before SetPage resets the stars to 0 for the next question.
                _arrBSelectedStarCount[0]   =_starRateController.soSelectedStar.iActivatedObjectCount;
                SetPage(E_Page._2_QUESTION);
                break;
            case E_Page._2_QUESTION: 
                _arrBSelectedStarCount[1]   =_starRateController.soSelectedStar.iActivatedObjectCount;
                SetPage(E_Page._3_QUESTION);
                break;
            case E_Page._3_QUESTION:
                _arrBSelectedStarCount[2]   =_starRateController.soSelectedStar.iActivatedObjectCount;
                // The last question stays on screen until the server replies, and only return code
                // 0 moves to the closing page.
                SendAPI_GameEvaluation_Set();
                break;
            }
            break;
        case E_Page._4_CLOSING:   ClosePopup();   break;
        default:    Debug.LogError("__ePageNum is wrong:"+_ePageCurrent);   break;
        }

    }

    void SendAPI_GameEvaluation_Set()
    {
        // The loading indicator added here is removed in both the success handler and the failure
        // handler.
        PopupManager.Instance.AddLoading();

        // For example, user 1001 with ratings 4, 5 and 3 gives
        // "USN=1001&Answer1=4&Answer2=5&Answer3=3".
        string __strReqContent  =string.Format(
                              "USN={0}"
                            + "&Answer1={1}"
                            + "&Answer2={2}"
                            + "&Answer3={3}"
                            , GlobalData.g_iMyUserNo
                            , _arrBSelectedStarCount[0]
                            , _arrBSelectedStarCount[1]
                            , _arrBSelectedStarCount[2]
                            );
        string __strURL =GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_GameEvaluation_Set, __strReqContent);
        
        // The result handlers are passed by name, so renaming those methods means changing these
        // strings with them.
        DownManager.Add(EDownManagerType.API, __strURL, false, this.gameObject, "OnSuccessCBApi_GameEvaluation_Set" , "OnFailedCBApi_GameEvaluation_Set");
    }
    void OnSuccessCBApi_GameEvaluation_Set(CDownManagerItem __json)
    {
        PopupManager.Instance.DeleteLoading();
        
        string strDown  = __json.objDownloaded as string;
        Debug.Log("CBApi_GameEvaluationCheck => " +  strDown); 
        SimpleJSON.JSONNode N   =SimpleJSON.JSONNode.Parse(strDown);
        // Text that cannot be parsed ends here with no message; the loading indicator has already
        // been removed.
        if(N==null) return;

        int __iReturnCode   =N["ReturnCode"].AsInt;
        Debug.Log("EvaluationCheck.ReturnCode:"+__iReturnCode);
        // 0 moves to the closing page, while 11, 12 and 99 each show their own message. Any other
        // code is formatted into the common error string.
        switch(__iReturnCode)
        {    
        case 0:
            SetPage(E_Page._4_CLOSING);
            break;
        case 11:
            PopupManager.Instance.CreatePopup_Ok( StringPack.GetString("STRING_POPUP_RATE_RETURNCODE_11") );
            break;
        case 12:
            PopupManager.Instance.CreatePopup_Ok( StringPack.GetString("STRING_POPUP_RATE_RETURNCODE_12") );
            break;
        case 99: PopupManager.Instance.CreatePopup_Ok( StringPack.GetString("STRING_SIGNIN_ERROR_99") );break;
        default: PopupManager.Instance.CreatePopup_Ok( string.Format(StringPack.GetString("STRING_COMMON_ERRORCODE"), __iReturnCode) ); break;
        }

    }

    void OnFailedCBApi_GameEvaluation_Set(CDownManagerItem __json)
    {
        PopupManager.Instance.DeleteLoading();
        Debug.LogError("OnFailedCBApi_GameEvaluation_Set:"+__json.objDownloaded);

        // OK calls SendAPI_GameEvaluation_Set again with the same stored ratings. Cancel passes
        // null and leaves the popup on the last question.
        PopupManager.Instance.CreatePopup_OkCancel(
            StringPack.GetString("STRING_POPUP_RATE_API_FAILED")
            , new OnCBEvent(this.SendAPI_GameEvaluation_Set)
            , null);
    }
}
