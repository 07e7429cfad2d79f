/*
 * Shows a win amount on a label and shifts the label's parent sideways by seat side. It destroys
 * itself when the amount is not positive.
 */
using UnityEngine;

public class WinMoneyAni : MonoBehaviour {
    public UILabel _lblMoney;

    public int sideType = 0;
    
    void Start() {
    }

    /// <summary>
    /// Side 1 puts the parent 70 units left of the label's own x, and side 2 puts it 70 units
    /// right. For example, a label x of 10 gives -60 or 80. Any other side leaves the parent where
    /// it is.
    /// </summary>
    public void SetSideType(int _sideType) {
        if (_sideType == 1) {
            _lblMoney.parent.transform.localPosition = new Vector3(_lblMoney.transform.localPosition.x - 70, _lblMoney.transform.localPosition.y, _lblMoney.transform.localPosition.z);
        }
        else if (_sideType == 2) {
            _lblMoney.parent.transform.localPosition = new Vector3(_lblMoney.transform.localPosition.x + 70, _lblMoney.transform.localPosition.y, _lblMoney.transform.localPosition.z);
        }
    }

    public void SetMoney(long lMoney, Define.eMoneyType moneyType) {
        if (lMoney > 0) {
            Debug.Log("WinMoneyAni::SetMoney lMoney:" + lMoney + " moneyType:" + moneyType);
            _lblMoney.text = GameManager.Instance.ToStringMoney_FullExp(lMoney, Define.eMoneyType.MONEY_DEFAULT, false);
        }
        else {
            GameObject.Destroy(this.gameObject);
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
