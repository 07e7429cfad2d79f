/*
 * Drives a row of tabs, each a TabObject that pairs a root transform with an on sprite and an off
 * sprite. Subclasses fill _arrTabGame from the inspector and implement SetEvent, Init and InitTab.
 * SetEvent and then Init run once in Start, while InitTab runs on every enable. Under Unity's call
 * order the first OnEnable comes before Start, so the first InitTab runs before SetEvent and Init.
 */
using System;
using UnityEngine;

public abstract class BaseTabType : MonoBehaviour
{
    [Serializable]
    public class TabObject
    {
        [SerializeField]
        private Transform _tf;

        [SerializeField]
        private GameObject _sprON;

        [SerializeField]
        private GameObject _sprOFF;

        public Action<GameObject, GameObject, Transform> OnEvent;
     
        public void InitSnab()
        {
            _sprON.GetComponent<UISprite>().MakePixelPerfect();
            _sprOFF.GetComponent<UISprite>().MakePixelPerfect();
        }

        /// <summary>
        /// Exactly one of the two sprites is active afterward. OnEvent fires only when switching
        /// on, and it receives the on sprite, the off sprite and the root.
        /// </summary>
        public void OnOffSprite(bool b)
        {
            _sprON.SetActive(b);
            _sprOFF.SetActive(!b);

            if (null != OnEvent)
            {
                if(b == true)
                {
                    OnEvent(_sprON, _sprOFF, _tf);
                }
            }
        }

        public void SetUIEventTrigger(EventDelegate.Callback callBack)
        {
             // Each call adds another UIEventTrigger to the root, so registering twice makes the
             // callback fire twice per press.
             UIEventTrigger trigger = _tf.gameObject.AddComponent<UIEventTrigger>();
             if (null != trigger)
             {
                EventDelegate.Add(trigger.onPress, callBack);
             }
        }

        public UnityEngine.Vector3 GetRootPos()
        {
            return _tf.localPosition;
        }

        public  GameObject GetSprOn()
        {
            return _sprON;
        }
    }

    [SerializeField]
    protected TabObject[] _arrTabGame;

    protected abstract void Init();
    protected abstract void SetEvent();
    protected abstract void InitTab();

    protected virtual void Start()
    {
        SetEvent();
        Init();
    }

    protected virtual void OnEnable()
    {
        InitTab();
    }
}
