/*
 * Wraps a System.Diagnostics.Stopwatch with interval measurement and an optional coroutine that
 * passes the elapsed seconds to registered actions every half second. Stop discards the Stopwatch
 * object, so afterwards only StartNew can run the unit again; Start only resumes a paused one.
 * SetLoop and IELoop share _loopId as a token. Each SetLoop(true) starts a new coroutine, and any
 * earlier coroutine then exits without touching state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class StopWatchUnit
{
    private Stopwatch stopWatch = null;
    /// <summary>
    /// Elapsed value recorded at the last GetGapTime call, used as the base for the next gap.
    /// </summary>
    private long _lPrevElapsedMilliseconds = 0;
    private long _tempLongValue = 0;
    private bool _isUseDebugLog;
    private bool _isLooping;
    private IEnumerator ieLoopRoutine;
    private int _loopId = 0;
    private List<Action<float>> _listLoopAction = new List<Action<float>>();

    public StopWatchUnit(bool __isUseDebugLog)
    {
        _lPrevElapsedMilliseconds = 0;
        _tempLongValue = 0;
        _isUseDebugLog = __isUseDebugLog;
    }

    public List<Action<float>> getLoopActions
    {
        get
        {
            return _listLoopAction;
        }
    }

    public void StartNew()
    {
        _lPrevElapsedMilliseconds = 0;
        _tempLongValue = 0;
        if (IsRunning())
        {
            Stop();
        }
        stopWatch = new Stopwatch();
        stopWatch.Reset();
        stopWatch.Start();
    }
    /// <summary>
    /// Sets the elapsed time to zero and keeps running. A stopped or never-started unit is left
    /// unchanged.
    /// </summary>
    public void Reset()
    {
        if (IsRunning())
        {
            stopWatch.Reset();
        }
    }

    public void Start()
    {
        if (stopWatch != null && !stopWatch.IsRunning)
        {
            stopWatch.Start();
        }
    }

    public bool IsLooping()
    {
        if (IsRunning() == false)
        {
            return false;
        }
        return _isLooping;
    }
    public void SetLoop(bool __isLoop)
    {
        _isLooping = __isLoop;
        if (_isLooping)
        {
            ++_loopId;
            UnityThread.DoStartCoroutine(IELoop(_loopId));
        }
    }

    private IEnumerator IELoop(int __loopId)
    {
        WaitForSeconds wfs = YieldCache.WaitForSeconds(0.5f);
        // The loop ends when a later SetLoop(true) has taken over, the stopwatch has stopped,
        // looping has been switched off, or no action remains.
        while (__loopId == _loopId && stopWatch != null && stopWatch.IsRunning && _isLooping && _listLoopAction != null && _listLoopAction.Count > 0)
        {
            int iLoopCnt = _listLoopAction.Count;
            // The count is taken before the pass, so actions added by a callback wait for the next
            // pass. The index check skips slots removed during the pass.
            for(int i = 0, iCnt = iLoopCnt; i < iCnt; ++i)
            {
                if(i <  _listLoopAction.Count && _listLoopAction[i] != null && !_listLoopAction[i].Equals(null))
                {
                    _listLoopAction[i].Invoke(GetTotalTime() * 0.001f);
                }
            }
            yield return wfs;
        }
        // Only the coroutine that still owns the token resets state, clearing the actions and
        // stopping the stopwatch.
        if (__loopId == _loopId)
        {
            _isLooping = false;
            _listLoopAction.Clear();
            Stop();
        }
    }

    public bool IsRunning()
    {
        if (stopWatch != null && stopWatch.IsRunning)
        {
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Returns the milliseconds since the previous call, or since StartNew. With readings of 1500
    /// and then 2300 it returns 1500 and then 800. With no stopwatch it logs an error and returns
    /// 0.
    /// </summary>
    public long GetGapTime()
    {
        if (stopWatch == null)
        {
            Debug.LogError("not running. stopwatch.");
            return 0;
        }
        if (_isUseDebugLog)
        {
            Debug.Log("stopWatch.ElapsedMilliseconds:" + stopWatch.ElapsedMilliseconds);
            Debug.Log("_lPrevReturnedMilliseconds:" + _lPrevElapsedMilliseconds);
        }
        _tempLongValue = stopWatch.ElapsedMilliseconds - _lPrevElapsedMilliseconds;
        if (_isUseDebugLog)
        {
            Debug.Log("_tempLongValue: " + _tempLongValue);
        }
        _lPrevElapsedMilliseconds = stopWatch.ElapsedMilliseconds;
        return _tempLongValue;
    }

    public long GetTotalTime()
    {
        if (stopWatch == null)
        {
            Debug.LogError("not running. stopwatch.");
            return 0;
        }
        return stopWatch.ElapsedMilliseconds;
    }

    public void Stop()
    {
        if (stopWatch != null)
        {
            stopWatch.Stop();
            stopWatch = null;
        }
    }
}
