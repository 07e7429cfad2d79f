using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolls the background pieces left and moves the one that leaves the screen to the right of the
/// others.
/// </summary>
public class MiniGame_BgController : MonoBehaviour 
{
	[SerializeField]
	/********* & Const & *********/
	private bool _isRun														= false											;
	[SerializeField]
		// 배경 오브젝트 목록 필드
	public List<GameObject> _lst_BG						= new List<GameObject>()					;
	
	// 위젯으로 띄운 유령팝업이 꽉찬채로 나오는 것이 아니라서 코드로 체크함.
	private float m_WidgetWidth														= 0f											;
	// 배경 좌우 간격, 원본 이미지 크기에 의존함.
	private float m_BGWidth															= 0f											;
	[SerializeField]
		// 배경 이동 속도
	private float _vlr_SpeedMove												= 30f												;
	
	/********* & Start & *********/
	private void Start() 
	{ 
		// 가로 전체 사이즈
		m_WidgetWidth = PopupManager.Instance.widgetPopupRoot.width;
		// 삼등분한 배경 근본 가로 사이즈(견본 :_lst_BG[0] 이미지)
		m_BGWidth = _lst_BG[0].GetComponent<UITexture>().width;
	}
	/********* & Update & *********/
	private void Update() { Move_BG(); }
	/********* & Func & *********/
	// 배경 이미지에 이동효과주기
	private void Move_BG() 
	{
		if (!_isRun) { return; }
		
		// 배경이 왼쪽으로 흘러가도록 하는 임시 변수
		float _accMove = Time.deltaTime * _vlr_SpeedMove * -1;
		
		// 이미지 이동 연산을 해줄 플래그
		bool _checkMove = false;
		
		for (int i = 0; i < _lst_BG.Count; i++)
		{
			Move_BG_Entity (_lst_BG[i], _accMove);
			
			if (Check_MovingLimit (_lst_BG[i])) { _checkMove = true; }
		}
		
		if (_checkMove) { RePos_BG(); }
	}
	
	private void Move_BG_Entity(GameObject __obj, float __accMove)
	{
		Vector3 _POS = __obj.transform.localPosition;
		_POS.x += __accMove;
		__obj.transform.localPosition = _POS;
	}
	// 이동 한계 체크
	private bool Check_MovingLimit(GameObject __bg)
	{ if (__bg.transform.localPosition.x <= ((m_WidgetWidth * -0.5f) - (m_BGWidth * 0.5f)) - 100) { return true; }	return false;	}
	// 왼쪽 이동 한계점 넘어가면 재설정.
	private void RePos_BG()
	{
		// 가장 왼쪽으로 갔을 때,
		Vector3 _POS = _lst_BG[0].transform.localPosition;	_POS.x = (_lst_BG[_lst_BG.Count - 1].transform.localPosition.x + m_BGWidth);
		_lst_BG[0].transform.localPosition = _POS;
		
		// 목록 정렬
		_lst_BG.Sort((GameObject lhs, GameObject rhs) =>
		                        {
			return lhs.transform.localPosition.x.CompareTo(rhs.transform.localPosition.x);
		});	
	}
	// 동작 여부
	public void Run(bool __isRun) { _isRun = __isRun; }
	// 배경 이동 속도 수치 변경
	public void Change_Speed(UILabel __label) { _vlr_SpeedMove = System.Convert.ToSingle(__label.text); }
}
