/*
 * Keeps exactly one child GameObject from a serialized array active, chosen by
 * iActivatedObjectIndex, and manages action emoticon items placed under the active object's
 * UIGrid. Awake activates the chosen object and sizes the scroll view and grid caches to the
 * array, and the Get methods fill those caches lazily from the active object's children.
 * SetTextActionEmoticon must run first: it attaches an Item_ActionEmoticon to each grid child once
 * and labels each with its chip value. After that, SetEnableActionEmoticon enables the items the
 * player can afford and SetSortActionEmoticon places them in two rows.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Radio 버튼을 위한 클래스입니다.
/// 이 컴포넌트를 가진 GameObject에 자식으로 360도 방송, 도움말, 액션이모티, 연속베팅, 레이즈 GameObject가 들어야 합니다.
/// </summary>
public class UIRadioObject : MonoBehaviour
{
	private void Awake_ActionEmoticon()
	{
		// Allocating here replaces any arrays assigned in the Inspector, so each slot starts null
		// and is filled on first use.
		_ArrayScrollView = new UIScrollView[_arrGoRadioObject.Length];
		_ArrayUIGrid = new UIGrid[_arrGoRadioObject.Length];

	}



	private void OnDestroy_ActionEmoticon() {
		if(_ArrayScrollView != null) {
			_ArrayScrollView.Initialize();
			_ArrayScrollView = null;
		}
		if(_ArrayUIGrid != null) {
			_ArrayUIGrid.Initialize();
			_ArrayUIGrid = null;
		}
		if (_listItemActionEmoticon != null) {
			_listItemActionEmoticon.Clear ();
			_listItemActionEmoticon = null;
		}
	}
	

	[SerializeField]
	private UIScrollView[] _ArrayScrollView;
	[SerializeField]
	private UIGrid[] _ArrayUIGrid;

	/// <summary>
	/// 현재 활성화 되어있는 GO를 반환합니다.
	/// </summary>
	/// <returns>The current button.</returns>
	public GameObject GetCurrentRadioObject() {
		// A negative index means nothing is selected and yields null.
		if(0 > iActivatedObjectIndex) return null;
		return _arrGoRadioObject[iActivatedObjectIndex];
	}


	/// <summary>
	/// 현재 선택된 UIScrollView을 반환합니다.
	/// </summary>
	/// <returns>The index of the current open action emoticon.</returns>
	public UIScrollView GetCurrentScrollView() {
		// Looks up the UIScrollView under the active object once per index and reuses it
		// afterwards.
		_ArrayScrollView[iActivatedObjectIndex] = _ArrayScrollView[iActivatedObjectIndex] == null ? _arrGoRadioObject[iActivatedObjectIndex].GetComponentInChildren<UIScrollView>() : _ArrayScrollView[iActivatedObjectIndex];
		return _ArrayScrollView[iActivatedObjectIndex];
	}

	public int GetCurrentItemCount() {
		// The count is the number of direct children of the grid's transform, inactive ones
		// included, or 0 when the active object has no grid.
		_ArrayUIGrid[iActivatedObjectIndex] = _ArrayUIGrid[iActivatedObjectIndex] == null ? _arrGoRadioObject[iActivatedObjectIndex].GetComponentInChildren<UIGrid>() : _ArrayUIGrid[iActivatedObjectIndex];
		if(null != _ArrayUIGrid[iActivatedObjectIndex]) {
			return _ArrayUIGrid[iActivatedObjectIndex].transform.childCount;
		} else {
			return 0;
		}
	}


	public float GetCurrentGridPositionX() {
		_ArrayUIGrid[iActivatedObjectIndex] = _ArrayUIGrid[iActivatedObjectIndex] == null ? _arrGoRadioObject[iActivatedObjectIndex].GetComponentInChildren<UIGrid>() : _ArrayUIGrid[iActivatedObjectIndex];
		if(null != _ArrayUIGrid[iActivatedObjectIndex]) {

			return _ArrayUIGrid[iActivatedObjectIndex].transform.localPosition.x;
		} else {
			return 0f;
		}
	}


	/// <summary>
	/// 현재 선택된 action emoticon Radio Button 인덱스을 반환합니다.
	/// </summary>
	/// <returns>The index of the current open action emoticon.</returns>
	public int GetCurrentRadioIndex() {
		if(0 > iActivatedObjectIndex) return -1;
		return iActivatedObjectIndex;
	}



	[SerializeField]
	public 	int		iActivatedObjectIndex	 = 0;
	// 인스펙터로 보여지게하여 초기 activeData 에 대한 Dropdown 요소로 색인하여 보여지게하기 위해 public에 SerializeField 배열로 표시
	[ SerializeField ]
	private GameObject[] _arrGoRadioObject;

	[SerializeField]
	private List<Item_ActionEmoticon> _listItemActionEmoticon;





	public void SetTextActionEmoticon() {
		// Does nothing unless the open scene carries a GameSceneManager.
		var gameSceneManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager> ();
		
		if (null == gameSceneManager) return;

		// Items are built only once, from whichever object is active at the first call; later
		// calls only relabel the existing items.
		if (_listItemActionEmoticon == null || _listItemActionEmoticon.Count <= 0)
		{
			_listItemActionEmoticon = new List<Item_ActionEmoticon>();

			int cnt = GetCurrentItemCount ();
			if (cnt > 0 && null != _ArrayUIGrid[iActivatedObjectIndex]) {
				for(int i=0;i<cnt;i++) {
					
					// Adds a new component to each grid child, so list order follows the grid's
					// child order.
					var _item_ActionEmoticon = _ArrayUIGrid[iActivatedObjectIndex].GetChild(i).gameObject.AddComponent<Item_ActionEmoticon>();
					_item_ActionEmoticon.InitItemActionEmoticon();

					_listItemActionEmoticon.Add(_item_ActionEmoticon);
				}
			}
		}
		
		if ( _listItemActionEmoticon != null ) 
		{
			for ( int i = 0; i < _listItemActionEmoticon.Count; i++) 
			{
				var tf = _listItemActionEmoticon [i].GetTF();

				var bettingVal = AssignManager.Instance.GetGameChip( _listItemActionEmoticon [i].GetIndex() );

				// A negative chip value hides the item; otherwise the label shows the amount,
				// formatted as the gold currency in gold rooms and as ordinary money elsewhere.
				if (bettingVal >= 0) {
					if(gameSceneManager.gameUI.GetCurBaseGame().isGoldRoom)
					{
						tf.GetComponentInChildren<UILabel> ().text = string.Format(StringPack.GetString("STRING_SECOND_CURRENCY_INGAME_STR21"), GameManager.Instance.GoldToStringMoney(bettingVal, Define.eMoneyType.MONEY_DEFAULT, true, true));
					}
					else {
						tf.GetComponentInChildren<UILabel> ().text = GameManager.Instance.ToStringMoney (bettingVal, Define.eMoneyType.MONEY_DEFAULT, true, false, true);
					}

				} else {
					tf.gameObject.SetActive(false);
				}

			}
		}

	}

	public 		void	SetEnableActionEmoticon()
	{
		var gameSceneManager = SceneManager.Instance.getOpenScene.GetComponent<GameSceneManager> ();
		
		if (null == gameSceneManager) return;

		GlobalData.GetDBLoginInfo();

		if ( _listItemActionEmoticon != null ) 
		{
			long _mySeedMoney = 0;
			// The balance compared with chip values is gold in gold rooms and the total account
			// otherwise.
			if(gameSceneManager.gameUI.GetCurBaseGame().isGoldRoom)
			{
				_mySeedMoney = GlobalData.GetDBLoginInfo().n64Gold;
			}
			else
			{
				_mySeedMoney = GlobalData.GetDBLoginInfo().n64TotalAccount;
			}

			for ( int i = 0; i < _listItemActionEmoticon.Count; i++) 
			{
				var tf = _listItemActionEmoticon [i].GetTF();
				var index = _listItemActionEmoticon [i].GetIndex();

				int bettingVal = AssignManager.Instance.GetGameChip( index );
				// With a balance of 1000, a 1000 chip is enabled and a 1001 chip is disabled; a
				// negative chip value or balance leaves the item unchanged.
				if ( bettingVal >= 0 && _mySeedMoney >= 0 ) {

					_listItemActionEmoticon [i].SetEnable( _mySeedMoney >= bettingVal );

				} 
			}
		}
	}
	
	public 		void	SetSortActionEmoticon()
	{
		// Columns are 655/5 = 131 units apart, and the rows sit half of that, 65.5, above and
		// below the center.
		float xOffset	=   (655f / 5);
		float yOffset	= 	(xOffset / 2);

		if ( _listItemActionEmoticon != null ) 
		{
			for ( int i = 0; i < _listItemActionEmoticon.Count; i++) 
			{
				var tf = _listItemActionEmoticon [i].GetTF();
				var index = _listItemActionEmoticon [i].GetIndex();
			
				int sortNum = AssignManager.Instance.GetSortNum( index );
				if ( sortNum >= 0 ) 
				{
					float xPos = 0f;
					float yPos = 0f;

					// Integer division puts each odd sort number and the even number after it in
					// one column: 1 goes to (0, 65.5), 2 to (0, -65.5), 3 to (131, 65.5) and 0 to
					// (-131, -65.5).
					if ( sortNum % 2 == 0 )
					{
						xPos = ((sortNum / 2) - 1) * xOffset;
						yPos = -yOffset;
					}
					else
					{
						xPos = (sortNum / 2) * xOffset;
						yPos = yOffset;
					}

					tf.localPosition = new Vector3( xPos, yPos, 0 );
					tf.gameObject.SetActive(true);

				} else {
					// Negative sort numbers hide the item.
					tf.gameObject.SetActive(false);
				}
			}
		}
	}







    // 초기화
    public void OnDestroy()
    {
        if ( _arrGoRadioObject != null )
        {
            _arrGoRadioObject.Initialize();
            _arrGoRadioObject = null;
        }

		this.OnDestroy_ActionEmoticon ();
    }

    // 초기화
    private void Awake ( )
    {
        // With no array assigned, this returns before the caches are allocated.
        if ( _arrGoRadioObject == null ) {
            Debug.LogError( "_arrGoRadioObject is null. gameObjectName: " + gameObject.name );
            return;
        }

        RefreshActiveState();

		this.Awake_ActionEmoticon ();
    }
    
    /// <summary>
    /// 선택한 radio 버튼에 맞게 RadioObject을 활성화합니다.
    /// </summary>
    public void RefreshActiveState ()
    {
        for ( int iCount = 0; iCount < _arrGoRadioObject.Length; ++iCount )
        {
            // An index outside the array leaves every object inactive.
            _arrGoRadioObject[ iCount ].SetActive( iCount == iActivatedObjectIndex );
        }
    }

    /// <summary>
    /// 선택한 radio 버튼에 맞게 RadioObject을 활성화합니다.
    /// </summary>
    public void ActiveNextObject ()
    {
        // Wraps to 0 after the last object; with three objects, index 2 becomes 0.
        iActivatedObjectIndex = ( iActivatedObjectIndex + 1 < _arrGoRadioObject.Length ) ? ++iActivatedObjectIndex : 0;
        RefreshActiveState();
    }

    public void Set ( int __iActiveIndex, bool isRefreshActiveState = true )
    {
        // The index is not range-checked, and passing false delays the visible change until
        // RefreshActiveState runs.
        iActivatedObjectIndex	= __iActiveIndex;

        if (isRefreshActiveState)RefreshActiveState();
    }

	
    public void SetWithDummyUserInfo ( int __iActiveIndex, bool isRefreshActiveState = true )
    {
        Set( __iActiveIndex, isRefreshActiveState );

        // dummy user info
        if ( __iActiveIndex == (int)Define._eBOAD_INFO_TYPE.USER_INFO_GAME )
        {
            // Choosing the USER_INFO_GAME index opens the dummy user info; any other index hides
            // it.
            AssignManager.Instance.OpenDummyUserInfo(0d);
        }
        else
        {
            AssignManager.Instance.HideDummyUserInfo(false);
        }
    }
}
