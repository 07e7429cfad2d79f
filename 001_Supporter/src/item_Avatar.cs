/*
 * Shows one avatar inventory entry and reports when it is selected. SetItem stores the entry and
 * the change callback, then either shows the Facebook icon or downloads the image into the
 * texture. OnToggle passes this item to the callback when its toggle turns on. InitItems clears
 * the stored values and the equip mark before the row is reused.
 */
using UnityEngine;

public class item_Avatar : MonoBehaviour
{
	#region UI Variable
	[Header("Avatar")]
	public UITexture _texImg;
	[Header("Player")]
	public UISprite _sprFaceBookIcon;
	public UITexture _texPlayer;

	[Header("Common")]
	public UISprite _sprBG;
	public UISprite _sprEquip;
	public UILabel _lblStatus;
	public UILabel _lblAmount;
	public UISprite _sprKindIcon;
	#endregion

	#region Private Variable
	private CAvatarInvenItem	_info;
	private string				_strCode;
	private string				_strUrl;
	private int					_iLimitDate;
	#endregion
	
	#region delegate
	private	OnChangeDelegate	_onChange;

    public delegate void OnChangeDelegate( item_Avatar clickObj );
    #endregion

    #region Property
    public CAvatarInvenItem info { get { return _info; } }

    #endregion

    #region Function : Unity
    void Start()
    {
	}
	#endregion

	#region Function : Public
	public void InitItems()
	{
		_texImg.mainTexture = null;
		_strUrl = "";
		_strCode = "";
		_iLimitDate = 0;
		_sprBG.GetComponent<Collider>().enabled = true;
		_sprEquip.gameObject.SetActive(false);
	}
	
	public void SetItem ( OnChangeDelegate __del, CAvatarInvenItem __info )
	{
		_onChange = __del;

        _texImg.gameObject.name = __info.strCode.ToString();

		_info = __info;

		_strUrl = __info.strUrl;
		_strCode = __info.strCode;
		_iLimitDate = __info.iLimitDate;

		// A Facebook entry with no URL shows only the icon and returns before any download, so the
		// texture keeps what it already had.
		if ( _strCode.Equals("Facebook") && string.IsNullOrEmpty(_strUrl) == true )
		{
			_sprFaceBookIcon.gameObject.SetActive(true);
			return;
		}

		_sprFaceBookIcon.gameObject.SetActive(false);

		Singleton<TextureManager>.Instance.WebDownloadCacheMemory(_strUrl, _texImg, null, true);
	}

	public void OnToggle()
	{
        // Fires only when the toggle turns on, so turning it off never calls the callback. A null
        // callback is skipped.
        if (UIToggle.current.value == true)
        {
            if (_onChange != null)
                _onChange(this);
        }
	}
	#endregion
}
