/*
 * Animates a label counting from a start number to an end number. SetInfo stores the range,
 * duration and delay, and StartAni tweens whole numbers with iTween, writing each update to the
 * label with group separators. Values are divided by REPLACEMENT before tweening and multiplied
 * back for display, so the count moves in steps of 100.
 */
using UnityEngine;

public class UILabelIncrease : MonoBehaviour {

    readonly int REPLACEMENT = 100;

    UILabel _lbl;

    [SerializeField]
    public long _lStartNum;
    public long _lEndNum;
    
    public float _fAniTime;
    public float _fDelayTime;

    // OnEnable에서 데이터 셋팅이 완료된 경우 진행되도록 하기 위함.
    public bool isDataLoaded = false;

    void Awake()
    {
        isDataLoaded = false;
        _lbl = gameObject.GetComponent<UILabel>();
    }

    public void SetInfo(long __lStartNum, long __lEndNum, float __fAniTime, float __fDelayTime = 0f)
    {
        _lStartNum = __lStartNum;
        _lEndNum = __lEndNum;
        _fAniTime = __fAniTime;
        _fDelayTime = __fDelayTime;
        isDataLoaded = true;
    }

    public void StartAni()
    {
        // Example: 12,345 to 50,000 tweens 123 to 500, so the label shows 12,300 up to 50,000;
        // anything below 100 is dropped.
        int startValue = (int)(_lStartNum / REPLACEMENT);
        int endValue = (int)(_lEndNum / REPLACEMENT);
        iTween.ValueTo(gameObject, iTween.Hash(
                    "from", startValue,
                    "to", endValue,
                    "onUpdate", "Counter",
                    "delay", _fDelayTime,
                    "time", _fAniTime)
            );
    }

    public void SetLabel(string __strNum)
    {
        if (_lbl != null)
        {
            _lbl.text = __strNum;
        }
    }

    void Counter(int __lNum)
    {
        SetLabel(string.Format("{0:N0}", (long)__lNum * REPLACEMENT));
    }
}
