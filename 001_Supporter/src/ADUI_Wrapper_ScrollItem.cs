using UnityEngine;

/// <summary>
/// ADUI_Wrapper_ScrollItem <T> 클래스, <T> 클래스 번역시, 대다수 형변환 필수!
/// </summary>
abstract public class ADUI_Wrapper_ScrollItem<TData> : ADUI_ScrollItemBase<TData> where TData : class
{
    // Unique Item Setting
    public abstract void InitUniqueUI(bool __isUniqueItem);
}
