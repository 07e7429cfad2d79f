// Stand-in for NGUI's EventDelegate: a callback or a (target, method name) pair called by reflection, with parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// A parameter here holds only a fixed value. NGUI's parameter can also read a field or
	/// property of a bound object each time it runs.
	/// </summary>
	public class Parameter
	{
		public object value;
		public Type expectedType = typeof(void);

		public Parameter() { }

		public Parameter(object val)
		{
			value = val;
		}
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public bool oneShot;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		if (target != null && !string.IsNullOrEmpty(methodName))
		{
			for (Type t = target.GetType(); t != null && mMethod == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName) { mMethod = m; break; }
				}
			}
		}
		mParameters = new Parameter[mMethod != null ? mMethod.GetParameters().Length : 0];
	}

	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null) mParameters = new Parameter[0];
			return mParameters;
		}
	}

	public bool isValid { get { return mCallback != null || (mTarget != null && mMethod != null); } }

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget == null || mMethod == null) return false;
		ParameterInfo[] infos = mMethod.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < infos.Length; ++i)
		{
			object v = (i < mParameters.Length && mParameters[i] != null) ? mParameters[i].value : null;
			Type pt = infos[i].ParameterType;
			if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
			else if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, pt);
			args[i] = v;
		}
		mMethod.Invoke(mMethod.IsStatic ? null : mTarget, args);
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback cb)
		{
			if (mCallback != null) return mCallback.Equals(cb);
			return cb.Target == (object)mTarget && cb.Method.Name == mMethodName;
		}
		if (obj is EventDelegate del)
		{
			if (mCallback != null && del.mCallback != null) return mCallback.Equals(del.mCallback);
			if (mCallback != null || del.mCallback != null) return false;
			return (object)mTarget == del.mTarget && mMethodName == del.mMethodName;
		}
		return false;
	}

	public override int GetHashCode()
	{
		return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count;)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		Add(list, ev, ev != null && ev.oneShot);
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
		ev.oneShot = oneShot;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Equals(ev))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
