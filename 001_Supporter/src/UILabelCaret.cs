/*
 * Blinks a caret label while the target input is selected and places it just after the input
 * label's text. It is hidden whenever the input is not selected.
 */
using UnityEngine;

public class UILabelCaret : MonoBehaviour {

	public UIInput targetInput;
	private float timeScale =  0.5f;
	/// <summary>
	/// Starting at 0.4 makes the first blink come about 0.1 seconds after the first selection;
	/// later selections start from 0 and wait the full 0.5 seconds.
	/// </summary>
	private float timer = 0.4f;

	bool visible = false;

	void Update () {
		if(targetInput != null && targetInput.isSelected == true) {
			timer += Time.deltaTime;
			if(timer > timeScale) {
				timer = 0;
				if(visible) {
					GetComponent<UILabel>().alpha = 0;
					visible = false;
				} else {
					GetComponent<UILabel>().alpha = 1;
					visible = true;
				}
			}
			if(targetInput.label.text == "") {
				transform.localPosition = targetInput.label.transform.localPosition + new Vector3(0,0,0);
			} else {
				// The caret goes one label width to the right of the label's local position; with
				// empty text it sits at the label's position.
				transform.localPosition = targetInput.label.transform.localPosition + new Vector3(targetInput.label.width,0,0);
			}
		} else {
			timer = 0;
			GetComponent<UILabel>().alpha = 0;
		}
	}
}
