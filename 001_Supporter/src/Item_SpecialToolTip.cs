/*
 * Shows a tooltip's text: SetToolTip writes its title and main strings into the title and body
 * labels.
 */
using UnityEngine;

public class Item_SpecialToolTip : MonoBehaviour
{
	public UIWidget widget_Main;
	public UILabel lbl_title;
	public UILabel lbl_boddy;


	void Start ()
	{
	}

	public void SetToolTip(Transform spawnTarget, Vector2 size_tootip, string title, string main, UIWidget.Pivot pivot = UIWidget.Pivot.Top)
	{
		lbl_title.text		= title;
		lbl_boddy.text		= main;
	}
}
