/*
 * Abstract base for Unity mini-games that holds three lists of card bytes and the input, animation
 * and play state enums. Subclasses supply the start, end, reset, pause and resume steps.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MiniGameBase : MonoBehaviour
{
    protected enum E_InputState
    {
        NONE = 0,
        LOCK_INPUT,
        CAN_INPUT
    }

    protected enum E_GamePlayState
    {
        NONE = 0,
        PLAYING,
        END
    }

    protected enum E_AnimatingState
    {
        NONE = 0,
        ANIMATING,
        WAITING
    }

    protected List<byte> _listbCardDeck = new List<byte>();
    protected List<byte> _listbFieldCard = new List<byte>();
    protected List<byte> _listbHandCard = new List<byte>();

    protected E_InputState _eInputState;
    protected E_AnimatingState _eAnimatingState;
    protected E_GamePlayState _eGamePlayState;




    public abstract void GameStart();
    public abstract void GameEnd();
    public abstract void GameReset();
    public abstract void GamePause();
    public abstract void GameResume();

    /// <summary>
    /// Returns every state to NONE and empties the deck, field and hand lists.
    /// </summary>
    public virtual void InitData()
    {
        _eInputState = E_InputState.NONE;
        _eAnimatingState = E_AnimatingState.NONE;
        _eGamePlayState = E_GamePlayState.NONE;

        _listbCardDeck.Clear();
        _listbFieldCard.Clear();
        _listbHandCard.Clear();
    }

    /// <summary>
    /// Empty per-step hook for subclasses to override.
    /// </summary>
    public virtual void Tick()
    {

    }
}
