/*
 * Hands out shared yield instructions, so coroutines reuse one object per wait instead of
 * allocating a new one each time. WaitForSeconds keeps one instance per distinct duration in a
 * dictionary, created on the first request for it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Yield Optimization
/// - New를 이용한 가비지를 줄이기위한 클래스
/// </summary>
internal static class YieldCache
{
    public static readonly WaitForEndOfFrame WaitForEndOfFrame = new WaitForEndOfFrame();
    public static readonly WaitForFixedUpdate WaitForFixedUpdate = new WaitForFixedUpdate();
    private static readonly Dictionary<float, WaitForSeconds> m_TimeOffset = new Dictionary<float, WaitForSeconds>(new FloatComparer());
    public static WaitForSeconds WaitForSeconds(float seconds)
    {
        WaitForSeconds wfs;
        if (!m_TimeOffset.TryGetValue(seconds, out wfs))
        {
            wfs = new WaitForSeconds(seconds);
            m_TimeOffset.Add(seconds, wfs);
        }
        return wfs;
    }
    class FloatComparer : IEqualityComparer<float>
    {
        /// <summary>
        /// Uses exact float equality, so 1.0f and 0.9999999f get separate cached instances.
        /// </summary>
        public bool Equals(float x, float y) { return x.Equals(y); }
        public int GetHashCode(float obj) { return obj.GetHashCode(); }
    }
}
