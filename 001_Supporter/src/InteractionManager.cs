using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 버튼 이벤트 처리하는 매니저 UIButton 상호작용 위해 필요
/// </summary>
public class InteractionManager : Singleton<InteractionManager> {
	
	public List<EventManager> listManager = new List<EventManager>();

	// 게임오브젝트로부터 버튼 호출. 정작 필요한 부분은 UIButton, 용이성을 위해 gameObject 입력.
	public void GetButton(GameObject objButton)
	{
		UIButton btn = objButton.GetComponent<UIButton> ();
	}


	/// <summary>
	/// 버튼 이벤트 등록. target : 실행할 스크립트, btn : UIButton,
	/// method : 호출 할 함수, value : 파라미터로 전달할 값, type : 파라미터 타입
	/// </summary>
	public void AddOnClickEvent(MonoBehaviour target, UIButton btn, string method, object value = null, Type type = null)
	{
		EventDelegate delg = new EventDelegate(target, method);

		EventDelegate.Parameter param = new EventDelegate.Parameter();
		param.value = value;
		param.expectedType = type;

		if (delg.parameters != null && delg.parameters.Length > 0)
			delg.parameters[0] = param;

		EventDelegate.Add(btn.onClick, delg);
	}
}
