/*
 * Defines one outgoing options message and a factory that maps its header pair to a new instance
 * of it.
 */
using System.Collections;

public class MPCS_OFC_ClientOptoinInfo : HS_PK_HEADER
{
    public byte bUseAutoRebuy;//rebuy사용여부
    public byte bRebuyPercent;

    public MPCS_OFC_ClientOptoinInfo()
    {
        HWord = FPPacketOFC_R.HPD_ROFC;
        LWord = FPPacketOFC_R.MPCS_OFC_CLIENTOPTION_INFO_TAG;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.Add(bUseAutoRebuy);
        buffer.Add(bRebuyPercent);
    }
}

public class FPPacketOFC_R
{
    public const int HPD_ROFC = 8198;

    public const int MPCS_OFC_CLIENTOPTION_INFO_TAG = 259;

    /// <summary>
    /// Returns a new options message only when HWord is 8198 and LWord is 259. Any other pair gives
    /// null, so callers must check the result before using it.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord, int Length)
    {

        if (HWord == HPD_ROFC)
        {
            if (LWord == MPCS_OFC_CLIENTOPTION_INFO_TAG)
            {
                return new MPCS_OFC_ClientOptoinInfo();
            }
        }

        return null;
    }

}
