using UnityEngine;

/// <summary>
/// Interpolates the sprite colour along color_Table as a progress bar moves, or tweens it to one
/// table entry on request.
/// </summary>
[RequireComponent (typeof(UISprite))]
public class ColorTransfer : MonoBehaviour {

	public Color[] color_Table;

	UISprite curSprite;
	Color curColor;

	void Awake()
	{
		curSprite = GetComponent<UISprite> ();
		curColor = curSprite.color;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Meant as a progress bar change callback, since it reads UIProgressBar.current. The value is
	/// spread across the table's segments and the two neighbouring entries are blended.
	/// </summary>
	public void OnValueChange()
	{		

		float scaledValue = (color_Table.Length - 1) * UIProgressBar.current.value;
		int curValueFloor = Mathf.Clamp (Mathf.FloorToInt (scaledValue), 0, Mathf.Max (0, color_Table.Length - 2));
		int nextValueFloor = curValueFloor;
		int nextValue = Mathf.Min (curValueFloor + 1, color_Table.Length - 1);

		float curStepRatio = scaledValue - nextValueFloor;

		float r = (color_Table [nextValue].r - color_Table [nextValueFloor].r) * curStepRatio + color_Table [nextValueFloor].r;
		float g = (color_Table [nextValue].g - color_Table [nextValueFloor].g) * curStepRatio + color_Table [nextValueFloor].g;
		float b = (color_Table [nextValue].b - color_Table [nextValueFloor].b) * curStepRatio + color_Table [nextValueFloor].b;

		curSprite.color = new Color (r, g, b, 1);

		Debug.Log ("UISlider.current.value : " + curValueFloor+"// r : " + r + " g : " + g + " b : " + b);
	}

	/// <summary>
	/// Only the upper bound is checked; a negative index reaches the table lookup.
	/// </summary>
	public void ToChangeColor(int colorIndex)
	{
		if (colorIndex >= color_Table.Length) {
			Debug.Log ("colorIndex Out Of Range");
			return;
		}

		// Reuses the existing TweenColor so repeated calls restart one tween rather than stacking
		// several.
		TweenColor tc = gameObject.GetComponent<TweenColor> ();

		if (tc == null) {
			tc = gameObject.AddComponent (typeof(TweenColor)) as TweenColor;
		}

		tc.from = curSprite.color;
		tc.to = color_Table [colorIndex];
		tc.enabled = true;
		tc.duration = 1f;

		tc.SetOnFinished (ChangeFinish);
		// Restarts from the current colour, so a change made mid-tween continues from wherever the
		// colour is now.
		tc.ResetToBeginning ();
	}

	public void ChangeFinish()
	{
		
	}
	
}
