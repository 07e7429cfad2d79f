/// <summary>
/// One card of the hand-ranking table: its place (rank row, slot) and the card to flip it to.
/// </summary>
public class ActionCard
{
	public int iHandRank;
	public int index;
	public byte bChangeIndex;
	public UISprite sprTarget;
}
