/*
 * Keeps a scroll bar's back, fore and thumb sprites as tall as the view of the UIPanel on the same
 * object, checking each frame and resizing only when that height changes.
 */
using UnityEngine;

public class UIScrollBarScale : MonoBehaviour
{
    [SerializeField]
    private UISprite _sprBack = null;
    [SerializeField]
    private UISprite _sprFore = null;
    [SerializeField]
    private UISprite _sprThumb = null;

    UIPanel panel;
    float h;

    void Start()
    {
        panel = gameObject.GetComponent<UIPanel>();
    }

    void CheckUpdate()
    {
        if (panel != null)
        {
            Vector2 size = panel.GetViewSize();
            // h starts at 0, so the first nonzero view height triggers a resize; sprite widths are
            // kept.
            if (size.y != h)
            {
                h = size.y;
                ResizeScrollBar();
            }
        }
    }

    void Update()
    {
        CheckUpdate();
    }

    void ResizeScrollBar()
    {
        _sprBack.SetDimensions(_sprBack.width, (int)h);
        _sprFore.SetDimensions(_sprFore.width, (int)h);
        _sprThumb.SetDimensions(_sprThumb.width, (int)h);
    }
}
