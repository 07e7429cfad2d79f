/*
 * Groups a user number, a target texture, a message target and a cache flag, all set by the
 * constructor.
 */
using UnityEngine;

class AvatarLoad
{
    public int _iUsn;
    public UITexture _tex;
    public GameObject _msgTarget;
    public bool _isCache;
    public AvatarLoad(int iUsn, UITexture tex, GameObject msgTarget, bool isCache)
    {
        _iUsn = iUsn;
        _tex = tex;
        _msgTarget = msgTarget;
        _isCache = isCache;
    }
}
