// The host's part of what every screen meets: the message boxes (CommonPopup) as their prefabs hold them, and
// MainScene's toast (ToastPopup).
using UnityEngine;

public partial class PlayerHost
{
    // The handlers a message box's buttons call, in the order CommonPopup.goButtons indexes them (OK, Cancel).
    static readonly string[] MessageBoxButtons = { "OnOkButton", "OnCancelButton" };

    // MainScene's toast, which Singleton<ToastPopup> finds there (one it made itself would not have started
    // when first asked): an anchor per position (ToastPopup.ePos) and the toast prefab, a label with its Toast.
    partial void BuildCommon(GameObject[] __screens, GameObject[] __managers)
    {
        GameObject go = new GameObject("ToastPopup");
        go.SetActive(false);
        EngineHost.MarkBlank(go);
        go.AddComponent<UIPanel>();
        ToastPopup toast = go.AddComponent<ToastPopup>();
        toast.movePath = new Transform[System.Enum.GetValues(typeof(ToastPopup.ePos)).Length];
        for (int i = 0; i < toast.movePath.Length; i++)
            toast.movePath[i] = go.transform.GetChild(i);
        toast._refToast = Prefab("Toast", typeof(Toast));
        toast._refToast.AddComponent<UILabel>();
        go.SetActive(true);
    }

    // A message box prefab: the popup script on its panel, with its buttons.
    static GameObject MessageBox(string name, System.Type script)
    {
        GameObject go = Prefab(name, script);
        go.AddComponent<UIPanel>();
        AddButtons(go.GetComponent<CommonPopup>());
        return go;
    }

    // The box's buttons: each a sprite with a UIButton whose onClick calls the popup's handler, as
    // SetLocalPopup finds (and swaps) them.
    static void AddButtons(CommonPopup __popup)
    {
        __popup.goButtons = new GameObject[MessageBoxButtons.Length];
        for (int i = 0; i < MessageBoxButtons.Length; i++)
        {
            GameObject button = new GameObject("Btn_" + MessageBoxButtons[i].Substring(2));
            button.transform.SetParent(__popup.transform, false);
            button.AddComponent<UISprite>();
            button.AddComponent<UIButton>().onClick.Add(new EventDelegate(__popup, MessageBoxButtons[i]));
            __popup.goButtons[i] = button;
        }
    }
}
