/*
 * Shows an event-game ranking reward: the section for the matching game type, the season text,
 * and, after a one-second delay, a rolling rank and chip count. The roll is followed by a slow
 * fade-in of the collect button. Start plays the win sound and makes the button sprite fully
 * transparent. SetData schedules the delayed roll, which then starts the fade coroutine, and
 * OnClick_Collect closes the popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class RewardPopup_EventGame : PopupBase, IPopupOption_CloseOnCurtainClick
{
    [SerializeField]
    RollingNumber_UILabel _lblChips;
    [SerializeField]
    RollingNumber_UILabel _lblRank;
    [SerializeField]
    UILabel _lblSeason;

    [SerializeField]
    GameTypeUI[] _arrGameTypeUI;

    [SerializeField]
    private UISprite _sprClearColorOnStart = null;

    /// <summary>
    /// Inspector-set pairing of a game-type byte with the root object to show for that type.
    /// </summary>
    [Serializable]
    private class GameTypeUI
    {
        public byte bGameType;
        public GameObject goRootTransform = null;
    }

    protected override void Start()
    {
        base.Start();

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.BONUSSPIN_WIN1);

        Color colorTemp = Color.white;
        colorTemp.a = 0;
        _sprClearColorOnStart.color = colorTemp;
    }

    public void SetData(byte __bRankingType, int __nRankingNo, long __n64PrizeChips, string strSeasonNo= null)
    {
        Debug.Log(string.Format("bRankingType:{0}, n64PrizeChips:{1}, nRankingNo:{2}", __bRankingType, __n64PrizeChips, __nRankingNo));

        // Every entry whose bGameType matches is enabled. Non-matching entries are not touched, so
        // they keep whatever active state the prefab gives them.
        for (int i = 0; i < _arrGameTypeUI.Length; i++)
        {
            if (__bRankingType == _arrGameTypeUI[i].bGameType)
            {
                if (_arrGameTypeUI[i].goRootTransform != null)
                    _arrGameTypeUI[i].goRootTransform.SetActive(true);
            }
        }

        // The rank label is set to 100 and hidden, and it reappears only when the delayed roll
        // begins.
        _lblRank.SetValue(100);
        _lblRank.gameObject.SetActive(false);

        _lblSeason.text = strSeasonNo;

        UnityThread.WaitActionMono(this, 1f, () =>
        {
            _lblRank.gameObject.SetActive(true);
            _lblRank.SetValueRolling(__nRankingNo, 0.8f);
            // The prize goes through GetGameMoney before rolling, so the label shows the converted
            // amount, not the raw value.
            _lblChips.SetValueRolling(GameManager.Instance.GetGameMoney(__n64PrizeChips), 1f);

            // The coroutine is started by its name as a string, so renaming IEAddBtnAlpha means
            // changing this string as well.
            StartCoroutine("IEAddBtnAlpha");
        });

    }

    IEnumerator IEAddBtnAlpha()
    {
        Color colorTemp;

        // Each pass waits 0.2 s and then adds only a single frame's deltaTime to alpha. At 60 fps
        // that is about 0.017 per pass, so reaching 1 takes about 60 passes, roughly 12 seconds,
        // and only then is the button's default color set to white.
        do
        {
            yield return new WaitForSeconds(0.2f);

            colorTemp = _sprClearColorOnStart.color;
            colorTemp.a += Time.deltaTime;
            _sprClearColorOnStart.color = colorTemp;
        }
        while (colorTemp.a < 1);

        _sprClearColorOnStart.GetComponent<UIButton>().defaultColor = Color.white;
    }

    public void OnClick_Collect()
    {
        Debug.Log("RewardPopup_EventGame::OnClick_Collect ");
        ClosePopup();

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BONUS_COLLECT);
    }
}
