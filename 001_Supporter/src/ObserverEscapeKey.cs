/*
 * Polls the Escape key whenever the UnityThread loop calls OnUpdateEscapeKey. A press goes to the
 * last receiver in the list, which is the most recently attached one unless Insert placed an item
 * at the front.
 */
using UnityEngine;

public class ObserverEscapeKey : ObserverBase<ObserverEscapeKey, IEscapeKey>
{
    public static bool IsEscapeKeyClicked = false;

	protected override void Init()
    {
        base.Init();

		UnityThread.AddLoopThread(OnUpdateEscapeKey);
    }

	public void OnUpdateEscapeKey()
	{
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			Execute();
		}
	}

    public override void Execute()
    {
		Debug.Log("SceneLoadingUI.Instance.IsLoading() " + Singleton<SceneLoadingUI>.Instance.IsLoading());
		// Skipped while reconnecting, changing tables or loading a scene; IsEscapeKeyClicked is
		// true only during the handler call.
		if(isExist && 
			!ReconnectBase.isReconnecting &&
			!GameManager.Instance.isOnChangeTable &&
			!Singleton<SceneLoadingUI>.Instance.IsLoading())
        {
            Singleton<AudioManager>.Instance.EFFECT.Play(global::AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON, 0, 0f);
            ObserverEscapeKey.IsEscapeKeyClicked = true;
            _listObserverItem[_listObserverItem.Count - 1].RunEscapeKeyEvent();
            ObserverEscapeKey.IsEscapeKeyClicked = false;
        }
		else
		{
			Debug.Log("EscapeKey Event is none");
		}
    }
}
