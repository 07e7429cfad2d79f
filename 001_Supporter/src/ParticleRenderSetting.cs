/*
 * Applies a sorting order and a render-queue offset to the Renderers under this object, which are
 * collected recursively in Awake unless a list was serialized. OnEnable applies the settings once,
 * guarded by isSort, and SetSort clears that guard and reruns both steps with new values.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleRenderSetting : MonoBehaviour
{
	public bool isSort = false;
	public int sortingOrder = 0;
    public int renderQueue = 0;
    public int oldRenderQueue = 0;
    [SerializeField]
    private List<Renderer> arrPaticleSystem = null;
	private void OnDestroy()
	{
		if( null != arrPaticleSystem )
		{
			arrPaticleSystem.Clear();
			arrPaticleSystem = null;
		}
	}

	private void Awake()
    {
		if( null == arrPaticleSystem || arrPaticleSystem.Count == 0 )
		{
			arrPaticleSystem = new List<Renderer>();
			FindChild( gameObject.transform );
		}
    }

	private void FindChild(Transform tf)
	{
		for (int i = 0; i < tf.childCount; ++i)
		{
			Renderer childRenderer = tf.GetChild(i).GetComponent<Renderer>();
			if (childRenderer != null)
				arrPaticleSystem.Add(childRenderer);
			FindChild(tf.GetChild(i));
		}
	}

	private void OnEnable()
	{
		if (isSort)
			return;
		if( null != arrPaticleSystem )
		{
			for( int i=0; i<arrPaticleSystem.Count; ++i )
			{
				Renderer render = arrPaticleSystem[i];
			    // Only positive sorting orders are written; zero or negative leaves each
			    // renderer's own value.
			    if( sortingOrder > 0 )
			    {
				    render.sortingOrder = sortingOrder;
			    }
			    if( renderQueue != 0 || oldRenderQueue != 0 )
			    {
				    Material[] materials = render.materials;
				    for( int j=0; j<materials.Length; ++j )
				    {
                        // The previous offset is removed before the new one is added, so changes
                        // shift from the original queue instead of stacking. Example: 3000 with
                        // offset 5 becomes 3005, then SetSort with 2 gives 3000 and then 3002.
                        if( oldRenderQueue != 0 )
					        materials[j].renderQueue -= oldRenderQueue;
					    materials[j].renderQueue += renderQueue;
				    }
			    }
			}
		}
		oldRenderQueue = renderQueue;
		isSort = true;
	}

	public void SetSort(int sortingOrder, int renderQueue = 0)
	{
		isSort = false;
		this.sortingOrder = sortingOrder;
		this.renderQueue = renderQueue;
		Awake();
		OnEnable();
	}
}
