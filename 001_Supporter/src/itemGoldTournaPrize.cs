/*
 * Fills one prize table row with rank, prize and percentage text, striping the background by
 * whether the index is even.
 */
using UnityEngine;

public class itemGoldTournaPrize : MonoBehaviour
{
    public UILabel _lblRank;
    public UILabel _lblPrize;
    public UILabel _lblPer;

    public UISprite _sprBG;

    public void SetPrizeInfo(string __strRank, string __strPrizeValue, string __strPer, int __index)
    {
        _lblRank.text = __strRank;
        _lblPrize.text = __strPrizeValue;
        _lblPer.text = __strPer;

        _sprBG.color = __index % 2 == 0 ? Util.TryParseColor("#212645FF") : Util.TryParseColor("#1c1f36");
    }
}
