/*
 * Keeps named stopwatches in one shared registry so callers can time spans, measure intervals and
 * run periodic callbacks by a string id. Every public method resolves the id through GetUnit,
 * which creates a fresh, unstarted unit on first use. A misspelled id therefore quietly makes a
 * new stopwatch. IsRunning and Remove check the dictionary directly, so they never create one.
 * Loop actions are stored on the unit itself, and a unit stops its stopwatch when its loop ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class StopWatchManager : syviTia.Singleton<StopWatchManager>
{
    public bool isUseDebugLog;

    /// <summary>
    /// Map from id to unit. Entries leave it only through Remove.
    /// </summary>
    public Dictionary<string, StopWatchUnit> dicStopwatch;

    protected override void Init()
    {
        dicStopwatch = new Dictionary<string, StopWatchUnit>();
    }

    #region get


    private StopWatchUnit GetUnit(string __id)
    {
        if (dicStopwatch.ContainsKey(__id))
        {
            return dicStopwatch[__id];
        }
        else
        {
            // A new unit takes the current isUseDebugLog value, so changing the flag later does
            // not reach units that already exist.
            dicStopwatch.Add(__id, new StopWatchUnit(isUseDebugLog));
            return dicStopwatch[__id];
        }
    }
    #endregion

    public bool IsLooping(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        if (unit.IsRunning() == false)
        {
            return false;
        }
        return unit.IsLooping();
    }

    /// <summary>
    /// Starts the stopwatch if needed, then adds the action only once. A loop coroutine starts only
    /// when none is active, so a second action on a running loop simply joins the next half-second
    /// pass.
    /// </summary>
    public void AddLoop(string __id, Action<float> __action)
    {
        
        StopWatchUnit unit = GetUnit(__id);
        if (unit.IsRunning() == false)
        {
            unit.StartNew();
        }
        if(unit.getLoopActions.Contains(__action) == false)
        {
            unit.getLoopActions.Add(__action);
            if(unit.IsLooping() == false)
            {
                unit.SetLoop(true);
            }
        }
    }

    public void RemoveLoop(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        // Turning the loop off also clears the unit's actions and stops its stopwatch the next
        // time the loop coroutine wakes.
        unit.SetLoop(false);
    }

    public void RemoveLoop(string __id, Action<float> __action)
    {
        StopWatchUnit unit = GetUnit(__id);
        if(unit.getLoopActions.Contains(__action) == true)
        {
            unit.getLoopActions.Remove(__action);
            if(unit.IsLooping() == true)
            {
                // When the last action is removed, the loop is switched off, which in turn stops
                // this id's stopwatch.
                if(unit.getLoopActions.Count <= 0)
                {
                    unit.SetLoop(false);

                }
            }
        }
    }

    public void Reset(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        unit.Reset();
    }

    public void Start(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        unit.Start();
    }

    public void StartNew(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        unit.StartNew();
    }

    public bool IsRunning(string __id)
    {
        if (dicStopwatch.ContainsKey(__id))
        {
            StopWatchUnit unit = GetUnit(__id);
            return unit.IsRunning();
        }
        return false;
    }

    public void Remove(string __id)
    {
        if (dicStopwatch.ContainsKey(__id))
        {
            // Stopping first makes any loop coroutine of this unit end on its next pass.
            dicStopwatch[__id].Stop();
            dicStopwatch.Remove(__id);
        }
    }
    public long GetGapTimeMilliseconds(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        return unit.GetGapTime();
    }

    public float GetGapTimeSeconds(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        // Converts milliseconds to seconds, so a gap of 800 ms gives 0.8.
        return unit.GetGapTime() * 0.001f;
    }

    public long GetTotalPlayedTime(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        return unit.GetTotalTime();
    }

    public float GetTotalPlayedTimeSeconds(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        return unit.GetTotalTime() * 0.001f;
    }


    /// <summary>
    /// Stops and drops the unit's Stopwatch but keeps the entry, so Start on this id does nothing
    /// until StartNew is called.
    /// </summary>
    private void Stop(string __id)
    {
        StopWatchUnit unit = GetUnit(__id);
        unit.Stop();
    }
}
