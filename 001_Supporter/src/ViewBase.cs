/*
 * Base for views: keeps the view manager that owns it, with Init and despawn hooks that do nothing
 * unless overridden.
 */
using UnityEngine;

public class ViewBase : MonoBehaviour {
    protected ViewManager rootViewManager;

    public virtual void SetRootViewManager(ViewManager __viewManager)
    {
        rootViewManager = __viewManager;
    }

    public virtual void Init(params object[] pArr)
    {
    }

    protected virtual void OnDespawned()
    {
    }
}
