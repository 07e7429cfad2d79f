/*
 * Keeps the integer _Depth property of NGUI materials equal to stencil_GroupDepth. It does this
 * every frame on the draw call material of this object's UIWidget, and on demand for any material
 * passed to OnRender_Callback. A value is written and logged only when it differs.
 */
using UnityEngine;

public class UIStencile_GroupDepth : MonoBehaviour {
	public int stencil_GroupDepth = 0;
	private UIWidget currentWidget = null;
	private bool addedCallBack = false;
	
	void Awake()
	{
		currentWidget = GetComponent<UIWidget>() as UIWidget;
	}
	void Update () 
	{
		if (currentWidget != null) {
			// The draw call may not exist yet, so the check repeats every frame until it does.
			if (currentWidget.drawCall != null) {

				//if shader has material property which name is "_Depth"
				if(currentWidget.drawCall.dynamicMaterial.HasProperty ("_Depth")) {
					// Comparing first avoids rewriting the material on every frame.
					if (currentWidget.drawCall.dynamicMaterial.GetInt ("_Depth") != stencil_GroupDepth) {
						Debug.Log("mat.shader.name = "+currentWidget.transform.parent.parent.name);
						currentWidget.drawCall.dynamicMaterial.SetInt("_Depth", stencil_GroupDepth);
					}
				}
			}
		  }
	}
	public void OnRender_Callback(Material mat) {
		if (mat.HasProperty ("_Depth")) {
			
			if (mat.GetInt ("_Depth") != stencil_GroupDepth) {
				Debug.Log ("mat.shader.name = " + mat.shader.name);
				mat.SetInt ("_Depth", stencil_GroupDepth);
			}
		}
	}
	
}
