/*
 * Event identifiers in MiniGame: Evt_None is 0, then eight Evt_Api values numbered 1 to 8.
 */
namespace MiniGame
{
	public enum eEvent
	{
		Evt_None,
		Evt_Api_GamePlayReady,
		Evt_Api_BasicInfo,
		Evt_Api_UserInfo,
		Evt_Api_SpinProcess,
		Evt_Api_Close,
		Evt_Api_SpinProcessEnd,
		Evt_Api_UpdateUserInfo,
		Evt_Api_GamePlayClicked,
	}
}
