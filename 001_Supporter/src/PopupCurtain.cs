using UnityEngine;

public class PopupCurtain : MonoBehaviour {

	/// <summary>
	/// 팝업 뒷 배경의 커튼을 클릭했을 때 호출됨.
	/// </summary>
	public void OnClickCurtain () {
		// The curtain must be a direct child of the popup, since the owner is found through its
		// parent.
		PopupManager.Instance.OnClickCurtain(transform.parent.GetComponent<PopupBase>());
	}
}
