/*
 * When tutorials are enabled, plays the explain animation only the first time STR_UNIQUE_ID is
 * seen in PlayerPrefs. Later enables find the key and hide it.
 */
using UnityEngine;

public class FunctionExplain_InGame : MonoBehaviour
{
    public string STR_UNIQUE_ID = "";

    public Animation anim_Explain;

    void OnEnable ()
    {
        if(!GlobalDefine._isUseTutorial)
        {
            return;
        }

        if (!PlayerPrefs.HasKey(STR_UNIQUE_ID))
        {
            // The key is written before the animation plays, so even a shown-once run counts as
            // seen.
            PlayerPrefs.SetString(STR_UNIQUE_ID, "TRUE");

            anim_Explain.gameObject.SetActive(true);
            anim_Explain.Play();
        }
        else
        {
            anim_Explain.gameObject.SetActive(false);
        }
    }
}
