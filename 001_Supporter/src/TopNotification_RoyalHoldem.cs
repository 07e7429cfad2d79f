/// <summary>
/// Top notice that behaves exactly like TopNotification and adds nothing.
/// </summary>
public class TopNotification_RoyalHoldem : TopNotification
{
}
