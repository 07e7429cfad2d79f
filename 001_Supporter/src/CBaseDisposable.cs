/*
 * Base for disposable types. Dispose() runs the release hooks once and suppresses finalization,
 * and subclasses override FreeManagedObjects and FreeUnManagedObjects to release their own
 * resources.
 */
using UnityEngine;
using System;

public abstract class CBaseDisposable : IDisposable 
{
    private bool m_disposed = false;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }


    /// <summary>
    /// 내부적으로 호출되는 Dispose 함수.
    /// 디스포스 패턴이 이미 수행되었는지 확인하고 관리 영역과 비관리 영역을 해제한다.
    /// </summary>
    /// <param name="aDisposing">명시적 dispose가 가능하면 true</param>
    protected virtual void Dispose(bool aDisposing)
    {
        // Repeat calls return here, so the hooks run at most once per object.
        if (m_disposed)
        {
            return;
        }

        // Managed objects are freed only on explicit disposal, while the unmanaged hook runs on
        // every first call.
        if (aDisposing)
        {
            FreeManagedObjects();
        }

        FreeUnManagedObjects();

        m_disposed = true;
    }

    /// <summary>
    /// Dispose 패턴을 수행할 때 관리되는 리소스를 해제하는 함수.
    /// </summary>
    protected virtual void FreeManagedObjects()
    {
    }

    /// <summary>
    /// Dispose 패턴을 수행할 때 관리되지 않는 리소스를 해제하는 함수.
    /// </summary>
    protected virtual void FreeUnManagedObjects()
    {
    }
}
