/*
 * On first enable, collects the ControllerBase found under each instantiated child prefab and that
 * controller's viewBase, then hands every non-null view a reference to this manager. GetView
 * returns the first view of the requested type, or null if none matches. GetControlllers passes a
 * scene manager object to every controller before returning the list, and both lookups rely on
 * OnEnable having built the lists first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewManager : ChildPrefabSystem {
    List<ViewBase> _viewBases;
    List<ControllerBase> _controllerBases;

    void OnEnable()
    {
        // Both lists start null, so they are built once; later enables reuse them.
        if(_viewBases == null && _controllerBases == null)
        {
            _viewBases = new List<ViewBase>();
            _controllerBases = new List<ControllerBase>();
            for (int i = 0; i < listChildPrefabModel.Count; i++)
            {
                if (null == listChildPrefabModel[i].prefabInstance)
                    continue;

                ControllerBase controllerBase = listChildPrefabModel[i].prefabInstance.GetComponentInChildren<ControllerBase>();

                if(_controllerBases != null)
                {
                    _controllerBases.Add(controllerBase);
                }
                if( _viewBases != null)
                {
                    _viewBases.Add(controllerBase.viewBase);
                }
            }

            for (int i = 0; i < _viewBases.Count; ++i)
            {
                if (_viewBases[i] == null)
                    continue;

                _viewBases[i].SetRootViewManager(this);
            }
        }
    }

    public T GetView<T>() where T : ViewBase
    {
        for (int i = 0; i < _viewBases.Count; i++)
        {
            if (_viewBases[i] is T)
            {
                return _viewBases[i] as T;
            }
        }

        return null;
    }

    public List<ControllerBase> GetControlllers(GameObject sceneManager)
    {
        for(int i = 0; i < _controllerBases.Count; i++)
        {
            _controllerBases[i].InitWithSceneManager(sceneManager);
        }
        return _controllerBases;
    }
}
