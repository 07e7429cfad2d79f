/*
 * Drives the visual states of the bonus-spin popup. Each public method toggles the close button,
 * the main and mega wheels, the result info and the info panel, then restarts one named clip on
 * the matching Animation. Every method resets the wheels through SpinInit or initUIState and sets
 * scale or position before its clip starts. This keeps a clip from inheriting values that the
 * previous state left behind. The Appear and Change methods show a wheel waiting for input. The
 * two Play methods hide the close button and drag guide, restart the run clip and call SpinStart
 * last.
 */
using UnityEngine;


public class BonusSpin_AnimationController : MonoBehaviour
{
    [Header("SpinControllers")]
    public BonusSpinPopup bonusSpinPopup;
    public Spin_SkinChanger skinChanger;

    [Header("Animations")]
    public Animation anim_MainSpin;
    public Animation anim_MegaSpin;
    public Animation anim_InfoPanel;
    public Animation anim_Result;

    bool isDouble;
    string strDouble = "";
    /// <summary>
    /// Shows the main wheel ready to be dragged. The info panel alpha is forced to 0, and the mega
    /// wheel is hidden and reset. The main wheel's scale is set back to 1 so the appear clip starts
    /// from unit scale.
    /// </summary>
    public void Appear_MainSpin()
    {
        bonusSpinPopup.btn_Close.gameObject.SetActive(true);
        bonusSpinPopup.bonusSpin_InfoPanel.GetComponent<AnimatedAlpha>().alpha = 0;

        bonusSpinPopup.megaSpin.gameObject.SetActive(false);
        bonusSpinPopup.megaSpin.SpinInit();
        bonusSpinPopup.megaSpin.initUIState();

        bonusSpinPopup.bonusSpin_resultInfo.gameObject.SetActive(false);
        bonusSpinPopup.mainSpin.SpinInit();
        bonusSpinPopup.mainSpin.transform.localScale = new Vector3(1,1,1);
        bonusSpinPopup.mainSpin.gameObject.SetActive(true);
        bonusSpinPopup.mainSpin.tween_dragGuide.gameObject.SetActive(true);

        // Stop rewinds the clip. Calling this while Anim_SpinAppear is still running therefore
        // restarts it from the beginning instead of letting Play continue it.
        anim_MainSpin.Stop("Anim_SpinAppear");
        anim_MainSpin.Play("Anim_SpinAppear");
    }
    /// <summary>
    /// Starts a main-wheel spin, with the close button and drag guide hidden. The wheel is reset,
    /// recentred to the origin and its run clip restarted before SpinStart is called.
    /// </summary>
    public void Play_MainSpin()
    {
        bonusSpinPopup.btn_Close.gameObject.SetActive(false);
        // Set to fully visible first, so the reversed clip in Anim_Hide fades the panel out from a
        // visible state.
        bonusSpinPopup.bonusSpin_InfoPanel.GetComponent<AnimatedAlpha>().alpha = 1.0f;

        bonusSpinPopup.megaSpin.gameObject.SetActive(false);
        bonusSpinPopup.megaSpin.SpinInit();
        bonusSpinPopup.megaSpin.initUIState();

        bonusSpinPopup.bonusSpin_InfoPanel.Anim_Hide();

        bonusSpinPopup.mainSpin.SpinInit();
        bonusSpinPopup.mainSpin.transform.localPosition = new Vector3(0, 0, 0);
        bonusSpinPopup.bonusSpin_resultInfo.gameObject.SetActive(false);
        bonusSpinPopup.mainSpin.gameObject.SetActive(true);
        bonusSpinPopup.mainSpin.tween_dragGuide.gameObject.SetActive(false);

        anim_MainSpin.Stop("Anim_RunSpin");
        anim_MainSpin.Play("Anim_RunSpin");

        bonusSpinPopup.mainSpin.SpinStart();
    }
    /// <summary>
    /// Swaps from the main wheel to the mega-spin offer. The main wheel's hide clip and the mega
    /// wheel's appear clip are started together. initUIState puts the mega wheel in its popup
    /// layout, with the offer shown and the wheel panel transparent.
    /// </summary>
    public void Appear_MeagSpinPopup()
    {
        bonusSpinPopup.btn_Close.gameObject.SetActive(true);

        bonusSpinPopup.mainSpin.SpinInit();

        bonusSpinPopup.megaSpin.transform.localScale = new Vector3(1, 1, 1);
        bonusSpinPopup.megaSpin.initUIState();
        bonusSpinPopup.bonusSpin_resultInfo.gameObject.SetActive(false);
        bonusSpinPopup.megaSpin.gameObject.SetActive(true);

        anim_MainSpin.Stop("Anim_SpinHide");
        anim_MainSpin.Play("Anim_SpinHide");

        anim_MegaSpin.Stop("Anim_SpinAppear");
        anim_MegaSpin.Play("Anim_SpinAppear");
    }
    /// <summary>
    /// MegaSpin.Update_PurchaseComplete calls this after a successful purchase or claim. The main
    /// wheel is hidden outright, and the mega wheel gets its drag guide and the swap clip.
    /// </summary>
    public void Change_MeagSpin()
    {
        bonusSpinPopup.mainSpin.SpinInit();
        bonusSpinPopup.mainSpin.gameObject.SetActive(false);

        bonusSpinPopup.mainSpin.transform.localScale = new Vector3(1, 1, 1);

        bonusSpinPopup.megaSpin.transform.localScale = new Vector3(1, 1, 1);
        bonusSpinPopup.megaSpin.SpinInit();
        bonusSpinPopup.megaSpin.initUIState();
        bonusSpinPopup.bonusSpin_resultInfo.gameObject.SetActive(false);
        bonusSpinPopup.megaSpin.gameObject.SetActive(true);
        bonusSpinPopup.megaSpin.tween_dragGuide.gameObject.SetActive(true);

        anim_MegaSpin.Stop("Anim_MegaSpin_Swap");
        anim_MegaSpin.Play("Anim_MegaSpin_Swap");
    }
    /// <summary>
    /// UIState_MegaSpinOpen(false) makes the wheel panel and info panel visible. Anim_HidePanel
    /// then plays the panel clip backwards, and the wheel is recentred before the run clip and
    /// SpinStart.
    /// </summary>
    public void Play_MegaSpin()
    {
        bonusSpinPopup.btn_Close.gameObject.SetActive(false);
        bonusSpinPopup.mainSpin.SpinInit();
        bonusSpinPopup.mainSpin.gameObject.SetActive(false);
        bonusSpinPopup.mainSpin.transform.localScale = new Vector3(1, 1, 1);
        bonusSpinPopup.bonusSpin_resultInfo.gameObject.SetActive(false);

        bonusSpinPopup.megaSpin.transform.localScale = new Vector3(1, 1, 1);
        bonusSpinPopup.megaSpin.SpinInit();
        bonusSpinPopup.megaSpin.UIState_MegaSpinOpen(false);
        bonusSpinPopup.megaSpin.Anim_HidePanel();
        bonusSpinPopup.megaSpin.transform.localPosition = new Vector3(0, 0, 0);
        bonusSpinPopup.megaSpin.gameObject.SetActive(true);

        anim_MegaSpin.Stop("Anim_RunSpin");
        anim_MegaSpin.Play("Anim_RunSpin");
        bonusSpinPopup.megaSpin.tween_dragGuide.gameObject.SetActive(false);
        bonusSpinPopup.megaSpin.SpinStart();
    }
    /// <summary>
    /// Restores the mega wheel with the close button shown. UIState_MegaSpinOpen(true) leaves the
    /// info panel alpha as it was, and the two background textures it enables are switched off
    /// again right after.
    /// </summary>
    public void Return_MegaSpin()
    {
        bonusSpinPopup.btn_Close.gameObject.SetActive(true);
        bonusSpinPopup.mainSpin.SpinInit();
        bonusSpinPopup.mainSpin.gameObject.SetActive(false);
        bonusSpinPopup.mainSpin.transform.localScale = new Vector3(1, 1, 1);
        bonusSpinPopup.bonusSpin_resultInfo.gameObject.SetActive(false);

        bonusSpinPopup.megaSpin.SpinInit();
        bonusSpinPopup.megaSpin.UIState_MegaSpinOpen(true);
        bonusSpinPopup.megaSpin.tex_bgLeft.gameObject.SetActive(false);
        bonusSpinPopup.megaSpin.tex_bgRight.gameObject.SetActive(false);

        // Set before the return clip plays. Play_MegaSpin puts the wheel back at the origin.
        bonusSpinPopup.megaSpin.transform.localPosition = new Vector3(1.5f, 1.5f, 1.0f);
        bonusSpinPopup.megaSpin.gameObject.SetActive(true);

        anim_MegaSpin.Stop("Anim_MegaSpin_Return");
        anim_MegaSpin.Play("Anim_MegaSpin_Return");
    }
}
