using UnityEngine;
using System.Collections.Generic;


public static class SearchByTag {

	/// <summary>
	/// Returns matching descendants depth-first, not including __parent.
	/// </summary>
	public static List<GameObject> FindObjectsWithTag(Transform __parent, string __tag)
	{
		List<GameObject> list = new List<GameObject>();
		// get all child objects
		for(int i = 0; i < __parent.childCount; ++i)
		{
			Transform child = __parent.GetChild(i);
			// test child object
			if(child.tag == __tag)
			{
				// pass the child object to caller
				list.Add(child.gameObject);
			}

			// test recursively to subchildren if any child objects
			if(child.childCount > 0)
			{
				list.AddRange(FindObjectsWithTag(child, __tag));
			}
		}

		return list;
	}
}
