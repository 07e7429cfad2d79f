/*
 * On the REAL server kind, fetches a relay server list as JSON and builds PingInfo entries: the
 * listed servers plus two fixed ones appended at the end. It then picks one entry and pings it
 * every 3 seconds in a loop, turning the round-trip time into a signal strength from 0 to 3. Both
 * values are stored in properties and passed to a callback if one is registered. The calls run in
 * order Initialize, then RelayServerListReq, then IECheckPingSignal; _UsePing stays null until the
 * list loads. PrintPingLog pings every entry in turn and logs the results.
 */
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PingCheckerManager : Singleton<PingCheckerManager>
{
    #region Variable/Property
    public int iStrengthSignal { get; set; }
    public int iPingTime { get; set; }
    /// <summary>
    /// These values are positions in _listDomainInfo as loaded, not matched against entry names.
    /// </summary>
    enum DOMAIN_IDX { NTT, PCCW, CHINA }
    int _iActiveDomain;
    PingInfo _UsePing = null;      // 현재 사용중인 Ping가 적용된 도메인으로 변경 할 수 있음.
    List<PingInfo> _listDomainInfo = new List<PingInfo>();
    bool _isPlaying = false;  // Ping 신호체크 Coroutine 플레이 상태

    System.Action<int,int> _cbNetworkSignal = null;
    #endregion
    #region Method Public
    /// <summary>
    /// Returns null until the relay list has loaded.
    /// </summary>
    public string GetRecommendIP()
    {
        if (_UsePing == null)
        {
            return null;
        }
        else
        {
            return _UsePing.strDomain;
        }
    }

    /// <summary>
    /// The callback receives the strength (0–3) first, then the round-trip time.
    /// </summary>
    public void SetStrenthSignalMethod(System.Action<int, int> _aMethod)
    {
        _cbNetworkSignal = _aMethod;
    }
    public override void Initialize()
    {
        // 도메인정보 요청이 실패했을땐, PCCW 도메인 사용 ( 현재 NetworkMgr의 정보 그대로 사용 )
        if (NetworkManager.instance.eServerKind == E_SERVER.REAL)
            StartCoroutine(nameof(RelayServerListReq));
    }
    public void ApiRelayServerReq()
    {
    }

    public void LogConnect(string __ip, int __port)
    {
        string strPingApiLog = string.Format("ConnectToServer IP:{0} Port:{1} Platform:{2} RecommandIP:{3} version:{4}",
               __ip, __port, GlobalDefine.iPlatform, GetRecommendIP(), GlobalDefine.iBundleVersion);

        GameManager.Instance.DebugAPILog(strPingApiLog);
    }

    #endregion
    #region Method Private
    /// <summary>
    /// An out-of-range index is caught and yields an entry with a null name, which callers reject
    /// through IsNullOrEmpty. Example: an empty server list leaves only the two fixed entries, so
    /// the CHINA index 2 falls outside the list.
    /// </summary>
    PingInfo GetActiveDomain() 
    {
        try
        {
            // 중국 유저는 강제로 차이나 도메인 사용
            if (GlobalDefine.strCountryCode.Equals("CN"))
                return _listDomainInfo[(int)DOMAIN_IDX.CHINA];
            else
                return _listDomainInfo[_iActiveDomain];
        }
        catch
        {
            return new PingInfo(null, null);
        }
    }
    IEnumerator IECheckPingSignal()
    {
        while (true)
        {
            // An entry with an empty name is not pinged, but the loop still waits 3 seconds and
            // checks again.
            if (!string.IsNullOrEmpty(_UsePing.strName))
            {
                bool isLoop = true;
                float fPingTime = 0;
                int iLoss = 0;
                _UsePing.PingStart();
                // Polls once per frame, adding deltaTime, until the ping is done or fMaxFixTime is
                // passed.
                while (isLoop)
                {
                    fPingTime += Time.deltaTime;
                    if (_UsePing.IsDone())
                        break;
                    if (fPingTime > _UsePing.fMaxFixTime)
                    {
                        isLoop = false;
                    }

                    yield return YieldCache.WaitForEndOfFrame;
                }

                // iLoss restarts at 0 each round, so a timeout or negative time simply forces
                // strength 0.
                if (_UsePing.RoundTripTime() < 0 || !isLoop)
                    iLoss++;
                iStrengthSignal = GetStrengthSignal(_UsePing.IsDone(), _UsePing.RoundTripTime(), iLoss);
                iPingTime = _UsePing.RoundTripTime();

                if (_cbNetworkSignal != null)
                {
                    _cbNetworkSignal(iStrengthSignal, iPingTime);
                }
            }
            yield return YieldCache.WaitForSeconds(3f);
        }
    }

    /// <summary>
    /// Worked thresholds: 30 ms gives 3, 120 gives 2, 200 gives 1, and 450 gives 0.
    /// </summary>
    int GetStrengthSignal(bool isDone, int iTime, int iLoss) 
    {
        int iValue = 0;
        if (iLoss > 0 || iTime == -1) // 무조건 타임아웃이 아닌 값이 나와야함.
        {
            iValue = 0;
        }
        else if (iTime > 400) 
        {
            iValue = 0;
        }
        else if (iTime > 150)
        {
            iValue = 1;
        }
        else if (iTime > 50)
        {
            iValue = 2;
        }
        else 
        {
            iValue = 3;
        }

        return iValue;
    }

    public void ChangeActiveDomain()
    {
        // Alternates only between indices 0 and 1. The previous entry is kept if the new one has
        // no name, and CN users always get the CHINA entry.
        _iActiveDomain = (_iActiveDomain + 1) % 2;
        if (!string.IsNullOrEmpty(GetActiveDomain().strName))
        {
            _UsePing = GetActiveDomain();
        }
        Debug.Log("ChangeActiveDomain _iActiveDomain:" + _iActiveDomain);
    }
    #endregion
    #region Coroutine
    IEnumerator RelayServerListReq()
    {
        string strURL = string.Format( "{0}/RelayServerList_v4.php", GlobalDefine.szFtpUrl );
        using (var www = new WWW(strURL))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error)) {
                JSONNode rootNode = JSON.Parse(www.text);

                if (rootNode != null) {
                    // The list is cleared first, so a repeated fetch replaces the entries instead
                    // of adding to them.
                    _listDomainInfo.Clear();
                    JSONNode serverListNode = rootNode["SERVER_LIST"];
                    for (int i = 0; i < serverListNode.Count; i++) {
                        string sName = serverListNode[i]["Name"].Value;
                        string sDomain = serverListNode[i]["Domain"].Value;
                        _listDomainInfo.Add(new PingInfo(sName, sDomain));
                    }
                    // Appended after the fetched entries, so their positions depend on how many
                    // servers the list returned.
                    _listDomainInfo.Add(new PingInfo("PCCW", "203.0.113.1"));
                    _listDomainInfo.Add(new PingInfo("NTT", "203.0.113.2"));
                    _UsePing = GetActiveDomain();

                    // The ping loop starts only after a successful fetch and parse; on an error it
                    // never starts.
                    StartCoroutine(nameof(IECheckPingSignal));
                }
            } else {
                Debug.LogError("Error RelayServerCheck - " + www.error);
            }
        }
    }

    public void PrintPingLog(bool __isLobbyConneted, int __iDisconnectType)
    {
        // The callback formats its message only after every entry has been pinged.
        StartCoroutine(IEPingApiLog((string strMsg) => {
            string strPingApiLog = string.Format("Disconnect Lobby isConneted:{0} internetReachability:{1} Signal:{2} PingTime(Recommand):{3} DisconnectType:{4} \n{5}",
                __isLobbyConneted, Application.internetReachability.ToString(),
                Singleton<PingCheckerManager>.Instance.iStrengthSignal, Singleton<PingCheckerManager>.Instance.iPingTime,
                __iDisconnectType, strMsg);
            Debug.LogWarning(strPingApiLog);

            GameManager.Instance.DebugAPILog(strPingApiLog);
        }));
    }

    IEnumerator IEPingApiLog(System.Action<string> onComplete)
    {
        string strMsg = string.Empty;
        int idx = 0;

        // Entries are pinged one after another, so the total wait can reach the sum of their
        // fMaxFixTime values.
        foreach (PingInfo pingInfo in _listDomainInfo)
        {
            bool isLoop = true;
            float fPingTime = 0;
            pingInfo.PingStart();
            // Timeout설정 + Ip주소 문제로 Junk 주소가 들어가도 체크가능
            while (isLoop)
            {
                // No loss is counted here; a timed-out entry logs whatever RoundTripTime returns,
                // along with the elapsed fPingTime.
                isLoop = !pingInfo.IsDone();
                fPingTime += Time.deltaTime;
                if (fPingTime > pingInfo.fMaxFixTime)
                {
                    isLoop = false; ;
                }
                yield return null;
            }
            strMsg += string.Format("Index:{0} Address:{1} pingTime:{2} pingTime(delta):{3} \n", idx++, pingInfo.strDomain, pingInfo.RoundTripTime(), fPingTime);
        }
        onComplete(strMsg);
    }
    #endregion
}
