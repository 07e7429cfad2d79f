using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the child prefabs listed in the inspector under their parents when it wakes, so
/// subclasses and other scripts read the instances from listChildPrefabModel.
/// </summary>
public class ChildPrefabSystem : MonoBehaviour
{
	[System.Serializable]
	public class ChildPrefabModel
	{
		public GameObject	refPrefab;
		public Transform	trsParent;
		public bool			bCreateOnAwake = true;
		[System.NonSerialized]
		public GameObject	prefabInstance;

		/// <summary>
		/// Makes the instance once; later calls return the one already made.
		/// </summary>
		public GameObject DoCreate()
		{
			if (prefabInstance == null && refPrefab != null)
			{
				prefabInstance = (GameObject)Object.Instantiate(refPrefab, trsParent);
				prefabInstance.name = refPrefab.name;
				prefabInstance.transform.localPosition = Vector3.zero;
				prefabInstance.transform.localScale = Vector3.one;
			}
			return prefabInstance;
		}

		public void DoDestroy()
		{
			if (prefabInstance != null)
			{
				Object.Destroy(prefabInstance);
				prefabInstance = null;
			}
		}

		public T CreateInstance<T>() where T : Component
		{
			GameObject go = DoCreate();
			if (go == null)
			{
				return null;
			}
			return go.GetComponent<T>();
		}
	}

	public List<ChildPrefabModel> listChildPrefabModel = new List<ChildPrefabModel>();

	protected virtual void Awake()
	{
		for (int i = 0; i < listChildPrefabModel.Count; i++)
		{
			if (listChildPrefabModel[i].bCreateOnAwake)
			{
				listChildPrefabModel[i].DoCreate();
			}
		}
	}
}
