using UnityEngine;

/// <summary>
/// An arena table row of the event list: the table's info and its mode (normal or fast).
/// </summary>
public class Item_Chanel_Arena : MonoBehaviour
{
	public GameObject _goNormal;
	public GameObject _goFast;

	private MonthlyArena.Data.TableInfo _info;
	private bool _isNormal;

	public MonthlyArena.Data.TableInfo Info
	{
		get { return _info; }
	}

	public void Set_ArenaInfo(MonthlyArena.Data.TableInfo __info, bool __isNormal)
	{
		_info = __info;
		_isNormal = __isNormal;
		if (_goNormal != null)
		{
			_goNormal.SetActive(_isNormal);
		}
		if (_goFast != null)
		{
			_goFast.SetActive(_isNormal == false);
		}
	}
}
