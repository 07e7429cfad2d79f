/*
 * Each time the object is enabled, copies iSorting into the sorting order of the renderer on its
 * SkeletonAnimation.
 */
using UnityEngine;
using Spine.Unity;

public class RenderSorting : MonoBehaviour {
	public int	iSorting	= 0;

	/// <summary>
	/// 오브젝트를 활성화합니다.
	/// 초기화때 발동되며 오브젝트 Sorting을 초기화합니다.
	/// </summary>
	void OnEnable()
	{
		((SkeletonAnimation)transform.GetComponent<SkeletonAnimation>()).GetComponent<Renderer>().sortingOrder = this.iSorting;
	}
}
