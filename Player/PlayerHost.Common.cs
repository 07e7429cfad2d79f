// The host's part of what every screen meets: the message boxes (CommonPopup) as their prefabs hold them.
using UnityEngine;

public partial class PlayerHost
{
    // The handlers a message box's buttons call, in the order CommonPopup.goButtons indexes them (OK, Cancel).
    static readonly string[] MessageBoxButtons = { "OnOkButton", "OnCancelButton" };

    // A message box prefab: the popup script with its buttons.
    static GameObject MessageBox(string name, System.Type script)
    {
        GameObject go = Prefab(name, script);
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
