/*
 * Shows a confirmation message with the amount and the receiver's name and, on OK, sends the chip
 * transfer request (LWORD_CHIP_TRANSFER_REQ) to the lobby. InitUserInfo must run first, because
 * OnClickOk sends the user number and amount that it stored.
 */
using UnityEngine;

public class SendChipConfirm : MonoBehaviour
{
    public UILabel m_lblMsg;
    public UITexture m_texPhoto;

    int m_iUsn;
    long m_lTransMoney;

    void Start()
    {
    }

    public void InitUserInfo(int iUSN, long lMoney, string strName)
    {
        m_iUsn = iUSN;
        // OnClickOk sends this value unchanged, and the message shows it through ToStringMoney.
        m_lTransMoney = lMoney;
        m_lblMsg.text = string.Format(StringPack.GetString("STRING_SENDCHIP_CONFIRM_MSG"), GameManager.Instance.ToStringMoney(lMoney, Define.eMoneyType.MONEY_DEFAULT), strName);

        Singleton<AvatarManager>.Instance.EnqueueReadyAvata(m_iUsn, m_texPhoto);
    }

    public void OnClickOk()
    {
        LMCS_ChipsTransferReq packReq = new LMCS_ChipsTransferReq();
        packReq.HWord = (ushort)Define.CS_LMCS_MESSAGE.HWORD_CHIPS_TRANSFER_REQ;
        packReq.LWord = (ushort)Define.CS_LMCS_CHIPS_TRANSFER_MESSAGE.LWORD_CHIP_TRANSFER_REQ;

        packReq.nRecverUserNo = m_iUsn;
        packReq.n64TransferMoney = m_lTransMoney;

        Debug.Log("SendChipsTransferReq Usn:" + m_iUsn + " TransMoney:" + m_lTransMoney);
        NetworkManager.SendPacketToLobby(packReq);
    }

    public void OnClickCancel()
    {
        gameObject.SetActive(false);
    }
}
