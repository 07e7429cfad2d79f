/*
 * Switches the result-screen particle effects on or off according to a result case. First place
 * turns on all the effects it touches. Second and third place turn off the nine glow, flare and
 * first shard effects and turn on the seven bubble, twinkle, light and later shard effects. A
 * place below third with a prize, or no prize, changes nothing, so the effects keep their current
 * state. NONE or any value outside the enum is only logged as an error.
 */
using UnityEngine;

public class TournamentResultParticle : MonoBehaviour 
{
	public enum E_Case//입상자 'CASE'는 구분되어 사용되기 때문에 N분위 이런형식은 추가함. 
	{
		/// <summary>
		/// NONE is -1, so the ranks count up from 0 after it; passing NONE reaches the default
		/// branch and logs an error.
		/// </summary>
		NONE = -1,
		
		RANK_1,
		RANK_2,
		RANK_3,
		RANK_3OVER_HAS_PRIZE,
		NON_PRIZE,
	}
	
	/// <summary>
	/// Set in the inspector; the first three cases call SetActive on these references, so they must
	/// be assigned.
	/// </summary>
	[SerializeField] private GameObject goTwinkle;
	[SerializeField] private GameObject goShards;
	[SerializeField] private GameObject goShards2;
	[SerializeField] private GameObject goTwinkle_;
	[SerializeField] private GameObject goLensflares;
	[SerializeField] private GameObject goBaseGlow;
	[SerializeField] private GameObject goBasePulse;
	[SerializeField] private GameObject goBaseRays;
	[SerializeField] private GameObject goBubbles;
	[SerializeField] private GameObject goBubbleFlares;
	[SerializeField] private GameObject goShards_;
	[SerializeField] private GameObject goShards2_;
	[SerializeField] private GameObject goTwinkles;
	[SerializeField] private GameObject goLightsPS;
	[SerializeField] private GameObject goBubbles_;
	[SerializeField] private GameObject goShards2__;
	
	public void SetChildActive(E_Case __eCase)
	{
		switch (__eCase)
		{
		case E_Case.RANK_1:
			goTwinkle.SetActive(true);
			goTwinkle.SetActive(true);
			goShards.SetActive(true);
			goShards2.SetActive(true);
			goTwinkle_.SetActive(true);
			goLensflares.SetActive(true);
			goBaseGlow.SetActive(true);
			goBasePulse.SetActive(true);
			goBaseRays.SetActive(true);
			goBubbles.SetActive(true);
			goBubbleFlares.SetActive(true);
			goShards2_.SetActive(true);
			goTwinkles.SetActive(true);
			goLightsPS.SetActive(true);
			goBubbles_.SetActive(true);
			goShards2__.SetActive(true);
			break;
		case E_Case.RANK_2:
			// Second and third place share this exact on/off pattern.
			goTwinkle.SetActive(false);
			goTwinkle.SetActive(false);
			goShards.SetActive(false);
			goShards2.SetActive(false);
			goTwinkle_.SetActive(false);
			goLensflares.SetActive(false);
			goBaseGlow.SetActive(false);
			goBasePulse.SetActive(false);
			goBaseRays.SetActive(false);
			
			goBubbles.SetActive(true);
			goBubbleFlares.SetActive(true);
			goShards2_.SetActive(true);
			goTwinkles.SetActive(true);
			goLightsPS.SetActive(true);
			goBubbles_.SetActive(true);
			goShards2__.SetActive(true);
			break;
		case E_Case.RANK_3:
			goTwinkle.SetActive(false);
			goTwinkle.SetActive(false);
			goShards.SetActive(false);
			goShards2.SetActive(false);
			goTwinkle_.SetActive(false);
			goLensflares.SetActive(false);
			goBaseGlow.SetActive(false);
			goBasePulse.SetActive(false);
			goBaseRays.SetActive(false);
			
			goBubbles.SetActive(true);
			goBubbleFlares.SetActive(true);
			goShards2_.SetActive(true);
			goTwinkles.SetActive(true);
			goLightsPS.SetActive(true);
			goBubbles_.SetActive(true);
			goShards2__.SetActive(true);
			break;
		// These two cases leave every effect as it is.
		case E_Case.RANK_3OVER_HAS_PRIZE:
		case E_Case.NON_PRIZE:
			break;
		default:
			Debug.LogError("eCase is wrong:" + __eCase);
			break;
		}
	}
}
