/*
 * Routes event objects to handlers registered by event type. AddHandler wraps each delegate in an
 * EventHandler<T> and files it under typeof(T). ExecuteEvent looks up the event's exact runtime
 * type and calls every handler in that list, and RemoveHandler shuts matching wrappers down and
 * drops the type key once its list is empty. Lookup uses GetType, so handlers registered for a
 * base type or interface are not called for derived events.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventDispatcher
{
	public bool isUseOnGUIHelper = false;
	public bool isUseDebugLog = false;

	public delegate void EventDelegate<TEvent>(TEvent __tEvent);

	/// <summary>
	/// A null event throws at GetType before any lookup; an event type with no handlers just
	/// returns.
	/// </summary>
	public void ExecuteEvent(object __event)
	{
		System.Type type = __event.GetType();
		List<EventHandlerBase> listEventHandlerBase;

		if (!_dicEventHandler.TryGetValue(type, out listEventHandlerBase))
		{
			if (isUseDebugLog)
			{
				Debug.LogWarning("[EventDispatcher.ExecuteEvent]none Handler:" + type);
			}
			return;
		}

		if (listEventHandlerBase == null)
		{
			if (isUseDebugLog)
			{
				Debug.LogError("[EventDispatcher.ExecuteEvent]listEventHandler is null.");
			}
			return;
		}
		EventHandlerBase[] arrEventHandlerBase = listEventHandlerBase.ToArray();
		int iLength = arrEventHandlerBase.Length;
		// Dispatch walks a copy taken before the loop; handlers removed during dispatch are skipped
		// and handlers added during dispatch are not called until the next event.
		for (int i = 0; i < iLength; ++i)
		{
			if (listEventHandlerBase.Contains(arrEventHandlerBase[i]))
			{
				arrEventHandlerBase[i].ExecuteEvent(__event);
			}
		}
		if (isUseDebugLog)
		{
			Debug.Log("[EventDispatcher.AddHandler] event executed:" + type.Name + ", count:" + iLength);
		}
	}


	/// <summary>
	/// The first handler for a type creates its list, and later ones are appended in registration
	/// order, which is the order ExecuteEvent calls them in.
	/// </summary>
	public void AddHandler<TEventType>(EventDelegate<TEventType> __event)
	{
		System.Type type = typeof(TEventType);

		List<EventHandlerBase> listEventHandlerBase;
		if (!_dicEventHandler.TryGetValue(type, out listEventHandlerBase))
		{
			_dicEventHandler[type] = new List<EventHandlerBase>()
			{
				new EventHandler<TEventType>(__event)
			};
			OnAddedHandler(type);
		}
		else
		{
			int iLenght = listEventHandlerBase.Count;
			for (int i = 0; i < iLenght; ++i)
			{
				// Duplicates are detected by method and target instance, so two delegates to the same
				// method on different instances count as separate registrations.
				if (listEventHandlerBase[i].IsHasEvent(__event))
				{
					if (isUseDebugLog)
					{
						Debug.LogWarning("[EventDispatcher.AddHandler]is already exist event : " + type.Name);
					}
					return;
				}
			}
			listEventHandlerBase.Add(new EventHandler<TEventType>(__event));
			OnAddedHandler(type);
		}
	}

	private void OnAddedHandler(System.Type type)
	{
		if (isUseDebugLog)
		{
			Debug.Log("[EventDispatcher.AddHandler] event added:" + type.Name);
		}
	}

	public virtual void RemoveHandler<TEventType>(EventDelegate<TEventType> __event)
	{
		System.Type type = typeof(TEventType);
		if (!_dicEventHandler.ContainsKey(type))
		{
			if (isUseDebugLog)
			{
				Debug.LogError("[EventDispatcher.RemoveHandler]none event:" + type.Name);
			}
			return;
		}

		List<EventHandlerBase> listEventHandlerBase = _dicEventHandler[type];
		if(listEventHandlerBase == null)
		{
			if (isUseDebugLog)
			{
				Debug.LogError("[EventDispatcher.RemoveHandler]listEventHandlerBase is null");
			}
		}
		bool bIsFound = false;
		// Walking backwards keeps indexes valid while entries are removed, and every matching
		// entry is removed, not only the first.
		for (int i = listEventHandlerBase.Count - 1; i >= 0; --i)
		{
			if (listEventHandlerBase[i].IsHasEvent(__event))
			{
				if (isUseDebugLog)
				{
					Debug.Log("[EventDispatcher.RemoveHandler] event removed: " + type.Name);
				}
				// Shutdown clears the wrapper's delegate, so a reference to it held elsewhere no
				// longer matches in IsHasEvent.
				listEventHandlerBase[i].Shutdown();
				listEventHandlerBase.Remove(listEventHandlerBase[i]);
				bIsFound = true;
			}
		}

		if (!bIsFound && isUseDebugLog)
		{
			Debug.LogError("[EventDispatcher.RemoveHandler]this event is not registered:" + type.Name);
		}

		// Dropping the empty list is what lets IsExist report false once the last handler for a
		// type is gone.
		if (listEventHandlerBase.Count == 0)
		{
			_dicEventHandler.Remove(typeof(TEventType));
		}
	}

    /// <summary>
    /// True only while at least one handler is registered for this exact type, since empty lists
    /// are removed.
    /// </summary>
    public bool IsExist(System.Type __type)
    {
        bool isExist = _dicEventHandler.ContainsKey(__type);
        if (isUseDebugLog)
        {
            Debug.Log("[EventDispatcher.IsExist]:" + isExist);
        }
        return isExist;
    }

    public abstract class EventHandlerBase
	{
		public abstract System.Type getEventType
		{
			get;
		}
		public abstract void ExecuteEvent(object objParameterData);
		public abstract bool IsHasEvent(System.Delegate __delegate);
		public abstract void Shutdown();
	}

	/// <summary>
	/// Holds one delegate for one event type; ExecuteEvent checks the event's type before casting.
	/// </summary>
	public class EventHandler<TEventType> : EventHandlerBase
	{
		private EventDelegate<TEventType> OnExecuteEvent;

		public EventHandler(EventDelegate<TEventType> __onExecuteEvent)
		{
			this.OnExecuteEvent = __onExecuteEvent;
		}

		public override System.Type getEventType
		{
			get
			{
				return typeof(TEventType);
			}
		}

		/// <summary>
		/// Compares both the method and the target instance.
		/// </summary>
		public override bool IsHasEvent(System.Delegate t)
		{
			if (t == null) return false;
			if (t.Method == null) return false;

			if (this.OnExecuteEvent == null) return false;
			if (t.Method == this.OnExecuteEvent.Method && ReferenceEquals(t.Target, this.OnExecuteEvent.Target)) return true;
			return false;
		}

		/// <summary>
		/// Accepts only an object whose runtime type equals TEventType exactly; null or any other
		/// type, subclasses included, throws instead of being ignored.
		/// </summary>
		public override void ExecuteEvent(object __objParameterData)
		{
			if (__objParameterData == null)
			{
				throw new System.Exception("event is null");
			}
			else
			{
				if (getEventType.Equals(__objParameterData.GetType()))
				{
					this.OnExecuteEvent((TEventType)__objParameterData);
				}
				else throw new System.Exception(string.Format("[{0}] event doesn't matched with {1}", __objParameterData.GetType().Name, getEventType.ToString()));
			}
		}

		public override void Shutdown()
		{
			this.OnExecuteEvent = null;
		}

	}

	/// <summary>
	/// Keyed by event type, with each list holding wrappers in registration order; it is protected,
	/// so derived dispatchers can read and change it directly.
	/// </summary>
	protected Dictionary<System.Type, List<EventHandlerBase>> _dicEventHandler = new Dictionary<System.Type, List<EventHandlerBase>>();
}
