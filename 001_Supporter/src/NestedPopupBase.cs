/*
 * A popup that can be reopened after closing. IsBoxCollider remembers the button whose click
 * passed the base check, and OnEnable turns that button's BoxCollider back on. The
 * _isCalledClosePopup flag lets OnDestroy skip RemovePopup when ClosePopup already ran during the
 * current open.
 */
using UnityEngine;

public class NestedPopupBase : PopupBase
{
    UIButton isLastClickedButton = null;
    bool _isCalledClosePopup = false;

    #region Method Public
    public override void ClosePopup()
    {
        // Set before the base close so that a later OnDestroy skips RemovePopup.
        _isCalledClosePopup = true;
        base.ClosePopup();
    }
    #endregion

    #region Method Private
    protected override bool IsBoxCollider()
    {
        if(base.IsBoxCollider())
        {
            // Stored so the next OnEnable can re-enable this button's BoxCollider.
            isLastClickedButton = UIButton.current;
            return true;
        }

        return false;
    }
    public virtual void OpenPopup()
    {
        if (!gameObject.activeInHierarchy)
        {
            // Registered only when the popup is inactive, so a repeat call on an open popup adds
            // no second entry.
            PopupManager.Instance.AddPopup(this, -1);
            this.gameObject.SetActive(true);
        }
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        if (isLastClickedButton != null)
        {
            BoxCollider boxCollider = isLastClickedButton.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = true;
            }
        }
        // Reset on each enable, so a ClosePopup from an earlier open does not stop OnDestroy from
        // unregistering.
        _isCalledClosePopup = false;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_isCalledClosePopup == false)
        {
            PopupManager.Instance.RemovePopup(this.gameObject);
        }
    }
	public void AbsClosePopup() {
		// Closes without setting the flag, so a later OnDestroy still calls RemovePopup.
		base.ClosePopup();
	}
    public virtual void ImmediateHide()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
