using UnityEngine;

/// <summary>
/// Menu button that plays its clip forwards to open and backwards to close, and registers for the
/// back key only while open.
/// </summary>
public class OnClickPlayButtonAnim : MonoBehaviour, IEscapeKey {

    //애니메이션 가지고 있는 버튼. trigger 제어 위해 animation 컴포넌트 붙인 버튼
    public Animation anim;

    public void OnClickButton()
    {
        Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_BUTTON_CLICK);

        // isOn alternates with each press, so the back key closes the menu through the same path
        // as a tap.
        if (isOn == false)
            OpenAnim();
        else
            CloseAnim();
    }

	//버튼의 애니메이션 상태값
	bool isOn = false;

	//버튼을 눌렀을 때 액션. Anim.OFF 할때 실행시키면 안됨
	void OpenAnim()
	{
        ClassSingleton<ObserverEscapeKey>.Instance.Attach(this);

        anim["MenuButton"].speed = 1;
        anim["MenuButton"].time = 0;

		anim.Play ("MenuButton");

		isOn = true;
	}

	//다시 버튼을 닫을 때 액션
	void CloseAnim()
    {
        // Detaching while open is what stops the back key from firing again once the menu is
        // closed.
        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);

        // Negative speed starting at the clip's end plays the opening clip in reverse.
        anim["MenuButton"].speed = -1;
        anim["MenuButton"].time = anim["MenuButton"].length;
		anim.Play ("MenuButton");

		isOn = false;
	}

    /// <summary>
    /// Detaches on destroy so the escape-key observer keeps no reference to a destroyed button.
    /// </summary>
    private void OnDestroy()
    {
        ClassSingleton<ObserverEscapeKey>.Instance.Detach(this);
    }

    public void RunEscapeKeyEvent()
    {
        OnClickButton();
    }
}
