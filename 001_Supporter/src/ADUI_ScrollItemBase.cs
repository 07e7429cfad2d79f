using UnityEngine;

/// <summary>
/// ADUI ScrollView Item의 기본을 담당
/// </summary>
abstract public class ADUI_ScrollItemBase<TData> : MonoBehaviour where TData : class
{
    /// <summary>
    /// 데이터 정보를 뷰에 세팅 
    /// </summary>
    public abstract void SetData(TData __data, int __iIndex, bool __isUniqueIndex);
}
