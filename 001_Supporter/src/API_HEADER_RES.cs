/// <summary>
/// Empty abstract base that the response classes derive from.
/// </summary>
public abstract class API_HEADER_RES
{

}
