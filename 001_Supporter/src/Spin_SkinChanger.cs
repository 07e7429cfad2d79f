/*
 * Switches the bonus spin UI between the main and double-up skins. Each setter assigns the
 * matching edge texture, sprite set, background and arrow sprites, then asks every item count
 * widget to restyle.
 */
using UnityEngine;

public class Spin_SkinChanger : MonoBehaviour
{
    private enum Type
    {
        MAIN_SPIN,
        DOUBLEUP_SPIN
    }
    [Header("Change Target UIs")]
    public UITexture tex_SpinEdge;
    public UI2DSprite spr2d_Default;
    public UI2DSpriteAnimation spr2d_anim;
    public UISprite spr_bg;
    public UISprite spr_ArrowL;
    public UISprite spr_ArrowR;

    // Spin item Countlabel, label Color
    public BonusSpin_ItemCount[] item_Count;

    [Header("Resources")]
    public Texture2D[] ref_tex_SpinEdge;
    public Sprite[] ref_sprite_mainSpin;
    public Sprite[] ref_sprite_doubleUpSpin;
    public Color ref_color_mainSpinValue;
    public Color ref_color_doubleUpSpinValue;

    public void Set_MainSpin()
    {
        // The first sprite becomes the still image and the whole array becomes the animation
        // frames, so the array needs at least one entry.
        spr2d_Default.sprite2D = ref_sprite_mainSpin[0];
        spr2d_anim.frames = ref_sprite_mainSpin;
        // ref_tex_SpinEdge is indexed by Type, 0 for main and 1 for double-up, so it needs both
        // entries.
        tex_SpinEdge.mainTexture = ref_tex_SpinEdge[(int)Type.MAIN_SPIN];
        spr_bg.spriteName = "BonusSpin_bgSpin_00";
        spr_ArrowL.spriteName = "BonusSpin_spinobj_00";
        spr_ArrowR.spriteName = "BonusSpin_spinobj_00";
        for (int i = 0; i < item_Count.Length; ++i)
        {
            item_Count[i].SetUI_MainSpin();
        }
    }
    public void Set_DoubleUpSpin()
    {
        spr2d_Default.sprite2D = ref_sprite_doubleUpSpin[0];
        spr2d_anim.frames = ref_sprite_doubleUpSpin;
        tex_SpinEdge.mainTexture = ref_tex_SpinEdge[(int)Type.DOUBLEUP_SPIN];
        spr_bg.spriteName = "BonusSpin_bgSpin_01";
        spr_ArrowL.spriteName = "BonusSpin_spinobj_01";
        spr_ArrowR.spriteName = "BonusSpin_spinobj_01";
        for (int i = 0; i < item_Count.Length; ++i)
        {
            // Logs once per item count widget.
            Debug.Log("Set DoubleUpSpin");
            item_Count[i].SetUI_DoubleUpSpin();
        }
    }
}
