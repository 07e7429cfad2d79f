/*
 * Fills one row of the Royal Holdem ranking list: name, points, prize, a medal or rank number,
 * background and the player's avatar. SetData applies the row data, picks the medal look for ranks
 * 1 to 3 and the plain look otherwise, then cancels any avatar download still running for a
 * previous row and starts a new one. The download coroutine fetches the avatar key as JSON, then
 * reads the image from the local texture cache or downloads and caches it, and keeps it through
 * KeepDownloadedTexture.
 */
using System.Collections;
using UnityEngine;

public class RoyalHoldem_RankingUI_ScrItem : ADUI_Wrapper_ScrollItem<APINewGameRankingListRes.APIRankingList>
{
#pragma warning disable 0414
    [SerializeField]
    GameObject[] _goRankSprite;
    [SerializeField]
    GameObject _goRankLabel;
    [SerializeField]
    GameObject _goName;
    [SerializeField]
    GameObject _goWPS;
    [SerializeField]
    GameObject _goPrize;

    [SerializeField]
    GameObject _goBg;

    [SerializeField]
    GameObject _goTexProfile;

    /// <summary>
    /// _isMedalist is set by SetData and read by InitUniqueUI; _isTextureLoaded records that an
    /// avatar has been applied.
    /// </summary>
    bool _isMedalist = false;
    bool _isUniqueItem = false;
    bool _isTextureLoaded = false;
    Texture2D _texDownloaded = null;

    public override void SetData( APINewGameRankingListRes.APIRankingList __data, int __iIndex, bool __isUniqueIndex)
    {
        _isUniqueItem = __isUniqueIndex;
        InitUniqueUI(__isUniqueIndex);

        _goName.GetComponent<UILabel>().text = __data.ScreenName;
        // Negative values mark the placeholder row added for a player outside the list, so points
        // and prize show a dash.
        _goWPS.GetComponent<UILabel>().text = StringPack.GetStringFormat("STRING_ROYALHOLDEM_PTS", 
            (__data.WinPoint < 0) ? "-" : __data.WinPoint.ToString("###,##0")
            );

        UILabel tUILabel_Prize = _goPrize.GetComponent<UILabel>();
        tUILabel_Prize.text = (__data.PrizeChips < 0) ? "-" : 
            string.Format(
                "{0} Chips", GameManager.Instance.ToStringMoney(__data.PrizeChips, Define.eMoneyType.MONEY_DEFAULT, true, false)
                ) ;

        if (__data.RankNum > 0 && __data.RankNum <= 3)
        {
            _isMedalist = true;
            tUILabel_Prize.color = Supporter.CalculateSupporter.GetColorFromHex("3DFDFF");

            for (int iLOOP = 0; iLOOP < _goRankSprite.Length; iLOOP++)
            {
                // Ranks 1 to 3 turn on the sprite at index rank - 1 and turn off the rest,
                // including the last sprite used for plain rows: rank 2 shows sprite 1 only.
                if (iLOOP + 1 == __data.RankNum)
                {
                    _goRankSprite[iLOOP].SetActive(true);
                }
                else
                {
                    _goRankSprite[iLOOP].SetActive(false);
                }
            }

            switch (__data.RankNum)
            {
                case 1:
                    _goBg.GetComponent<UISprite>().spriteName = "Royalholdem_bgRanking_00";
                    break;
                case 2:
                    _goBg.GetComponent<UISprite>().spriteName = "Royalholdem_bgRanking_01";
                    break;
                case 3:
                    _goBg.GetComponent<UISprite>().spriteName = "Royalholdem_bgRanking_02";  
                    break;
                default:
                    Debug.LogError("__data.nRankingNo is wrong. => " + __data.RankNum);
                    break;
            }
            _goRankLabel.SetActive(false);
        }
        else
        {
            _isMedalist = false;
            tUILabel_Prize.color = Color.white;

            // Plain rows hide every medal sprite but the last, which backs the rank label; a -1
            // rank shows a dash.
            for (int iLOOP = 0; iLOOP < _goRankSprite.Length - 1; iLOOP++)
            {
                _goRankSprite[iLOOP].SetActive(false);
            }

            UISprite tUI_Sprite = _goBg.GetComponent<UISprite>();
            tUI_Sprite.spriteName = "Royalholdem_bgRanking_03";
            tUI_Sprite.color = Color.white;

            _goRankSprite[_goRankSprite.Length - 1].SetActive(true);
            _goRankLabel.SetActive(true);
            _goRankLabel.GetComponent<UILabel>().text = (__data.RankNum < 0) ? "-" : __data.RankNum.ToString();
        }

        // Rows are reused, so the previous row's download is stopped and its texture cleared and
        // freed before this row's avatar is requested; stopping by name matches the coroutine
        // started by name in SetAvatar.
        StopCoroutine(nameof(IEEventImgWebDownload));
        _goTexProfile.GetComponent<UITexture>().mainTexture = null;
        KeepDownloadedTexture(null);
        SetAvatar(__data.USN);
    }

