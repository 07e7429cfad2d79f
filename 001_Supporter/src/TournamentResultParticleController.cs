/*
 * Passes the result case to the TournamentResultParticle on the first child prefab instance in the
 * inherited listChildPrefabModel; if that list is null or empty, it only logs an error.
 */
using UnityEngine;

public class TournamentResultParticleController : ChildPrefabSystem 
{
	public void SetParticleActive(TournamentResultParticle.E_Case __eCase)
	{
        if (listChildPrefabModel != null && listChildPrefabModel.Count > 0)
        {
            TournamentResultParticle _instTournamentResultParticle = listChildPrefabModel[0].prefabInstance.GetComponent<TournamentResultParticle>();
            _instTournamentResultParticle.SetChildActive(__eCase);
        }
        else
            Debug.LogError("need child prefab. type:" + typeof(TournamentResultParticle).Name);
    }
}
