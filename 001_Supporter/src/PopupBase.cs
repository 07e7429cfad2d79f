/*
 * Base behaviour shared by popups. Closing plays a slide sound, hands the popup to
 * PopupManager.ClosePopup and then passes it to onCloseCallback. While enabled, the popup is
 * attached to the ObserverEscapeKey singleton, so the escape key closes it. Subclasses that
 * implement IEventProcess are registered with EventManager from Start until OnDestroy. Those
 * implementing IPopupOption_CloseOnCurtainClick also close on a curtain click.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour , IEscapeKey
{
    public UIWidget _container;
    public UIWidget _subCourtain;
    public PopupManager.Popup_Type popupType;
    public PopupManager.Popup_ActionType _actionType = PopupManager.Popup_ActionType.ScaleAction;
    public OnPopupCloseCallback onCloseCallback;

    private bool _isCloseOnCurtainClick = false;

    public virtual void ClosePopup()
    {
        if (this.IsBoxCollider())
        {
            this.DoDisableBoxCollider();
        }

        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.POPUP_SLIDE, 0, 0);

        // The callback runs only after PopupManager.ClosePopup returns, so a listener such as
        // PopupOrderManager can open the next popup from it.
        PopupManager.Instance.ClosePopup(this);

        if(onCloseCallback != null)
        {
            onCloseCallback(this);
        }
    }

    protected virtual bool IsBoxCollider()
    {
        // True only when the close did not come from the escape key and a button click is being
        // handled, which lets subclasses disable their collider in that case.
        if (ObserverEscapeKey.IsEscapeKeyClicked == false && UIButton.current != null)
        {
            return true;
        }

        return false;
    }

    protected virtual void DoDisableBoxCollider()
    {
    }

    protected virtual void OnCompleteAnimation()
    {
    }

    public virtual void OnDestroyPopup()
    {
        this.onCloseCallback = null;
    }

    protected virtual void Start()
    {
        if(this is IEventProcess)
            EventManager.Instance.RegistEvtObject(this as IEventProcess);
    }

    protected virtual void OnDestroy()
    {
        if(this is IEventProcess)
            EventManager.Instance.DeleteEvtObject(this as IEventProcess);
    }

    protected virtual void OnEnable()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);
        if (this is IPopupOption_CloseOnCurtainClick)
        {
            _isCloseOnCurtainClick = true;
        }
    }

    protected virtual void OnDisable()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
    }

    public virtual void RunEscapeKeyEvent()
    {
        ClosePopup();
    }


    public virtual void OnClickedCurtain()
    {
        if (_isCloseOnCurtainClick)
            ClosePopup();
    }
}
