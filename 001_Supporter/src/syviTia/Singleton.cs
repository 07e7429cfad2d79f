using UnityEngine;


//singleton pattern
//doesn't apply to sub class of MonoBehavior class
namespace syviTia {
	/// <summary>
	/// A lazy singleton for plain classes built with new(). Init runs once, right after
	/// construction. There is no locking, so first use must happen on one thread.
	/// </summary>
	public abstract class Singleton<T> where T : Singleton<T>, new() {
	
		protected static T _instance = null;

		public static T Instance() {

			if (_instance == null) {
				_instance = new T ();
				_instance.Init ();
			}

			return _instance;
		}

		protected virtual void Init(){}
		/// <summary>
		/// Destroy does not clear _instance, so a later Instance() call returns the same object.
		/// </summary>
		public virtual void Destroy(){}


	}

}
