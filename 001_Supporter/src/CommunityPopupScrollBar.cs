/*
 * Swaps the sprite names of two icons according to the panel's constrain offset while the scroll
 * view moves with momentum. Start sets the first arrangement.
 */
using UnityEngine;

public class CommunityPopupScrollBar : MonoBehaviour
{
    [SerializeField]
    private UISprite[] _arrSprIconFirstAndLast;

    [SerializeField]
    private UIScrollView _scrollView;

    private int _iActiveIndex;

    void Awake()
    {
        if(_scrollView != null)
        {
            _scrollView.onMomentumMove += OnDragging;
        }
    }

    void OnDestroy()
    {
        if (_scrollView != null)
        {
            _scrollView.onMomentumMove -= OnDragging;
        }
    }

    void Start()
    {
        SetIconSprite(true);
    }

    private void OnDragging()
    {
        Vector3 _mConstraint = _scrollView.panel.CalculateConstrainOffset(_scrollView.bounds.min, _scrollView.bounds.max);
        // CalculateConstrainOffset gives how far the content lies outside the panel. A negative x
        // selects the first arrangement, a positive x selects the second, and zero keeps the
        // current one. _iActiveIndex avoids reassigning a state that has not changed.
        if (_iActiveIndex != 0 && _mConstraint.x < 0f)
        {
            SetIconSprite(true);
        }
        else if (_iActiveIndex != 1 && _mConstraint.x > 0f)
        {
            SetIconSprite(false);
        }
    }

    private void SetIconSprite(bool __isFirst)
    {
        _iActiveIndex = __isFirst ? 0 : 1;
        _arrSprIconFirstAndLast[0].spriteName = __isFirst ? "Emoticon_scllor_001" : "Emoticon_scllor_002";
        _arrSprIconFirstAndLast[1].spriteName = __isFirst ? "Emoticon_scllor_002" : "Emoticon_scllor_001";
    }
}
