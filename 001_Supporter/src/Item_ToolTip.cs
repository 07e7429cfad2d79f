/*
 * Positions, sizes and fills a tooltip panel, then shows it either at once or through a timed
 * fade. Both public setters refresh the scroll view's panel after changing layout, and may start
 * Scheduler_ShowSpecialToolTip, which fades in, waits, fades out and deactivates the object.
 * Coroutines are started and stopped by name, so a new call cancels the run it replaces.
 */
using UnityEngine;
using System.Collections;

public class Item_ToolTip : MonoBehaviour
{
	public UIWidget widget_Main;
	public UILabel lbl_title;
	public UILabel lbl_boddy;
	public UIScrollView scr_Buody;

	[Header("SpecialToolTip Only")]
	public UIWidget con_AnchorPoint;

	// spawnTarget - 툴팁이 생성될 좌표
	// size_tootip - 툴팁의 넓이, 높이
	public void SetToolTip(Transform spawnTarget, Vector2 size_tootip, string title, string main, UIWidget.Pivot pivot = UIWidget.Pivot.Top, bool isSpecialToolTip = false)
	{
		this.gameObject.SetActive(true);

		widget_Main.pivot	= pivot;

		if(isSpecialToolTip)
		{
			this.gameObject.GetComponent<UIWidget>().alpha = 0.0f;
			con_AnchorPoint.transform.position	= spawnTarget.position;
		}
		else
		{
			// Cancels any pending auto-hide and disables the fade tween, so a plain tooltip shown
			// over a fading special one stays fully visible and is not hidden later.
			StopCoroutine("Scheduler_ShowSpecialToolTip");
			TweenAlpha ta = this.gameObject.GetComponent<TweenAlpha>();
			if(ta != null) ta.enabled = false;
			UIWidget w = this.gameObject.GetComponent<UIWidget>();
			if(w != null) w.alpha = 1.0f;
			widget_Main.transform.position		= spawnTarget.position;
		}

		widget_Main.width	= (int)size_tootip.x;
		widget_Main.height	= (int)size_tootip.y;

		lbl_title.text		= title;
		lbl_title.fontSize	= 22;	// Legacy font - size

		lbl_boddy.text		= main;
		// Collider resizing stays off here and is turned back on by Scheduler_WaitAfterUpdate once
		// the label has laid out.
		lbl_boddy.autoResizeBoxCollider	= false;
		lbl_boddy.spacingY	= 3;

		scr_Buody.panel.Refresh();
		scr_Buody.panel.UpdateAnchors();

		if(isSpecialToolTip)
		{
			StopCoroutine("Scheduler_ShowSpecialToolTip");
			// With a 7 second show time, the tooltip fades in over 0.5 s, starts fading out 7 s
			// after the call, and is deactivated 1.5 s later, about 8.5 s in all.
			StartCoroutine("Scheduler_ShowSpecialToolTip", 7.0f);
		}

		// 비동기현상 방지를 위한 p - ui 비활성화 상태이므로
		// 비동기현상 방지를 위한 Coroutine 호출
		StopCoroutine("Scheduler_WaitAfterUpdate");
		StartCoroutine("Scheduler_WaitAfterUpdate");
	}

	/// <summary>
	/// Unlike SetToolTip, this sets no title and does not start Scheduler_WaitAfterUpdate; the
	/// tooltip always starts transparent and hides itself fShowTime plus 1.5 seconds later.
	/// </summary>
	public void SetAutoHideToolTip(Transform spawnTarget, Vector2 size_tootip, string strBody, float fShowTime, UIWidget.Pivot pivot = UIWidget.Pivot.Top)
	{
		this.gameObject.SetActive(true);
		widget_Main.pivot	= pivot;
		this.gameObject.GetComponent<UIWidget>().alpha = 0.0f;
		widget_Main.transform.position		= spawnTarget.position;
		widget_Main.width	= (int)size_tootip.x;
		widget_Main.height	= (int)size_tootip.y;
		lbl_boddy.text		= strBody;
		lbl_boddy.autoResizeBoxCollider	= false;
		lbl_boddy.spacingY	= 3;
		
		scr_Buody.panel.Refresh();
		scr_Buody.panel.UpdateAnchors();
		
		StopCoroutine("Scheduler_ShowSpecialToolTip");
		StartCoroutine("Scheduler_ShowSpecialToolTip", fShowTime);
	}

	public IEnumerator Scheduler_ShowSpecialToolTip(float fShowTime)
	{
		FadeIn_SpecailToolTip();
		yield return YieldCache.WaitForSeconds(fShowTime);
		FadeOut_SpecailToolTip();
		// The 1.5 s wait outlasts the 1.0 s fade-out, so the object is deactivated only after it
		// is fully transparent.
		yield return YieldCache.WaitForSeconds(1.5f);
		this.gameObject.SetActive(false);
	}

	public void FadeIn_SpecailToolTip()
	{
		TweenAlpha ta 		= this.gameObject.GetComponent<TweenAlpha>();
		ta.enabled			= true;
		ta.from 			= 0.0f;
		ta.to				= 1.0f;
		ta.duration			= 0.5f;
		ta.ResetToBeginning();
	}

	public void FadeOut_SpecailToolTip()
	{
		TweenAlpha ta 		= this.gameObject.GetComponent<TweenAlpha>();
		ta.enabled			= true;
		ta.from 			= 1.0f;
		ta.to				= 0.0f;
		ta.duration			= 1.0f;
		ta.ResetToBeginning();
	}

	// 비동기현상 방지를 위한 p - ui 비활성화를 약간 딜레이 시킴
	IEnumerator Scheduler_WaitAfterUpdate()
	{
		yield return YieldCache.WaitForSeconds(0.1f);
		
		lbl_boddy.UpdateAnchors();
		lbl_boddy.Update();

		//collider는 활성화되되 좌표조정은 하지 않는다
		lbl_boddy.autoResizeBoxCollider = true;

		//collider만 넓혀줌. 좌표는 보정예외.
		lbl_boddy.ResizeCollider();
	}
}
