/*
 * Namespace holding Event_InGame, whose single member eEvt_NoRegistration is 0.
 */
namespace Tournament
{
	public enum Event_InGame
	{
		eEvt_NoRegistration,
	}
}
