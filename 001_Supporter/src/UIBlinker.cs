/*
 * Makes a widget fade between fully visible and invisible in a one-second ping-pong loop while
 * enabled. Enabling resets alpha to 1, stops this object's iTweens and starts the loop; disabling
 * stops them and leaves the widget opaque.
 */
using UnityEngine;

[RequireComponent( typeof(UIWidget) )]
public class UIBlinker : MonoBehaviour {

    UIWidget _myWidget;

    void OnEnable()
    {
        _myWidget = gameObject.GetComponent<UIWidget>();
        _myWidget.alpha = 1;

        iTween.Stop(gameObject);

        Blink_Start();
    }

    void OnDisable()
    {
        _myWidget.alpha = 1;
        iTween.Stop(gameObject);
        _myWidget = null;
    }

    public void Blink_Start()
    {
        iTween.ValueTo(gameObject, iTween.Hash(
              "from", 1,
              "to", 0,
              "time", 1f,
              "easeType", iTween.EaseType.easeInOutSine,
              "loopType", iTween.LoopType.pingPong,
              "onupdate", (System.Action<object>)((newVal) =>
              {
                  _myWidget.alpha = (float)newVal;
              })
          ));
    }
}
