/*
 * Fills one ranking row for an entrant. It sets the highlight background first, then the localized
 * rank, the nickname with a total entry count when the player re-entered or rebought, and the chip
 * count. Eliminated players get a grey tint.
 */
using UnityEngine;

public class TournamentDetailInfoScrollItem_Ranking : ADUI_Wrapper_ScrollItem<MS_T_EntrantInfo>
{
    public UILabel lblRank;
    public UILabel lblUserName;
    public UILabel lblHasChipCount;

    public override void SetData(MS_T_EntrantInfo __data, int __iIndex, bool __isUniqueItem)
    {
        // The background sprite is set first; the colour set further down changes only the tint,
        // not the sprite.
        this.InitUniqueUI(__isUniqueItem);

        ushort wRank = __data.wRank;

        if (GlobalDefine.eLanguage == E_LANGUAGE.eLanguage_Eng)
        {
            lblRank.text = GameManager.Instance.GetOrdinalSuffix(wRank);
        }
        else
        {
            lblRank.text = string.Format(StringPack.GetString("STRING_DETAILINFO_RANK_OTHER"), wRank);
        }
        if (__data.bReEntryCount + __data.wAccRebuyCount > 0)
        {
            // The bracketed number counts the first entry too. For example, 1 re-entry and 2
            // rebuys give "name[4]".
            this.lblUserName.text = string.Format(__data.szNickName + "[{0}]", 1 + __data.bReEntryCount + __data.wAccRebuyCount);
        }
        else
            this.lblUserName.text = __data.szNickName;

        // A table number of 0 marks an eliminated player. The row is tinted grey and the chips use
        // the default money type instead of the tournament type.
        if (__data.wTableNo == 0)
        {
            Debug.Log("탈락한 유저 : __data.wTableNo " + __data.wTableNo);
            this.GetComponent<UISprite>().color = new Color32(125, 125, 125, 255);
            this.lblHasChipCount.text = GameManager.Instance.ToStringMoney(__data.n64Chips, Define.eMoneyType.MONEY_DEFAULT, true);
        }
        else
        {
            // Rows are reused, so the tint is reset to white explicitly.
            this.GetComponent<UISprite>().color = Color.white;
            this.lblHasChipCount.text = GameManager.Instance.ToStringMoney(__data.n64Chips, Define.eMoneyType.MONEY_TOURNA, true);
        }
    }

    public override void InitUniqueUI(bool __isUniqueItem)
    {
        // The unique background marks the local user's row, as IsUniqueItem in the ranking scroll
        // view decides.
        if (__isUniqueItem)
        {                
            this.gameObject.GetComponent<UISprite>().spriteName = "Tournament_list_bg_003";
        }
        else
        {
            this.gameObject.GetComponent<UISprite>().spriteName = "Tournament_list_bg_002";
        }
    }
}
