/*
 * Shows a spin's win amount and switches the win display between a main-spin look and a double-up
 * look by swapping sprite names and the value label's colour. SetWinValue makes the win-effect
 * background transparent, keeps the raw count and writes the scaled amount into both labels.
 * Anim_PlayWin and initUI_Result drive the effect separately.
 */
using UnityEngine;

public class BonusSpin_ItemCount : MonoBehaviour
{
    public Animation anim_WinEff;

    [Header("Change Target UIs")]
    public UISprite spr_WinEff_Bg;
    public UISprite[] spr_itemDots;
    public UISprite spr_itemSplitLine;
    public UILabel lbl_WinValue_Spin;
    public Color ref_color_mainSpinValue;
    public Color ref_color_doubleUpSpinValue;

    [Header("Change Target WinEff")]
    public UISprite spr_WinBg;
    public UISprite[] spr_Eff;
    public UILabel lbl_WinValue_FrontEff;
    public UISprite spr_Eff_Front;

    long _curItemCount;
    public long curItemCount
    {
        get
        {
            return _curItemCount;
        }
    }
    /// <summary>
    /// Returns early when either label is missing, which leaves curItemCount unchanged. Both labels
    /// show itemCount times FPDefine.MD_MULTIPLY_CHIPS with thousands separators, while
    /// curItemCount keeps the unscaled count.
    /// </summary>
    public void SetWinValue(long itemCount)
    {
        if (lbl_WinValue_FrontEff == null || lbl_WinValue_Spin == null)
        {
            return;
        }

        initUI();
        _curItemCount = itemCount;
        lbl_WinValue_FrontEff.text = string.Format("{0:N0}", (itemCount * FPDefine.MD_MULTIPLY_CHIPS));
        lbl_WinValue_Spin.text = string.Format("{0:N0}", (itemCount * FPDefine.MD_MULTIPLY_CHIPS));
    }

    public void Anim_PlayWin()
    {
        anim_WinEff.Play();
    }

    public void initUI()
    {
        spr_WinEff_Bg.GetComponent<AnimatedAlpha>().alpha = 0.0f;
    }

    /// <summary>
    /// Result layout: the background is fully shown and the front effect is at half alpha.
    /// </summary>
    public void initUI_Result()
    {
        spr_WinEff_Bg.GetComponent<AnimatedAlpha>().alpha = 1.0f;
        spr_Eff_Front.GetComponent<AnimatedAlpha>().alpha = 0.5f;
    }

    public void SetUI_MainSpin()
    {
        for (int i = 0; i < spr_itemDots.Length; i++)
        {
            spr_itemDots[i].spriteName = "BonusSpin_nut_00";
        }

        spr_itemSplitLine.spriteName = "BonusSpin_line_00";

        spr_WinBg.spriteName = "BonusSpin_bgHightLight_000";

        for (int i = 0; i < spr_Eff.Length; i++)
        {
            spr_Eff[i].spriteName = "BonusSpin_lineLight_02";
        }
        lbl_WinValue_Spin.color = ref_color_mainSpinValue;
    }

    /// <summary>
    /// Same targets as SetUI_MainSpin, with the _01 dot and line sprites. The main spin uses the
    /// _00 dots and lines but lineLight_02 for the effects, while this uses lineLight_01.
    /// </summary>
    public void SetUI_DoubleUpSpin()
    {
        for (int i = 0; i < spr_itemDots.Length; i++)
        {
            spr_itemDots[i].spriteName = "BonusSpin_nut_01";
        }

        spr_itemSplitLine.spriteName = "BonusSpin_line_01";

        spr_WinBg.spriteName = "BonusSpin_bgHightLight_001";

        for (int i = 0; i < spr_Eff.Length; i++)
        {
            spr_Eff[i].spriteName = "BonusSpin_lineLight_01";
        }


        lbl_WinValue_Spin.color = ref_color_doubleUpSpinValue;
    }
}
