/*
 * Caches tournament data keyed by tournament number: the latest lobby info response, passwords,
 * re-entry counts, re-entry chat counts and re-entry title flags. It also derives prize figures
 * from a cached response. Server-ID lookups go through GameManager to find the table's tournament
 * number, then through the lobby info cache. The per-server getters return -1 when either step
 * finds nothing. The Add and Set methods overwrite any existing entry rather than failing on a
 * duplicate key.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentData
{
    Dictionary<int, LMSC_TMLobbyInfoRes> _dicTournaInfo = new Dictionary<int, LMSC_TMLobbyInfoRes>();
    Dictionary<int, string> _dicTournaPassword = new Dictionary<int, string>();
    Dictionary<int, byte> _dicReEntryTournament = new Dictionary<int, byte>(); // ReEntry 상태를 유지 할때 사용할 변수
    Dictionary<int, byte> _dicReEntryChat = new Dictionary<int, byte>(); // ReEntry 채팅을 했는지 유지 할때 사용할 변수
    Dictionary<int, bool> _dicReEntryTitle = new Dictionary<int, bool>(); // ReEntry Title 켜짐 상태

    /// <summary>
    /// The first call wins and repeats are ignored; the stored value is always true, so
    /// GetReEntryTitle only tests whether the key is present.
    /// </summary>
    public void AddReEntryTitle(int __iTournaNo)
    {
        if (_dicReEntryTitle.ContainsKey(__iTournaNo) == true)
        {
            return;
        }
        _dicReEntryTitle.Add(__iTournaNo, true);
    }

    public bool GetReEntryTitle(int __iTournaNo)
    {
        if (_dicReEntryTitle.ContainsKey(__iTournaNo) == true)
        {
            return true;
        }
        return false;
    }

    public void AddReEntryCnt(int __iTournaNo, byte __bReEntryCnt)
    {
        if (_dicReEntryTournament.ContainsKey(__iTournaNo))
        {
            _dicReEntryTournament[__iTournaNo] = __bReEntryCnt;
        }
        else
        {
            _dicReEntryTournament.Add(__iTournaNo, __bReEntryCnt);
        }
    }

    /// <summary>
    /// Clears only the re-entry counts; chat counts, titles, passwords and lobby info stay.
    /// </summary>
    public void ClearReEntryCnt()
    {
        _dicReEntryTournament.Clear();
    }

    //Re-entry 한 상태 유지.
    //  현재 로비에 접속 상태 토너를 유지. -1를 return 할때는 토너 유지를 안함.
    public int FindReEntryCnt(int __iTournaNo)
    {
        if (_dicReEntryTournament.ContainsKey(__iTournaNo) == true)
        {
            return _dicReEntryTournament[__iTournaNo];
        }
        return -1;
    }

    //Re-entry 한 상태 유지.
    public bool IsReEntryTournaNo(int __iTournaNo)
    {
        return _dicReEntryTournament.ContainsKey(__iTournaNo);
    }

    // 채팅을 했는지 유지
    public void SetReEntryChatCount(int __iTournaNo, byte __bCnt)
    {
        if (_dicReEntryChat.ContainsKey(__iTournaNo))
        {
            _dicReEntryChat[__iTournaNo] = __bCnt;
        }
        else
        {
            _dicReEntryChat.Add(__iTournaNo, __bCnt);
        }
    }

    // 채팅을 했는지 유지 
    public int GetReEntryChatCount(int __iTournaNo)
    {
        if (_dicReEntryChat.ContainsKey(__iTournaNo))
        {
            return _dicReEntryChat[__iTournaNo];
        }
        return 0;
    }

    public void AddPassword(int __iTournaNo, string __strPW)
    {
        if (_dicTournaPassword.ContainsKey(__iTournaNo))
        {
            _dicTournaPassword[__iTournaNo] = __strPW;
        }
        else
        {
            _dicTournaPassword.Add(__iTournaNo, __strPW);
        }
    }

    // 비밀번호가 없으면 "" 을 반환합니다.
    public string GetPassword(int __iTournaNo)
    {
        if (_dicTournaPassword.ContainsKey(__iTournaNo))
        {
            return _dicTournaPassword[__iTournaNo];
        }
        return string.Empty;
    }

    /// <summary>
    /// Always replaces the previous response, so later lookups see only the newest state for that
    /// tournament.
    /// </summary>
    public void AddData_TMLobbyInfoRes(LMSC_TMLobbyInfoRes __data)
    {
        if (_dicTournaInfo.ContainsKey(__data.t_tour_info.nTournamentNo))
        {
            _dicTournaInfo[__data.t_tour_info.nTournamentNo] = __data;
        }
        else
        {
            _dicTournaInfo.Add(__data.t_tour_info.nTournamentNo, __data);
        }
    }

    /// <summary>
    /// Returns null if GameManager knows no table for the server ID, or if that table's tournament
    /// has no cached lobby info.
    /// </summary>
    public LMSC_TMLobbyInfoRes FindTournaInfoByServerID(int serverId)
    {
        TargetGameTable _targetGameTable = GameManager.Instance.FindGameInfo(serverId);
        if (_targetGameTable != null)
        {
            if (!_dicTournaInfo.ContainsKey(_targetGameTable.nTournamentNo))
            {
                return null;
            }

            return _dicTournaInfo[_targetGameTable.nTournamentNo];
        }
        return null;
    }

    public LMSC_TMLobbyInfoRes FindTournaInfoByTournaNo(int nTournamentNo)
    {
        if (_dicTournaInfo.ContainsKey(nTournamentNo))
        {
            return _dicTournaInfo[nTournamentNo];
        }

        return null;
    }

    /// <summary>
    /// Returns null for a null input. For a bPrizeSet value other than 0, 1 or 2 it returns an
    /// empty list. The player count used is at least wMinRegistration: for example, 12 entrants
    /// with a minimum of 20 are computed as 20.
    /// </summary>
    public List<FPF_PrizeTable> GetPrizeList(LMSC_TMLobbyInfoRes tournaInfo)
    {
        if (tournaInfo == null)
        {
            return null;
        }

        int totalPlayers = tournaInfo.t_tour_info.wTotalEntrantCnt;

        if (tournaInfo.t_tour_info.wTotalEntrantCnt < tournaInfo.wMinRegistration)
        {
            totalPlayers = tournaInfo.wMinRegistration;
        }
        
        List<FPF_PrizeTable> res = new List<FPF_PrizeTable>();

        if (tournaInfo.bPrizeSet == 0) 
        {
            TournamentPrizeTable.MakeForMoney(
                totalPlayers,
                GetTotalPrize(tournaInfo),
                ref res,
                150
            );
        }
        else if (tournaInfo.bPrizeSet == 1) 
        {
            // The ticket variant takes the buy-in and per-ticket prize instead of the player
            // count.
            TournamentPrizeTable.MakeForTicket(
                tournaInfo.t_tour_info.dwBuyin,
                tournaInfo.n64PrizePerTicket,
                GetTotalPrize(tournaInfo),
                ref res,
                150
            );
        }
        else if (tournaInfo.bPrizeSet == 2)
        {
            TournamentPrizeTable.MakeForMoney2(
                totalPlayers,
                GetTotalPrize(tournaInfo),
                ref res,
                150
            );
        }

        return res;
    }

    public List<FPF_PrizeTable> GetPrizeList(int serverId)
    {
        LMSC_TMLobbyInfoRes _tourInfo = FindTournaInfoByServerID(serverId);
        return GetPrizeList(_tourInfo);
    }

    public long GetTotalPrize(int serverId)
    {
        LMSC_TMLobbyInfoRes _tourInfo = FindTournaInfoByServerID(serverId);
        return GetTotalPrize(_tourInfo);
    }

    /// <summary>
    /// Sums buy-ins (double buy-ins count twice), rebuys at the buy-in price and add-ons at
    /// dwAddon. It raises the sum to wMinRegistration × buy-in, deducts a fee of
    /// wPrizeFeeRate/10000 and then raises the result to lGuarantee. Example: buy-in 1000 with 10
    /// buy-ins, 2 doubles, 3 rebuys and 4 add-ons at 500 gives 19000. A minimum of 20 lifts it to
    /// 20000, a rate of 1000 takes 2000 and leaves 18000, and a guarantee of 25000 makes it 25000.
    /// </summary>
    public long GetTotalPrize(LMSC_TMLobbyInfoRes tournaInfo)
    {
        if (tournaInfo == null)
        {
            return 0;
        }

        long prizePool = tournaInfo.t_chip_info.wBuyinCnt * tournaInfo.t_tour_info.dwBuyin;
        prizePool += tournaInfo.t_chip_info.wDoubleBuyinCnt * (tournaInfo.t_tour_info.dwBuyin * 2);
        prizePool += tournaInfo.t_chip_info.wRebuyCnt * tournaInfo.t_tour_info.dwBuyin;
        prizePool += tournaInfo.t_chip_info.wAddonCnt * tournaInfo.t_semi_info.dwAddon;
        long nMinimumRegist = tournaInfo.wMinRegistration * tournaInfo.t_tour_info.dwBuyin;

        if (prizePool < nMinimumRegist)
            prizePool = nMinimumRegist;

        if (tournaInfo.t_tour_info.wPrizeFeeRate > 0)
        {
            float feeRate = tournaInfo.t_tour_info.wPrizeFeeRate / 10000f;
            // The cast to long drops the fraction of the fee.
            long fee = (long)(prizePool * feeRate);
            prizePool -= fee;
        }

        // The guarantee is applied after the fee, so it is a floor on the net pool.
        if (prizePool < tournaInfo.t_tour_info.lGuarantee)
            prizePool = tournaInfo.t_tour_info.lGuarantee;

        return prizePool;
    }


    public int GetTournaInfoRebuyCount(int serverId)
    {
        LMSC_TMLobbyInfoRes _tournaTionInfo = FindTournaInfoByServerID(serverId);
        if (_tournaTionInfo == null)
        {
            return -1;
        }

        return _tournaTionInfo.t_semi_info.bRebuyCount;
    }

    public int GetTournaInfoAddonCount(int serverId)
    {
        LMSC_TMLobbyInfoRes _tournaTionInfo = FindTournaInfoByServerID(serverId);
        if (_tournaTionInfo == null)
        {
            return -1;
        }

        return _tournaTionInfo.t_semi_info.bAddonCount;
    }

    public int GetTournaInfoReEntryCount(int serverId)
    {
        LMSC_TMLobbyInfoRes _tournaTionInfo = FindTournaInfoByServerID(serverId);
        if (_tournaTionInfo == null)
        {
            return -1;
        }

        // Reads the re-entry limit from the tournament info, unlike the rebuy and addon counts,
        // which come from the semi info.
        return _tournaTionInfo.t_tour_info.bReEntryLimitedCount;
    }

    /// <summary>
    /// Returns how many rebuys have been taken in the tournament, not the limit that
    /// GetTournaInfoRebuyCount reads.
    /// </summary>
    public int GetTournaInfRebuyCnted(int serverId)
    {
        LMSC_TMLobbyInfoRes _tournaTionInfo = FindTournaInfoByServerID(serverId);
        if (_tournaTionInfo == null)
        {
            return -1;
        }

        return _tournaTionInfo.t_chip_info.wRebuyCnt;
    }

    public int GetTournaInfAddonCnted(int serverId)
    {
        LMSC_TMLobbyInfoRes _tournaTionInfo = FindTournaInfoByServerID(serverId);
        if (_tournaTionInfo == null)
        {
            return -1;
        }

        return _tournaTionInfo.t_chip_info.wAddonCnt;
    }
}