    /// <summary>
    /// Keeps the texture this row made (from the cache or a download), destroying the one it
    /// replaces; null just frees the old one.
    /// </summary>
    void KeepDownloadedTexture(Texture2D __tex)
    {
        if (_texDownloaded != null && _texDownloaded != __tex)
            Destroy(_texDownloaded);
        _texDownloaded = __tex;
    }

  void OnEnable()
    {
        // Unity stops coroutines when an object is disabled, so the player's own row restarts its
        // avatar download on re-enable if none has finished.
        if (_isUniqueItem && !_isTextureLoaded)
            SetAvatar(GlobalData.g_iMyUserNo);
    }

    public void SetAvatar(int __iUsn)
    {
        StartCoroutine("IEEventImgWebDownload", __iUsn);
    }

    IEnumerator IEEventImgWebDownload(int __iUsn)
    {
        //Avatar url 가져오기
        string strURL = Singleton<AvatarManager>.Instance.GetAvatarURL(__iUsn);

        UITexture target_Texture = _goTexProfile.GetComponent<UITexture>();

        string sAvatarKey = "";

        using (WWW www = new WWW(strURL))
        {
            yield return www;

            // The first response is JSON whose AVATAR field, at the root or in the first element,
            // gives the image key; a parse failure ends the coroutine, and any other exception is
            // logged with the key left unset.
            try
            {
                SimpleJSON.JSONNode N = null;
                N = SimpleJSON.JSONNode.Parse(www.text);

                if (N == null)
                {
                    Debug.Log("AvatarManager::IEDownLoadAvatar Parse Fail");
                    yield break;
                }

                sAvatarKey = N["AVATAR"];


                if (string.IsNullOrEmpty(sAvatarKey))
                {
                    sAvatarKey = N[0]["AVATAR"];
                }
            }
            catch (System.Exception e)
            {
                Debug.Log("Avatar exception" + e.ToString());
            }
        }

        bool bChk = false;

        // A cache hit with its check flag set is used directly, with no download.
        Texture2D texture = Singleton<LocalCacheTexture>.Instance.Read(sAvatarKey, out bChk);
        // 로컬에있음
        if (texture != null && bChk)
        {
            target_Texture.mainTexture = texture;
            KeepDownloadedTexture(texture);
            _isTextureLoaded = true;
            yield break;
        }

        // The avatar key itself is used as the image URL.
        using (WWW www = new WWW(sAvatarKey))
        {
            yield return www;

            if (www.error != null && www.error.Length > 0)
            {
                Debug.LogError("Error Item_Event::IEEventImgWebDownload Msg:" + www.error + " url:" + strURL);
            }
            else // STEP4 : 다운로드 완료된 이미지를 저장
            {
                bool bException = false;
                Texture2D tDownloaded = null;

                try
                {
                    tDownloaded = www.texture;
                    target_Texture.mainTexture = tDownloaded;
                    KeepDownloadedTexture(tDownloaded);
                }
                catch (System.Exception e)
                {
                    Debug.Log("Item_Event::IEEventImgWebDownload Error :" + e.ToString());
                    bException = true;
                }
                finally
                {
                    // Only a download that raised no exception is written to the cache under the
                    // key and marks the avatar loaded.
                    if (!bException)
                    {
                        //로컬 캐시에 저장
                        Singleton<LocalCacheTexture>.Instance.Write(sAvatarKey, tDownloaded);
                        _isTextureLoaded = true;
                    }
                }
            }
        }
    }

    public override void InitUniqueUI(bool __isUniqueItem)
    {
        // Only the non-medal background is changed here, based on _isMedalist as it stands when
        // called.
        if (!_isMedalist)
        {
            _goBg.GetComponent<UISprite>().spriteName = "Royalholdem_bgRanking_04";
        }
    }
}
