/*
 * Decoders for tournament list replies. Each one first calls the base class read, then decodes
 * wTournamentCnt entries into four arrays indexed in parallel: tour block, bust-out ranking, total
 * prize and name.
 */
using System;
using System.Collections;

/// <summary>
/// Each entry is an MS_T_TourInfo3 block, a 2-byte ranking, an 8-byte prize, then the name.
/// </summary>
public class LMSC_T_ListRes5 : LMSC_T_ListResBase
{
    public MS_T_TourInfo3[] infos;
    public ushort[] wBustOutRanking;
    public Int64[] n64TotalPrize;
    public string[] szTouraNames;

    public override int ReadContent(byte[] buff, int index)
    {
        index = base.ReadContent(buff, index);

        int a = 0;
        // With a count of 0 no arrays are created, and all four stay null.
        if (wTournamentCnt > 0)
        {
            szTouraNames = new string[wTournamentCnt];
            wBustOutRanking = new ushort[wTournamentCnt];
            n64TotalPrize = new Int64[wTournamentCnt];
            infos = new MS_T_TourInfo3[wTournamentCnt];
            for (int i = 0; i < wTournamentCnt; ++i)
            {
                infos[i] = new MS_T_TourInfo3();
                index = infos[i].ReadContents(buff, index);
                
                // Ranking and prize take 10 bytes between the tour block and the name.
                wBustOutRanking[i] = BitConverter.ToUInt16(buff, index);
                index += 2;
                n64TotalPrize[i] = BitConverter.ToInt64(buff, index);
                index += 8;
                //tournament Names
                a += infos[i].bTourNameLength;


                szTouraNames[i] = string.Empty;
                // The read length is the name's full byte count, and the cursor below
                // advances by the same count so the next entry stays aligned.
                szTouraNames[i] = ReadUTF16Array(buff, index, infos[i].bTourNameLength * 2);
                index += infos[i].bTourNameLength * 2;
            }
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }

}

public class LMSC_T_ListRes : LMSC_T_ListResBase
{

    public MS_T_TourInfo[] infos;
    public ushort[] wBustOutRanking;
    public Int64[] n64TotalPrize;
    public string[] szTouraNames;

    /// <summary>
    /// Same layout as the versioned list reply above, except entries use MS_T_TourInfo.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        
        // The base read must run first, because the loop relies on the inherited wTournamentCnt.
        index = base.ReadContent(buff, index);
        int a = 0;
        if (wTournamentCnt > 0)
        {
            szTouraNames = new string[wTournamentCnt];
            wBustOutRanking = new ushort[wTournamentCnt];
            n64TotalPrize = new Int64[wTournamentCnt];
            infos = new MS_T_TourInfo[wTournamentCnt];
            for (int i = 0; i < wTournamentCnt; ++i)
            {
                infos[i] = new MS_T_TourInfo();
                index = infos[i].ReadContents(buff, index);
               
                wBustOutRanking[i] = BitConverter.ToUInt16(buff, index);
                index += 2;
                n64TotalPrize[i] = BitConverter.ToInt64(buff, index);
                index += 8;
                //tournament Names
                a += infos[i].bTourNameLength;
                

                szTouraNames[i] = string.Empty;
                szTouraNames[i] = ReadUTF16Array(buff, index, infos[i].bTourNameLength * 2);
                index += infos[i].bTourNameLength * 2;
            }
        }

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        
    }
}
