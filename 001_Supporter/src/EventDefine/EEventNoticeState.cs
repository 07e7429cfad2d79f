/*
 * Namespace for EEventNoticeState, whose one member RUNNING is set to 1.
 */
namespace EventDefine
{
	public enum EEventNoticeState
	{
		RUNNING = 1,
	}
}
