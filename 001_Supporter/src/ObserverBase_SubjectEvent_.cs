using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A singleton that holds a list of receiver objects, each added at most once. Subclasses decide
/// which receivers to notify.
/// </summary>
public abstract class ObserverBase<TSender, TReceiver> : ClassSingleton<TSender> where TSender : new() {

    protected List<TReceiver> _listObserverItem;

    public abstract void Execute();

    public bool isExist
    {
        // This throws if it is called before Init has created the list.
        get { return _listObserverItem.Count > 0; }
    }

    protected override void Init()
    {
        base.Init();
        
        _listObserverItem = new List<TReceiver>();
    }

    // Attach (add) an item to the observer list
    public void Attach(TReceiver item) {
        // Only attach items that are not already attached
        if (!_listObserverItem.Contains(item))
        {
            // add item to list of items
            _listObserverItem.Add(item);
        }
    }

	/// <summary>
	/// Adds the item at the front, so it is handled last by code that takes the end of the list,
	/// such as the escape key.
	/// </summary>
	public void Insert(TReceiver item) {
		// Only attach items that are not already attached
		if (!_listObserverItem.Contains(item))
		{
			// add item to list of items
			_listObserverItem.Insert(0, item);
		}
	}

    // Try to detach (remove) an item
    public void Detach(TReceiver __item) {
        if( _listObserverItem.Count <= 0)
            return;

        // only proceed if the item we are detaching
        // is currently in the list of observers
        if (_listObserverItem.Contains(__item))
        {
            // remove the item from the list
            _listObserverItem.Remove(__item);
        }
    }

    public void DetachAll()
    {
        _listObserverItem.Clear();
        _listObserverItem = new List<TReceiver>();
    }
}

/// <summary>
/// A singleton that holds a list of delegates, each added at most once. Every non-null delegate is
/// called with the same parameter, in list order.
/// </summary>
public abstract class ObserverBaseParam<TSender, TParam> : ClassSingleton<TSender> where TSender : new()
{
    public delegate void IReceiver(TParam __tParam);

    protected List<IReceiver> _listReceiver;

    public bool isExist
    {
        get { return _listReceiver.Count > 0; }
    }

    protected override void Init()
    {
        base.Init();
        
        _listReceiver = new List<IReceiver>();
    }

    // Attach (add) an item to the observer list
    public void Attach(IReceiver item) {
        // Only attach items that are not already attached
        if (!_listReceiver.Contains(item))
        {
            // add item to list of items
            _listReceiver.Add(item);
        }
    }

	public void Insert(IReceiver item) {
		// Only attach items that are not already attached
		if (!_listReceiver.Contains(item))
		{
			// add item to list of items
			_listReceiver.Insert(0, item);
		}
	}

    // Try to detach (remove) an item
    public void Detach(IReceiver __item) {
        if( _listReceiver.Count <= 0)
            return;

        // only proceed if the item we are detaching
        // is currently in the list of observers
        if (_listReceiver.Contains(__item))
        {
            // remove the item from the list
            _listReceiver.Remove(__item);
        }
    }

    public void DetachAll()
    {
        _listReceiver.Clear();
        _listReceiver = new List<IReceiver>();
    }	

    /// <summary>
    /// Null entries are removed as they are found. After a removal, the ++i together with the
    /// loop's own increment skips the element that moved into the slot.
    /// </summary>
    public virtual void Execute(TParam __tParam)
    {
        for(int i=0; i < _listReceiver.Count; ++i)
            if(_listReceiver[i] == null)
            {
                _listReceiver.Remove(_listReceiver[i]);
                ++i;    
            }
            else
				_listReceiver[i].Invoke(__tParam);
    }
}
