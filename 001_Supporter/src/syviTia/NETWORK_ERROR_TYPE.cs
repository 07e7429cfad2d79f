/*
 * Network error kinds numbered 1 to 10, from Connect_Failed to Decrypt_Failed.
 */
namespace syviTia
{
	public enum NETWORK_ERROR_TYPE
	{
		Connect_Failed = 1,
		Socket_Unknown_External,
		Connect_Canceled,
		Prepare_Recv_Failed,
		Receiving_Timeover,
		Sending_Failed,
		Send_Failed,
		Sending_Canceled,
		Prepare_Send_Failed,
		Decrypt_Failed,
	}
}
