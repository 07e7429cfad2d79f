/*
 * Keeps the listed renderers drawn just after an NGUI widget: on each widget render, every
 * renderer's material queue becomes the widget material's queue plus iRenderQueueAddForce. For
 * example, 3000 with the default 1 gives 3001.
 */
using UnityEngine;

public class ParticleRenderQueueSetter : MonoBehaviour
{
	public int iRenderQueueAddForce = 1;
    [SerializeField]
    private Renderer[] arrRenderer;

    private UIWidget _widget;

    void Awake()
    {
        _widget = GetComponent<UIWidget>();
        if (_widget == null)
        {
            Debug.LogError("UIWidget is null.");
            return;
        }

        _widget.onRender += OnRenderCallback;
    }

	void OnRenderCallback(Material mat)
	{
		int renderQueue = mat.renderQueue + iRenderQueueAddForce;

        for (int i=0; i<arrRenderer.Length; ++i)
        {
            arrRenderer[i].material.renderQueue = renderQueue;
        }    
	}
}
