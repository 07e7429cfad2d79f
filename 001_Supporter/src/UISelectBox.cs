/*
 * A dropdown list that opens and closes with a 0.3 second iTween tween, which drives the list
 * widget's alpha and height together from 0 to 1 or back. The list is only clickable while open:
 * opening turns on the item and list colliders and subscribes CallBack_itemClcik to each item's
 * click delegate, and closing turns them off and unsubscribes again. A click then closes the list,
 * shows the item's name, notifies onChangeInfo and moves the guide sprite to that item's row.
 */
using UnityEngine;

public class UISelectBox : MonoBehaviour {
	public  UIWidget selectList;
	public int selectListHeight;
	public UILabel lblSelectedItemName;
	public UISelectBoxItem[] items;
	[Space(10)]
	public UISprite sprSelectItemGuide;


	public delegate void OnChangeInfo(UISelectBoxItem item);
	public OnChangeInfo onChangeInfo;

	public int itemHeight = 40;
	int itemCount;
	bool isFolding = true;
	void Start () {
		itemCount = items.Length;
	}
	
	void Update () {
	
	}


	public void OnClickDropDown()
	{	
		if( isFolding )
		 	UnFolding ();
		else
			Folding () ;
	}

	public void Close()
	{
		Folding ();
	}


	/// <summary>
	/// With doAction false, the list becomes invisible at once but keeps its full height, unlike
	/// the animated path, which shrinks it to 0.
	/// </summary>
	public void Folding( bool doAction = true)
	{
		isFolding = true ;
		if( doAction )
		{	
			iTween.Stop(selectList.gameObject);
			iTween.ValueTo (selectList.gameObject, iTween.Hash (
					"from", 1f,
					"to", 0f,
					"time", 0.3f,
					"easeType", iTween.EaseType.easeOutSine,
					"onupdate", (System.Action<object>)((newVal) => {
						selectList.color = new Color (1, 1, 1, (float)newVal);
					selectList.height = (int)((float)newVal*selectListHeight);
				})
			)
			);
		}
		else
		{
			selectList.color = new Color (1, 1, 1, 0);
			selectList.height = selectListHeight ;

		}
		for (int i =  0 ; i < items.Length ; ++i )
		{
			items [ i ].GetComponent<BoxCollider> ().enabled = false;
			// Every UnFolding call adds this handler, so removing it here keeps each item from
			// invoking it more than once per click.
			items [i].callback_OnClick -= CallBack_itemClcik ;
		}
		selectList.GetComponent<BoxCollider> ().enabled = false;
	
	}

	void UnFolding(bool doAction = true)
	{
		isFolding = false;
		// Collapsing first makes the tween grow the list from nothing even if a fold tween was cut
		// short midway.
		selectList.alpha = 0 ;
		selectList.height = 0 ;
		if( doAction )
		{
			iTween.Stop(selectList.gameObject);
			iTween.ValueTo (selectList.gameObject, iTween.Hash (
				"from", 0f,
				"to", 1f,
				"time", 0.3f,
				"easeType", iTween.EaseType.easeOutSine,
				"onupdate", (System.Action<object>)((newVal) => {
				selectList.color = new Color (1, 1, 1, (float)newVal) ;
					selectList.height =  (int)((float)newVal*selectListHeight);
				}) 
				)
			);

		}
		else
		{
			selectList.color = new Color (1, 1, 1, 1);
			selectList.height = selectListHeight ;
		}
		for (int i =  0 ; i < items.Length ; ++i )
		{
			items [ i ].GetComponent<BoxCollider> ().enabled = true;
			items [i].callback_OnClick += CallBack_itemClcik ;
		}
		selectList.GetComponent<BoxCollider> ().enabled = true;
	}


	public void SetSelectListPanelHeight(int itemsCount )
	{
		int nOffsetHeight = 14*2 ; 
		// Each row counts as 40 plus 28 of padding, so 3 items give 40*3+28 = 148.
		selectListHeight = (40*itemsCount) + (nOffsetHeight); 
		selectList.SetDimensions (selectList.width , selectListHeight );
		Debug.Log( "selectListHeight : " + selectListHeight + " itemsCount : " + itemsCount);
	}
	public void CallBack_itemClcik(UISelectBoxItem item )
	{
		Folding ();
		lblSelectedItemName.text = item.name;
		if(onChangeInfo !=null)
		{
			onChangeInfo( item);
			// The guide sprite is only moved when a listener is registered.
			SetPositionSelected(item.transform.localPosition);
		}
	}

	public void SetPositionSelected(Vector3 targetPos)
	{
		sprSelectItemGuide.gameObject.SetActive (true);
		sprSelectItemGuide.transform.localPosition = new Vector3 (sprSelectItemGuide.transform.localPosition.x,targetPos.y, sprSelectItemGuide.transform.localPosition.z);
	}
}
