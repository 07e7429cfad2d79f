/*
 * Builds and refreshes a scrolling grid of twelve ticket-production entries, and drives a
 * three-lamp indicator of the scroll position. SetScrollList copies the owned ticket counts from a
 * server response, rebuilds the grid from the _refItem template and fills one shared
 * TicketProdInfo through classifyItem. That object's three parallel lists gain one entry per grid
 * item. reScrollList later updates only the counts in place through reClassifyItem, so
 * SetScrollList must have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class TicketProdArea : TicketListAreaBase {
	/// <summary>
	/// Template whose GameObject is cloned once per grid entry in SetScrollList.
	/// </summary>
	public itemTicketProdArea _refItem;

	private  List<dataTicketList> _listData;
	private List<long> TicketProdInfoList = new List<long>();
	private List<itemTicketProdArea> _listItem = new  List<itemTicketProdArea>();
	/// <summary>
	/// One instance is handed to every grid item. Once SetScrollList has filled it, each of its
	/// lists is indexed by item position 0 to 11.
	/// </summary>
	private TicketProdInfo		_ticketProdInfo = new TicketProdInfo();

	private GameObject _goScrollCircle;
	private UISprite _sprLampL;
	private UISprite _sprLampM;
	private UISprite _sprLampR;

	/// <summary>
	/// Owned ticket counts per tier, copied from the latest server response and read by both
	/// classify methods.
	/// </summary>
	int nT30C;
	int nT50C;
	int nT100C;
	int nT500C;
	int nT1000C;
	int nT3000C;
	int nT5000C;
	int nT10000C;
	int nT15000C;
	public static bool onUpdateTicketProdList;

	/// <summary>
	/// Appends one entry to each list for position i and returns the same shared object. The list
	/// index equals i only because SetScrollList clears the lists first and calls this with 0 to 11
	/// in order. Each count is the one whose tier matches the material value. For example, case 3
	/// adds product value 1000*1000 = 1,000,000, material value 500*1000 = 500,000 and nT500C.
	/// </summary>
	TicketProdInfo		classifyItem(int i){
		long unit = 1000;
		switch(i){
		case 0:
			_ticketProdInfo.comTicketValue.Add (50 * unit);
			_ticketProdInfo.matTicketValue.Add (30 * unit);
			_ticketProdInfo.myTicketCount.Add (nT30C);
			return _ticketProdInfo;
		case 1:
			_ticketProdInfo.comTicketValue.Add (100 * unit);
			_ticketProdInfo.matTicketValue.Add (50 * unit);
			_ticketProdInfo.myTicketCount.Add (nT50C);
			return _ticketProdInfo;
		case 2:
			_ticketProdInfo.comTicketValue.Add (500 * unit);
			_ticketProdInfo.matTicketValue.Add (100 * unit);
			_ticketProdInfo.myTicketCount.Add (nT100C);
			return _ticketProdInfo;
		case 3:
			_ticketProdInfo.comTicketValue.Add (1000 * unit);
			_ticketProdInfo.matTicketValue.Add (500 * unit);
			_ticketProdInfo.myTicketCount.Add (nT500C);
			return _ticketProdInfo;
		case 4:
			_ticketProdInfo.comTicketValue.Add (2000 * unit);
			_ticketProdInfo.matTicketValue.Add (1000 * unit);
			_ticketProdInfo.myTicketCount.Add (nT1000C);
			return _ticketProdInfo;
		case 5:
			_ticketProdInfo.comTicketValue.Add (2500 * unit);
			// Cases 5, 6 and 7 reuse the counts of cases 3 and 4 because they share those material
			// values.
			_ticketProdInfo.matTicketValue.Add (500 * unit);
			_ticketProdInfo.myTicketCount.Add (nT500C);
			return _ticketProdInfo;
		case 6:
			_ticketProdInfo.comTicketValue.Add (3000 * unit);
			_ticketProdInfo.matTicketValue.Add (1000 * unit);
			_ticketProdInfo.myTicketCount.Add (nT1000C);
			return _ticketProdInfo;
		case 7:
			_ticketProdInfo.comTicketValue.Add (5000 * unit);
			_ticketProdInfo.matTicketValue.Add (1000 * unit);
			_ticketProdInfo.myTicketCount.Add (nT1000C);
			return _ticketProdInfo;
		case 8:
			_ticketProdInfo.comTicketValue.Add (10000 * unit);
			_ticketProdInfo.matTicketValue.Add (5000 * unit);
			_ticketProdInfo.myTicketCount.Add (nT5000C);
			return _ticketProdInfo;
		case 9:
			_ticketProdInfo.comTicketValue.Add (15000 * unit);
			_ticketProdInfo.matTicketValue.Add (3000 * unit);
			_ticketProdInfo.myTicketCount.Add (nT3000C);
			return _ticketProdInfo;
		case 10:
			_ticketProdInfo.comTicketValue.Add (20000 * unit);
			_ticketProdInfo.matTicketValue.Add (10000 * unit);
			_ticketProdInfo.myTicketCount.Add (nT10000C);
			return _ticketProdInfo;
		case 11:
			_ticketProdInfo.comTicketValue.Add (30000 * unit);
			_ticketProdInfo.matTicketValue.Add (15000 * unit);
			_ticketProdInfo.myTicketCount.Add (nT15000C);
			return _ticketProdInfo;			
		default:
			// An index outside 0 to 11 sets the shared field itself to null and returns null; the
			// loops in this class pass only 0 to 11.
			_ticketProdInfo = null;
			return _ticketProdInfo;
		}
	}

	/// <summary>
	/// Overwrites only the count at position i and keeps the values classifyItem stored, using the
	/// same index-to-count mapping. myTicketCount must already hold at least i+1 entries, or the
	/// indexer throws.
	/// </summary>
	TicketProdInfo		reClassifyItem(int i){
		switch(i){
		case 0:
			_ticketProdInfo.myTicketCount [i] = nT30C;
			return _ticketProdInfo;	
		case 1:
			_ticketProdInfo.myTicketCount [i] = nT50C;
			return _ticketProdInfo;	
		case 2:
			_ticketProdInfo.myTicketCount [i] = nT100C;
			return _ticketProdInfo;	
		case 3:
			_ticketProdInfo.myTicketCount [i] = nT500C;
			return _ticketProdInfo;	
		case 4:
			_ticketProdInfo.myTicketCount [i] = nT1000C;
			return _ticketProdInfo;	
		case 5:
			_ticketProdInfo.myTicketCount [i] = nT500C;
			return _ticketProdInfo;	
		case 6:
			_ticketProdInfo.myTicketCount [i] = nT1000C;
			return _ticketProdInfo;	
		case 7:
			_ticketProdInfo.myTicketCount [i] = nT1000C;
			return _ticketProdInfo;	
		case 8:
			_ticketProdInfo.myTicketCount [i] = nT5000C;
			return _ticketProdInfo;	
		case 9:
			_ticketProdInfo.myTicketCount [i] = nT3000C;
			return _ticketProdInfo;	
		case 10:
			_ticketProdInfo.myTicketCount [i] = nT10000C;
			return _ticketProdInfo;	
		case 11:
			_ticketProdInfo.myTicketCount [i] = nT15000C;
			return _ticketProdInfo;				
		default:
			_ticketProdInfo = null;
			return _ticketProdInfo;
		}
	}

	void InitUI()
	{
		Util.SafeFindComponent<UIScrollView>(ref _scroll, transform, "Scroll");
		Util.SafeFindComponent<UIGrid>(ref _grid, transform, "Scroll/grid");

		Util.SafeFindGameObject(ref _goScrollCircle, transform, "scrollCircle");
		Util.SafeFindComponent<UISprite>(ref _sprLampL, transform, "scrollCircle/sprLampL");
		Util.SafeFindComponent<UISprite>(ref _sprLampM, transform, "scrollCircle/sprLampM");
		Util.SafeFindComponent<UISprite>(ref _sprLampR, transform, "scrollCircle/sprLampR");

		_ticketProdInfo.Init ();
	}


	// Use this for initialization
	void Start () {
		InitUI ();
		// Hidden right after the lookups, so the references are cached before the area is first
		// shown.
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// At or right of x = -560 the left lamp lights, at or left of -2124 the right one, and
		// anything between, such as -1000, the middle one. The sprite names are reassigned every
		// frame even when unchanged.
		if (_scroll.transform.localPosition.x >= -560) {
			OnLeftLamp ();
		}
		else if (_scroll.transform.localPosition.x <= -2124) {
			OnRightLamp ();
		} else {
			OnMidLamp ();
		}
	}

	public void enableLamp(bool onLamp){
		if (onLamp) {
			_goScrollCircle.SetActive (true);
		} else {
			_goScrollCircle.SetActive (false);
		}
	}

	public void OnLeftLamp(){
		_sprLampL.spriteName = "ticketRe_icon_light_on";
		_sprLampM.spriteName = "ticketRe_icon_light_off";
		_sprLampR.spriteName = "ticketRe_icon_light_off";
	}

	public void OnMidLamp(){
		_sprLampL.spriteName = "ticketRe_icon_light_off";
		_sprLampM.spriteName = "ticketRe_icon_light_on";
		_sprLampR.spriteName = "ticketRe_icon_light_off";
	}

	public void OnRightLamp(){
		_sprLampL.spriteName = "ticketRe_icon_light_off";
		_sprLampM.spriteName = "ticketRe_icon_light_off";
		_sprLampR.spriteName = "ticketRe_icon_light_on";
	}

	public void SetScrollList(LMSC_TicketMakingListRes2 __ticketProdInfo){
		nT50C = __ticketProdInfo.nT50Count;
		nT100C = __ticketProdInfo.nT100Count;
		nT500C = __ticketProdInfo.nT500Count;
		nT1000C = __ticketProdInfo.nT1000Count;
		nT3000C = __ticketProdInfo.nT3000Count;
		nT5000C = __ticketProdInfo.nT5000Count;
		nT3000C = __ticketProdInfo.nT3000Count;
		nT10000C = __ticketProdInfo.nT10000Count;
		nT15000C = __ticketProdInfo.nT15000Count;
		nT30C = __ticketProdInfo.nT30Count;
		// Clearing the item list and the three shared lists first keeps each list index aligned
		// with the loop index i below.
		_listItem.Clear();
		
		_ticketProdInfo.comTicketValue.Clear ();
		_ticketProdInfo.matTicketValue.Clear ();
		_ticketProdInfo.myTicketCount.Clear ();

		// Old entries are destroyed so the grid holds only this call's twelve items.
		if (_grid.transform.childCount > 0) {
			NGUITools.DestroyChildren(_grid.transform);
		}
		for (int i = 0; i < 12; i++) {
			GameObject goInstance = (GameObject)GameObject.Instantiate (_refItem.gameObject);
			goInstance.transform.SetParent(_grid.transform);
			goInstance.transform.localScale = Vector3.one * 0.95f;
			goInstance.transform.position = Vector3.zero;
			// subInfo is the same shared object for every item; item i also receives its index.
			TicketProdInfo subInfo = classifyItem (i);
			
			_listItem.Add(goInstance.GetComponent<itemTicketProdArea>());
			goInstance.GetComponent<itemTicketProdArea>().SetItemInfo(subInfo, _cbTicketListEvent, i);
		}
		// Reposition lays out the new children, and ResetPosition returns the scroll view to its
		// start after the content changed.
		_grid.Reposition();
		_scroll.ResetPosition();
	}

	/// <summary>
	/// Refreshes counts without rebuilding. GetChild(i) and myTicketCount[i] are indexed directly,
	/// so the twelve children and filled lists from an earlier SetScrollList are required.
	/// </summary>
	public void reScrollList(LMSC_TicketMakingListRes2 __ticketProdInfo){
		nT50C = __ticketProdInfo.nT50Count;
		nT100C = __ticketProdInfo.nT100Count;
		nT500C = __ticketProdInfo.nT500Count;
		nT1000C = __ticketProdInfo.nT1000Count;
		nT3000C = __ticketProdInfo.nT3000Count;
		nT5000C = __ticketProdInfo.nT5000Count;
		nT10000C = __ticketProdInfo.nT10000Count;
		nT15000C = __ticketProdInfo.nT15000Count;
		nT30C = __ticketProdInfo.nT30Count;
		for (int i = 0; i < 12; i++) {
			_grid.transform.GetChild (i).GetComponent<itemTicketProdArea>().reFreshItemInfo(reClassifyItem(i), i);
		}
	}
}
