/*
 * A singleton event hub that keeps an ordered list of receiver delegates and calls each one with
 * the event and a parameter in Execute. Attach appends a delegate and Insert puts it first; both
 * skip a delegate already in the list. Init creates the list and DetachAll replaces it, so Init
 * must run before any other member is used.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ObserverBaseEvent<TSender, TEvent> : ClassSingleton<TSender> where TSender : new()
{
	public delegate void IReceiver(TEvent __event, object __tParam);

	protected List<IReceiver> _listReceiver;

	public bool isExist
	{
		get
		{
			return 0 < _listReceiver.Count;
		}
	}

	protected override void Init()
	{
		base.Init();

		_listReceiver = new List<IReceiver>();
	}

	public void Attach(IReceiver item)
	{
		if (_listReceiver.Contains(item) == false)
		{
			_listReceiver.Add(item);
		}
	}

	// Attach(item) 이후 추가된 Item은 Execute Order의 선행된다.
	public void Insert(IReceiver item)
	{
		if (_listReceiver.Contains(item) == false)
		{
			_listReceiver.Insert(0, item);
		}
	}

	public void Detach(IReceiver __item)
	{
		if (_listReceiver.Count <= 0)
		{
			return;
		}

		if (_listReceiver.Contains(__item))
		{
			_listReceiver.Remove(__item);
		}
	}

	public void DetachAll()
	{
		_listReceiver.Clear();
		_listReceiver = new List<IReceiver>();
	}

	public virtual void Execute(TEvent __tEvent, object __tParam)
	{
		for (int i = 0; i < _listReceiver.Count; ++i)
		{
			if (_listReceiver[i] == null)
			{
				_listReceiver.Remove(_listReceiver[i]);
				// Removal shifts later receivers down by one, so the index steps back to check the
				// receiver that moved into this slot.
				--i;
			}
			else
			{
				_listReceiver[i].Invoke(__tEvent, __tParam);
			}
		}
	}
}
