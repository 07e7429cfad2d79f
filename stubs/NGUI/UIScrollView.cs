// Stand-in for NGUI's UIScrollView and UICenterOnChild: content bounds from child widgets, drag amount, restriction, springs.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }

	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	// Bounds of the active child widgets in the panel's local space (scale and position, no rotation).
	public virtual Bounds bounds
	{
		get
		{
			bool any = false;
			Vector3 min = Vector3.zero, max = Vector3.zero;
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(false))
			{
				Vector4 d = w.drawingDimensions;
				Vector3 a = ToPanel(w.transform, new Vector3(d.x, d.y, 0f));
				Vector3 b = ToPanel(w.transform, new Vector3(d.z, d.w, 0f));
				Vector3 lo = Vector3.Min(a, b), hi = Vector3.Max(a, b);
				if (!any)
				{
					min = lo;
					max = hi;
					any = true;
				}
				else
				{
					min = Vector3.Min(min, lo);
					max = Vector3.Max(max, hi);
				}
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	Vector3 ToPanel(Transform t, Vector3 p)
	{
		for (; t != null && t != transform; t = t.parent) p = Vector3.Scale(p, t.localScale) + t.localPosition;
		return p;
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}

	// x 0 puts the content's left edge on the view's left, 1 its right edge on the right;
	// y 0 puts its top on the view's top, 1 its bottom on the bottom.
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		Vector4 cr = p.finalClipRegion;
		float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
		float cx = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float cy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		Vector3 move = new Vector3(canMoveHorizontally ? cr.x - cx : 0f, canMoveVertically ? cr.y - cy : 0f, 0f);
		if (move.x != 0f || move.y != 0f) MoveRelative(move);
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	// Nothing to follow: there are no scroll bars in the stand-in.
	public void UpdatePosition() { }

	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector3 c = p.CalculateConstrainOffset(b.min, b.max);
		if (!canMoveHorizontally) c.x = 0f;
		if (!canMoveVertically) c.y = 0f;
		if (c.sqrMagnitude <= 0.1f) return false;
		if (instant) MoveRelative(c);
		else SpringPanel.Begin(gameObject, transform.localPosition + c, 13f);
		return true;
	}

	// End of a drag: the content springs back inside the view, then onDragFinished is told.
	public void OnDragFinished()
	{
		if (restrictWithinPanel) RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	public float springStrength = 8f;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	// Springs the scroll view so that the active child nearest the view's centre sits on it.
	public void Recenter()
	{
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv == null) sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || sv.panel == null) return;
		Vector4 cr = sv.panel.finalClipRegion;
		Transform best = null;
		float bestDist = float.MaxValue;
		Vector3 bestPos = Vector3.zero;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			Vector3 pos = t.localPosition;
			for (Transform p = transform; p != null && p != sv.transform; p = p.parent) pos = Vector3.Scale(pos, p.localScale) + p.localPosition;
			float dist = (new Vector2(pos.x, pos.y) - new Vector2(cr.x, cr.y)).sqrMagnitude;
			if (dist < bestDist)
			{
				bestDist = dist;
				best = t;
				bestPos = pos;
			}
		}
		if (best == null) return;
		Vector3 offset = new Vector3(cr.x - bestPos.x, cr.y - bestPos.y, 0f);
		if (!sv.canMoveHorizontally) offset.x = 0f;
		if (!sv.canMoveVertically) offset.y = 0f;
		mCenteredObject = best.gameObject;
		SpringPanel.Begin(sv.gameObject, sv.transform.localPosition + offset, springStrength);
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
