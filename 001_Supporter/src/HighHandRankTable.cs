/// <summary>
/// Holds one sample hand per poker rank as CARD byte codes: a single byte for the high card and a
/// fixed-size array for each other rank.
/// </summary>
public class HighHandRankTable
{
	public byte bHighCard;
	public byte[] bOnePair = new byte[2];
	public byte[] bTwoPair = new byte[4];
	public byte[] bThreeOfaKind = new byte[3];
	public byte[] bStraight = new byte[5];
	public byte[] bFlush = new byte[5];
	public byte[] bFullHouse = new byte[5];
	public byte[] bFourOfaKind = new byte[5];
	public byte[] bStraightFlush = new byte[5];
	public byte[] bRoyalFlush = new byte[5];
}
