/*
 * One event banner with a fixed size of 240 by 350. Its image is loaded from the URL in its
 * EventPopInfo, and a click hands that info back to the info's own callback.
 */
using UnityEngine;

public class Item_Event : MonoBehaviour
{
    [SerializeField]
    private UIWidget _UIWidget;

    [SerializeField]
    private UITexture _UITextureuiTex;

    [SerializeField] 
    private GameObject _Animation_Loading;
    
    private const int _Width = 240;
    private const int _Height = 350;

    private UIEventListener btn_Tex;
    private EventPopInfo curInfo;

    void Start()
    {
        _UIWidget = gameObject.GetComponent<UIWidget>();
        _UITextureuiTex = gameObject.GetComponentInChildren<UITexture>();

        btn_Tex = gameObject.GetComponent<UIEventListener>();
        btn_Tex.onClick = OnClick_Item;
        
        _UIWidget.SetDimensions(_Width, _Height);
    }

    public void SetItem(EventPopInfo __info)
    {
        curInfo = __info;
        // Hands the image URL to TextureManager for loading into the child texture, and then
        // forces the texture to the banner size.
        Singleton<TextureManager>.Instance.WebDownloadCacheMemory(curInfo.strImg, _UITextureuiTex, gameObject, true);
        _UITextureuiTex.SetDimensions(_Width, _Height);
    }

    public void OnClick_Item(GameObject obj)
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);

        // SetItem must run first, because curInfo is read without a null check. The click sound
        // plays even when no callback is set.
        if (null != curInfo.callback_Click)
        {
            curInfo.callback_Click(curInfo);
        }
    }
    public void setAvatUrl(string url)
    {
        // A null or empty URL leaves the loading animation running.
        if (url == null || url == "") return;
        
        _Animation_Loading.SetActive(false);
    }
}
