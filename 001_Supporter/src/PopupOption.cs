using UnityEngine;
/// <summary>
/// Popup action type 
/// _actionType 기본 외의 타입을 적용시킨다면 인터페이스를 추가해서 구현해주세요.
/// </summary>
public interface IPopupOption_NotScalePopup
{
}

/// <summary>
/// Marker interface with no members; popups opt in just by implementing it.
/// </summary>
public interface IPopupOption_NotScalePopupGuide
{
}

/// <summary>
/// Popup curtain option
/// 커튼이 무조건 있어야 하는 상황에서 Alpha 값 조정, 작동 조정을 해주고 싶을 때
/// Script - IPopupOption 을 적용 받은 팝업에서만 조정 가능
/// </summary>
public interface IPopupOption_CurtainAlphaClear_OnInGame
{
}
//무조건 커튼 조정
public interface IPopupOption_CurtainAlphaClear_OnAlways
{
}

/// <summary>
/// 커튼을 생성하지 않는 옵션을 가진 팝업
/// </summary>
public interface IPopupOption_NonCurtain
{
}
