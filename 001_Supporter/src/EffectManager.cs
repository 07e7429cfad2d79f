/*
 * Clones lobby channel effect prefabs on request and sets a looping Spine animation on channel
 * buttons. Instance is assigned in Start, so it stays null until this component's first Start has
 * run.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public enum LOBBY_CHANNEL_EDGE
	{
		TYPE_ALLIN = 0,	
		TYPE_ANTE,	
		TYPE_BIG,
		TYPE_TURBO,		
	};

	private static EffectManager _instance = null;
	public static EffectManager Instance { get { return _instance; } }

	void Start()
	{
		_instance = this;
	}

	public GameObject _refLobby_Chanel;       
	public GameObject _refLobby_Chanel_Lock;  
	public GameObject _refLobby_Chanel_ReEntry;


	public GameObject GetLobbyChannelEnge(LOBBY_CHANNEL_EDGE type)
	{
		// The array is indexed by the enum value, so its order must match LOBBY_CHANNEL_EDGE:
		// TYPE_ALLIN 0 gives "btn_af" and TYPE_TURBO 3 gives "btn_turbo".
		string[] chennelAni = {"btn_af", "btn_ante", "btn_big", "btn_turbo"};

		var effect = GetEffect(_refLobby_Chanel);

        if( null != effect )
        {
            var goSkeletonAni = effect.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();

            if( null != goSkeletonAni )
            {
                int __type = (int)type;
                string strAni = chennelAni[__type];

                goSkeletonAni.loop = true;
                goSkeletonAni.AnimationName = strAni;
            }
        }

        return effect;
	}

	public GameObject GetLobbyChannelLock()
	{
		return GetEffect( _refLobby_Chanel_Lock );
	}

	public GameObject GetLobbyChannelReEntry()
	{
		return GetEffect(_refLobby_Chanel_ReEntry);
	}

	private GameObject GetEffect(GameObject __refObj)
	{
		Debug.Log("EffectManager::GetEffect __refObj");

		// Any exception from Instantiate becomes a null return, so every caller must null-check
		// the clone.
		try
		{
			return Instantiate(__refObj) as GameObject;	
        }
		catch
		{
			return null;
		}
	}
}
