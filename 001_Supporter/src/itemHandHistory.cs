/*
 * Draws one player's row on a hand-history page: name, hand rank text, pot result, no-look all-in
 * mark, hole cards, board cards and profile image. DrawField reads the result, collected chips and
 * best-hand positions for the first run, or for the second run when __isRIT_Line2 is true. It then
 * brightens the cards that made the hand and leaves the rest dimmed.
 */
using UnityEngine;

public class itemHandHistory : MonoBehaviour {
	[Header("Label UI")]
	[SerializeField]
	private UILabel _lblUserName;
	[SerializeField]
	private UILabel _lblJokbo;
	[SerializeField]
	private UILabel _lblPot;
	[SerializeField]
	private UILabel _lblNolookAllin;
	[SerializeField]
	private UISprite[] _arrSprPCard = new UISprite[4];
	[SerializeField]
	private UISprite[] _arrSprBCard = new UISprite[5];
	[Header("Card UI")]
	[SerializeField]
	private bool _is4ColorDeck;
	[Header("UserProfile UI")]
	[SerializeField]
	private UITexture _uiTexUserProfileImage;

	public void DrawField(int __iPageIndex, HandHistoryUserInfo __info, byte __bSINo, Define.eMoneyType __eMoneyType, bool __is4ColorDeck, bool __isRIT_Line2 = false) {
		int iMyUserNo = GlobalData.g_iMyUserNo;
		bool isMe = (__info.usn == iMyUserNo);

		HandHistoryUserInfo.E_Result result = __info.Get_Result(__isRIT_Line2);

		long llCollectChip = __info.Get_CollectChip(__isRIT_Line2);
		byte[] arrHand = __info.Get_ArrHand(__isRIT_Line2);

		string strName = __info.strName;
		_lblUserName.text = strName;
		if (isMe) {
			_lblUserName.color = Color.cyan;
		}
		string strJokbo = GameManager.Instance.GetStringJokbo(__info.Get_Hand(__isRIT_Line2), __bSINo);
		_lblJokbo.text = strJokbo;
		// 포트 표시
		string strPotText = string.Empty;
		// For a result other than WIN, LOSE or FOLD, the color stays clear and the text stays
		// empty, so the pot label shows nothing.
		Color colorLblPot = Color.clear;
		switch (result) {
		case HandHistoryUserInfo.E_Result.WIN:
				strPotText = GameManager.Instance.ToStringMoney(llCollectChip, __eMoneyType, true, false, true);
				colorLblPot = Color.yellow;
			break;
		case HandHistoryUserInfo.E_Result.LOSE:
				strPotText = StringPack.GetString("STRING_POPUP_HANDHISTORY_LOSE");
				colorLblPot = Color.red;
			break;
		case HandHistoryUserInfo.E_Result.FOLD:
				strPotText = StringPack.GetString("STRING_POPUP_HANDHISTORY_FOLD");
				colorLblPot = Color.gray;
			break;
		default:
			Debug.LogError("__info.eResult:" + result + " is wrong.");
			break;
		}
		_lblPot.text = strPotText;
		_lblPot.color = colorLblPot;
		_lblNolookAllin.gameObject.SetActive(__info.isNolookAllin);
		// 개인카드 표시
		int iPCardLength = FPDefine.IS_GAMEKIND_OMAHA(HandHistoryData.GetFixedHandHIstoryData(__iPageIndex).bSINo) == true ? 4 : 2;
		for (int i = 0; i < 4; ++i) {
			if (i >= iPCardLength) {
				_arrSprPCard[i].gameObject.SetActive(false);
				continue;
			}

			// Each card starts at 30 percent gray and turns white only when arrHand marks it as
			// part of the hand.
			Color colorPCard = new Color(0.3f, 0.3f,0.3f, 1);
			switch (result) {
			case HandHistoryUserInfo.E_Result.WIN:
			case HandHistoryUserInfo.E_Result.LOSE:
				_arrSprPCard[i].gameObject.SetActive(true);
				string strPCardName = GameManager.Instance.GetCardFileName(__info.bArrPCard[i], __is4ColorDeck);
				_arrSprPCard[i].spriteName = strPCardName;

				// For two-card games, arrHand holds positions in hole-then-board order: 0-1 are
				// hole cards and 2-6 are the board. For example, {0,3,4,5,6} brightens hole card 0
				// and board cards 1 to 4.
				if (iPCardLength == 2) {
					for (int j = 0; j < arrHand.Length; ++j) {
						if (arrHand[j] == i) {
							colorPCard = Color.white;
							break;
						}
					}
				}
				else if (iPCardLength == 4) {
					// For Omaha, the first two arrHand entries are hole-card positions 0-3 and the
					// rest are board positions 0-4. For example, {1,3,0,2,4} brightens hole cards
					// 1 and 3 and board cards 0, 2 and 4.
					for (int j = 0; j < 2; ++j) {
						if (arrHand[j] == i) {
							colorPCard = Color.white;
							break;
						}
					}
				}
				else {
					Debug.LogError(string.Format("iPCardLength value[{0}] is wrong. ", iPCardLength));
				}
				break;
			case HandHistoryUserInfo.E_Result.FOLD:
				// On a fold, the local player's cards get the same highlighting. Other players'
				// folded cards are shown but stay dimmed.
				if (isMe) {
					_arrSprPCard[i].gameObject.SetActive(true);
					string strPCardName1 = GameManager.Instance.GetCardFileName(__info.bArrPCard[i], __is4ColorDeck);
					_arrSprPCard[i].spriteName = strPCardName1;

					if (iPCardLength == 2) {
						for (int j = 0; j < arrHand.Length; ++j) {
							if (arrHand[j] == i) {
								colorPCard = Color.white;
								break;
							}
						}
					}
					else if (iPCardLength == 4) {
						for (int j = 0; j < 2; ++j) {
							if (arrHand[j] == i) {
								colorPCard = Color.white;
								break;
							}
						}
					}
					else {
						Debug.LogError(string.Format("iPCardLength value[{0}] is wrong. ", iPCardLength));
					}
				}
				else {
					_arrSprPCard[i].gameObject.SetActive(true);
					string strPCardName2 = GameManager.Instance.GetCardFileName(__info.bArrPCard[i], __is4ColorDeck);
					_arrSprPCard[i].spriteName = strPCardName2;
				}
				break;
			default:
				_arrSprPCard[i].gameObject.SetActive(false);
				Debug.LogError("Result를 설정해주거나. 리스트아이템 생성 자체를 막아야함.");
				break;
			}
			_arrSprPCard[i].color = colorPCard;
		}
		// 보드카드 표시
		byte[] bArrBCard = HandHistoryData.GetFixedHandHIstoryData(__iPageIndex).Get_BCard(__isRIT_Line2);
		int iBCardLength = bArrBCard.Length;
		// Up to five board slots are filled from the selected run's board, and slots past its
		// length are hidden.
		for (int i = 0; i < 5; ++i) {
			if (i >= iBCardLength) {
				_arrSprBCard[i].gameObject.SetActive(false);
				continue;
			}

			Color colorBCard = new Color(0.3f, 0.3f, 0.3f, 1);
			switch (result) {
			case HandHistoryUserInfo.E_Result.WIN:
			case HandHistoryUserInfo.E_Result.LOSE:
				_arrSprBCard[i].gameObject.SetActive(true);
				string strBCardName = GameManager.Instance.GetCardFileName(bArrBCard[i], __is4ColorDeck);
				_arrSprBCard[i].spriteName = strBCardName;

				if (iPCardLength == 2) {
					for (int j = 0; j < arrHand.Length; ++j) {
						// In two-card games, board card i is matched at position i + 2, after the
						// two hole cards.
						if (arrHand[j] == i + iPCardLength) {
							colorBCard = Color.white;
							break;
						}
					}
				}
				else if (iPCardLength == 4) {
					for (int j = 2; j < arrHand.Length; ++j) {
						if (arrHand[j] == i) {
							colorBCard = Color.white;
							break;
						}
					}
				}
				else {
					Debug.LogError(string.Format("iPCardLength value[{0}] is wrong. ", iPCardLength));
				}
				break;
			case HandHistoryUserInfo.E_Result.FOLD:
				// On a fold, every shown board card stays dimmed.
				_arrSprBCard[i].gameObject.SetActive(true);
				string strBCardName1 = GameManager.Instance.GetCardFileName(bArrBCard[i], __is4ColorDeck);
				_arrSprBCard[i].spriteName = strBCardName1;
				break;
			default:
				_arrSprBCard[i].gameObject.SetActive(false);
				Debug.LogError("Result를 설정해주거나. 리스트아이템 생성 자체를 막아야함.");
				break;
			}
			_arrSprBCard[i].color = colorBCard;
		}


		// The profile image is queued with AvatarManager by user number and loads into
		// _uiTexUserProfileImage.
		Singleton<AvatarManager>.Instance.EnqueueReadyAvata(
			__info.usn,
			_uiTexUserProfileImage
		);
	}

}
