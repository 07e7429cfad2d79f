using UnityEngine;

/// <summary>
/// 카드 애니메이션 이벤트 호출 클래스
/// </summary>
public class CardOpenEvent : MonoBehaviour
{
    /// <summary>
    /// Called from an animation event; nothing fires while unset.
    /// </summary>
    public OnCBEvent _delTextureBlur;


    /// <summary>
    /// 이벤트 델리게이트 초기화
    /// </summary>
    /// <param name="__cb"></param>
    public void SetEventDelegate(OnCBEvent __cb)
    {
        _delTextureBlur = __cb;
    }


    /// <summary>
    /// CardTextureBlur 호출 할 부분에서 처리할 델리게이트 호출
    /// </summary>
    public void OnCardTextruBlur()
    {
        if(null != _delTextureBlur)
        {
            _delTextureBlur();
        }
    }
}
