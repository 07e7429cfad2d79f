/*
 * Shows the first iActivatedObjectCount entries of a serialized GameObject array and hides the
 * rest. Awake applies the count once, and ActiveNextObject or Set change the count and reapply it.
 */
using UnityEngine;

public class UISerializeObject : MonoBehaviour

{
    [SerializeField]
    public int iActivatedObjectCount;

    [SerializeField]
    private GameObject[] _arrGoSerializedObject;

    private void Awake()
    {
        // Without the array nothing can be toggled, so the first refresh is skipped.
        if(_arrGoSerializedObject == null)
        {
            Debug.LogError("_arrGoSerializedObject is null. gameObjectName: " + gameObject.name);
            return;
        }
            
        RefreshActiveState();
    }

    public void RefreshActiveState()
    {
        for(int i = 0; i < _arrGoSerializedObject.Length; ++i)
        {
            // Example: with a count of 2 and four objects, indices 0 and 1 are shown and 2 and 3
            // are hidden.
            _arrGoSerializedObject[i].SetActive(i < iActivatedObjectCount);
        }
    }

    public void ActiveNextObject()
    {
        // The count cycles from 0 up to Length and then back to 0, so with three objects it goes
        // 0, 1, 2, 3, 0.
        iActivatedObjectCount = (iActivatedObjectCount < _arrGoSerializedObject.Length) ? ++iActivatedObjectCount : 0;
        RefreshActiveState();
    }

    public void Set(int __iActiveCount)
    {
        // The value is not clamped, so a negative count hides everything and a count above Length
        // shows everything.
        iActivatedObjectCount = __iActiveCount;
        RefreshActiveState();
    }
}
