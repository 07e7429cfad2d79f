/// <summary>
/// Asks for the ActionEmoticonInfo table of GameData; it sends no parameters.
/// </summary>
public class API_ActionEmoticon_Req : API_BASE_REQ<API_ActionEmoticon_Req>
{
}
