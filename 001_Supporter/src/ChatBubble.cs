using UnityEngine;

/// <summary>
/// The dealer's speech bubble: a label with the message.
/// </summary>
public class ChatBubble : MonoBehaviour
{
	public UILabel _lblString;

	public void SetChat(string __strMsg)
	{
		_lblString.text = __strMsg;
	}
}
