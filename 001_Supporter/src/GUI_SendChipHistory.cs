/*
 * Fetches the local user's chip transfer history from a web API each time the panel is enabled,
 * turns the JSON reply into SendChipHistoryData rows and binds them to a draggable list. OnEnable
 * queues the request with DownManager and names the callbacks by string, so CBApiSendChipHistory
 * and CBApiFailSendChipHistory are reached by those names. The parsed rows live in _listData,
 * which SetList's per-item delegate reads by index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SendChipHistory : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel2 _srvHistory;

    /// <summary>
    /// Holds the rows from the latest reply and is rebuilt on each successful callback. The list
    /// delegate indexes into it, so its count must match the count SetList passes to Init.
    /// </summary>
    List<SendChipHistoryData> _listData = new List<SendChipHistoryData>();

    void Start ()
    {
	}

    void OnEnable()
    {
        int nUSN = GlobalData.GetDBLoginInfo().nUserNo;
        string strLoginToken = GlobalData.GetDBLoginInfo().szLoginToken;

        string strReqParam = string.Format("usn={0}&logintoken={1}", nUSN, strLoginToken);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_SendChipHistory, strReqParam);

        // These two strings must match the callback method names below.
        DownManager.Add(EDownManagerType.API, url, false, gameObject, "CBApiSendChipHistory", "CBApiFailSendChipHistory");
    }

    void CBApiFailSendChipHistory()
    {
    }

    void CBApiSendChipHistory(CDownManagerItem item)
    {
        string szRet = item.objDownloaded as string;

        Debug.Log("CBApiSendChipHistory szRet:" + szRet);

        SimpleJSON.JSONNode jsonObject = SimpleJSON.JSONNode.Parse(szRet);

        if(jsonObject == null)
            return;

        SimpleJSON.JSONNode jsonNode = jsonObject["CHIP_TRANSFER_LIST"];

        // If the reply has no CHIP_TRANSFER_LIST node, _listData and the list keep their previous
        // contents.
        if(jsonNode != null)
        {
            _listData.Clear();
            Debug.Log("_____Result:" + jsonNode.ToString());

            for(int i = 0; i< jsonNode.Count ; i++)
            {
                SendChipHistoryData data = new SendChipHistoryData();

                data._seq = uint.Parse((string)jsonNode[i]["transfer_seq"]);
                data._sendusn = jsonNode[i]["sender_usn"].AsInt;
                data._sendname = (string)jsonNode[i]["sender_screen_name"];
                data._recvusn = jsonNode[i]["receiver_usn"].AsInt;
                data._recvname = (string)jsonNode[i]["receiver_screen_name"];
                data._amount = long.Parse((string)jsonNode[i]["transfer_chip_cnt"]);
                data._strdate = jsonNode[i]["transfer_date"].ToString();

                // transfer_dts counts seconds after the 1970 base, so a value of 90 gives one
                // minute thirty seconds past it. The result has unspecified kind, which
                // SendChipHistoryItem converts with ToLocalTime.
                long lDate = long.Parse( (string)jsonNode[i]["transfer_dts"] );

                DateTime dtBase = new DateTime(1970, 1, 1, 0, 0, 0);
                DateTime dt = dtBase.AddSeconds(lDate);

                data._date = dt;
                
                _listData.Add(data);
            }

            SetList();
        }
    }

    public void SetList()
    {
        _srvHistory.Init(_listData.Count,
        delegate(UIListItem item, int index)
        {
            // Each bound row receives SetChipInfo with its own data. DontRequireReceiver lets a
            // row without that method pass without an error.
            item.Target.SendMessage("SetChipInfo", _listData[index], SendMessageOptions.DontRequireReceiver);
        });
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}


public class SendChipHistoryData
{
    public uint _seq;
    public int _sendusn;
    public string _sendname;
    public int _recvusn;
    public string _recvname;
    public long _amount;
    public string _strdate;
    public DateTime _date;
}
