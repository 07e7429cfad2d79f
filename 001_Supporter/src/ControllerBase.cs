using System;
using UnityEngine;

public class ControllerBase : EventBase
{
    protected GameObject    sceneManager;
    public ViewBase viewBase;

    /// <summary>
    /// Derived controllers return this base type unless they override it.
    /// </summary>
    public override Type GetDerivedClassType()
    {
        return typeof( ControllerBase );
    }

    /// <summary>
    /// No event handling by default; subclasses override to react.
    /// </summary>
    public override void OnEventProcess( EParam eventType, string strParam0 = null )
    {
    }

    /// <summary>
    /// Settting Current Scene Manger
    /// </summary>
    /// <param name="__sceneManager">인스펙터창 에서 넣어준 Current Scene Manager </param>
    public virtual void InitWithSceneManager( GameObject __sceneManager )
    {
        // Stored before InitController so overrides can use sceneManager.
        sceneManager = __sceneManager;
        InitController();
    }

    public virtual void InitController()
    {

    }
}
