// Stand-in for NGUI's UIPanel: alpha, depth, sorting and the clip region (base region and offset) as state.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public int depth;
	public int sortingOrder;
	public bool useSortingOrder;
	public Vector2 clipOffset;
	// Centre x, y and size z, w of the clip region; zero size means no clipping (the whole screen).
	public Vector4 baseClipRegion;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public float width { get { return GetViewSize().x; } }

	public float height { get { return GetViewSize().y; } }

	public bool hasClipping { get { return baseClipRegion.z > 0f && baseClipRegion.w > 0f; } }

	public Vector2 GetViewSize()
	{
		if (hasClipping) return new Vector2(baseClipRegion.z, baseClipRegion.w);
		return new Vector2(Screen.width, Screen.height);
	}

	// The clip region in the panel's local space: centre x, y and size z, w.
	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, size.x, size.y);
		}
	}

	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x, y, width, height);
	}

	// How far content spanning min..max must move to stay inside the clip region (or, when larger
	// than it, to cover it).
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		return new Vector3(Constrain(min.x, max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f),
			Constrain(min.y, max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f), 0f);
	}

	static float Constrain(float lo, float hi, float areaLo, float areaHi)
	{
		bool fits = hi - lo <= areaHi - areaLo;
		if (fits ? lo < areaLo : lo > areaLo) return areaLo - lo;
		if (fits ? hi > areaHi : hi < areaHi) return areaHi - hi;
		return 0f;
	}

	public void Refresh() { }

	public void Update() { }
}
