using UnityEngine;

/// <summary>
/// ADUI_ScrollItem <T> 클래스, <T> 클래스 번역시, 대다수 형변환 필수!
/// </summary>
abstract public class ADUI_ScrollItem<TData> : ADUI_ScrollItemBase<TData> where TData : class
{
    /// <summary>
    /// Lets each item subclass set up its own special look.
    /// </summary>
    public abstract void SetUniqueUI();
}
