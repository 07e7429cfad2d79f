/*
 * Turns the first touch's phase into one of four states for single-finger input; any other touches
 * are ignored.
 */
using UnityEngine;

#pragma warning disable 618
namespace Supporter
{
    public static class InputSupporter
    {
        public enum E_TouchState
        {
            NONE = 0, //없음
            BEGAN, //터치 시작
            HOLD, //홀드 중
            ENDED //터치 끝
        }

        public static E_TouchState GetTouchStateOneFinger()
        {
            //BEGAN
            //HOLD
            //ENDED
            if (Input.touchCount == 0)
            {
                return E_TouchState.NONE;
            }

            // Phases are checked in this order: Began, then Canceled or Ended (both map to ENDED),
            // then Moved or Stationary (HOLD). Any other phase falls through to NONE.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return E_TouchState.BEGAN;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return E_TouchState.ENDED;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                return E_TouchState.HOLD;
            }

            return E_TouchState.NONE;
        }
    }
}
#pragma warning restore 618
