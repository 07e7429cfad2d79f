/*
 * Holds the client-side lobby data: seed-money range checks, registries of servers and table
 * options, per-table card and fee data, and the sit-and-go and tournament lists. Incoming server
 * records (the MS_ types) are copied or filtered into these classes. TableOptions keys options by
 * option number and filters them by SINo, seed range, seat count and moneyType. GameTable derives
 * the blinds, default buy-in and entry fee from the TableOption it is given. TournamentList keeps
 * accepted tournaments in a dictionary and rebuilds its sorted lobby lists after each load. Some
 * registries add or replace by key, while several constructors use Dictionary.Add and throw on a
 * duplicate key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class DataModel
{
	/// <summary>
	/// Seed money must exceed this for IsSeedMoneySection and IsSmallSeedMoney; the test is strict,
	/// so exactly 10 fails.
	/// </summary>
	private const long MIN_SEED_MONEY = 10;
	/// <summary>
	/// Threshold for IsAntiSmallSeedMoney, which passes from 10000 upward.
	/// </summary>
	private const long ANTI_MIN_SEED_MONEY = 9999;
	private const long MAX_SEED_MONEY = 1000000;
	private const long MAX_SEED_MONEY_KOR = 250000;

	/// <summary>
	/// The upper bound that IsSeedMoneySection, IsBigSeedMoney and GameTable's seed-based buy-in
	/// compare against, fixed at 250000.
	/// </summary>
	public static long GetMaxSeedMoney()
	{
		return MAX_SEED_MONEY_KOR;
	}

	/// <summary>
	/// True for seed money in (10, 250000]: 10 gives false, 11 and 250000 give true, 250001 gives
	/// false. Most TableOptions filters rely on this range.
	/// </summary>
	public static bool IsSeedMoneySection(long lSeedMoney)
	{
		long maxSeedMoney = GetMaxSeedMoney();
		if (lSeedMoney > MIN_SEED_MONEY && lSeedMoney <= maxSeedMoney)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True from 250001 upward, so no seed is both in the section and big.
	/// </summary>
	public static bool IsBigSeedMoney(long lSeedMoney)
	{
		long maxSeedMoney = GetMaxSeedMoney();
		if (lSeedMoney > maxSeedMoney)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the lower bound is checked, so any seed above 10 passes, however large.
	/// </summary>
	public static bool IsSmallSeedMoney(long lSeedMoney)
	{
		if (lSeedMoney > MIN_SEED_MONEY)
		{
			return true;
		}
		return false;
	}

	public static bool IsAntiSmallSeedMoney(long lSeedMoney)
	{
		if (lSeedMoney > ANTI_MIN_SEED_MONEY)
		{
			return true;
		}
		return false;
	}
}

public class PacketPackage
{
	public int iServerId;
	public HS_PK_HEADER pck;
}

public class ServerIdInfo
{
	public int iServerId;	//id
	public int iArg1;		//등급, 칩 D-2, 머니 D-3, C-4, B-5, A-6	


	public ServerIdInfo() { }
	public ServerIdInfo(int id, int kind) { iServerId = id; iArg1 = kind; }
}


public class ContactInfo
{
	public string	strName;
	public int		iPhoto;
	public string 	strNumber;
	public string	strFB_InviteToken;
}

public class FacebookUserInfo
{
	public string strName;
	public string strFBID;
}


public class UserID
{
	public UserID(string id, string pw, long facebookNo)
	{
		this.id = id;
		this.pw = pw;
		this.facebookNo = facebookNo;
	}

	public long facebookNo = 0;
	public string id = "";
	public string pw = "";
}


public class GSInfo
{
	public enum eType
	{
		eType_Fulpot = 0,						// 영싼포트 (1천원~1만원)
		eType_FullHouse = 1,					// 풀하우스 (1만원 이상)
	}

	public GSInfo(string ip, int port, byte type)
	{
		this.ip = ip;
		this.port = port;
		this.bType = type;
	}

	public string ip = "";
	public int port = 0;
	public byte bType = 0;
};


// 토너먼트 결과 리스트 
public class sTournaResultUser
{
	// Note!! 성적이 높은 순서부터 저장
	public sTournaResultUser(int u, string name)
	{
		usn = u;
		szNickName = name;
	}

	public int usn = 0;
	public string szNickName = "";
}

public class EventPopInfo
{
	public int iNo;
	public string strImg;
	public int iType;
	public string strContent;
	public int iSortNum;
	public Action<EventPopInfo> callback_Click;

	public EventPopInfo(int no, string img, int type, string content, int __iSortNum)
	{
		iNo = no;
		strImg = img;
		iType = type;
		strContent = content;
		iSortNum = __iSortNum;
	}
}

public class FBFriends
{
	public FBFriends(long id, string name) { lUserId = id; sName = name; }

	public long lUserId = 0;
	public string sName = "";
}

public class TargetGameTable
{
	public enum eJoinType
	{
		ROOM_CONNECT_CREATE,		// 룸 생성
		ROOM_CONNECT_JOIN,			// 조인(게임룸)
		ROOM_CONNECT_JOIN_WATCH,	// 조인(관전룸)
	}
	public ushort _wTableNo = 0;
	public byte _GSNo = 0;
	public byte _SINo = 0;
	/// <summary>
	/// Starts at 1, the value of ROOM_CONNECT_JOIN, which matches what InitTargetGameInfo sets.
	/// </summary>
	public byte _bJoinType = 1;
	public byte _bSeatType = 0;

	public int nTournamentNo;
	public string _strPW = null;

	public TargetGameTable() { InitTargetGameInfo(); }
	/// <summary>
	/// Copies every field, so later changes to the source's fields do not reach the copy.
	/// </summary>
	public TargetGameTable(TargetGameTable table)
	{
		_wTableNo 		= table._wTableNo;
		_GSNo 			= table._GSNo;
		_SINo 			= table._SINo;
		_bJoinType 		= table._bJoinType;
		_bSeatType 		= table._bSeatType;
		nTournamentNo = table.nTournamentNo;
		_strPW = table._strPW;
	}

	/// <summary>
	/// The ClientType argument is stored as _SINo. seattype comes before jointype in the
	/// parameters, the reverse of the field order, so check argument order when calling.
	/// </summary>
	public TargetGameTable(ushort usTableNo, byte GSNo, byte ClientType, byte seattype, byte jointype, ushort wOptionNo, int nTournaNo = 0, string strPW = null)
	{
		this._wTableNo 	= usTableNo;
		this._GSNo 		= GSNo;
		this._SINo 		= ClientType;
		this._bJoinType = jointype;
		this._bSeatType = seattype;
		this.nTournamentNo = nTournaNo;
		this._strPW = strPW;
	}

	/// <summary>
	/// Resets to an empty join target; _strPW is left as it was.
	/// </summary>
	public void InitTargetGameInfo()
	{
		this._wTableNo 	= 0;
		this._GSNo 		= 0;
		this._SINo 		= 0;
		this._bJoinType = (byte)eJoinType.ROOM_CONNECT_JOIN;
		this._bSeatType = 0;
		this.nTournamentNo = 0;
	}
}

public class TimeOfferInfo
{
	public int		_iSeq;
	/// <summary>
	/// These defaults are overwritten by the only constructor.
	/// </summary>
	public DateTime _dtEndTime 		= DateTime.Now;
	public string 	_strUrl 		= string.Empty;
	public string 	_strUrlBtn0 	= string.Empty;
	public string 	_strUrlBtn1 	= string.Empty;
	public string	_strProductId 	= string.Empty;

	public TimeOfferInfo(int iSeq, DateTime dtEndTime, string strUrl, string strUrlBtn0, string strUrlBtn1, string strProductId)
	{
		_iSeq = iSeq;
		_dtEndTime 		= dtEndTime;
		_strUrl 		= strUrl;
		_strUrlBtn0 	= strUrlBtn0;
		_strUrlBtn1 	= strUrlBtn1;
		_strProductId 	= strProductId;
	}
}

public class CreateRoom
{
	public byte		bSINo;
	public ushort	wTableOptionNo;
	public byte		bOptionType;
	public byte		bMaxSeat;
	public string	szTablePW = "";

	public CreateRoom(MS_CreateRoom data)
	{
		this.bSINo 			= data.bSINo;
		this.wTableOptionNo	= data.wTableOptionNo;
		this.bOptionType 	= data.bOptionType;
		this.bMaxSeat 		= data.bMaxSeat;
		this.szTablePW 		= data.szTablePW;
	}
}

public class GameServerList
{
	private Dictionary<byte, MS_GSInfo> table = new Dictionary<byte, MS_GSInfo>();

	public GameServerList()
	{
	}

	/// <summary>
	/// A null array leaves the list empty. A duplicate bGSNo inside the array throws
	/// ArgumentException, unlike Add, which replaces the entry.
	/// </summary>
	public GameServerList(MS_GSInfo[] infos)
	{
		if (infos == null) return;

		foreach (MS_GSInfo info in infos)
		{
			table.Add(info.bGSNo, info);
		}

	}

	public void Add(MS_GSInfo info)
	{
		if (!(table.ContainsKey(info.bGSNo)))
		{
			table.Add(info.bGSNo, info);
		}
		else
		{
			table[info.bGSNo] = info;
		}
	}

	/// <summary>
	/// infos must not be null, since foreach over null throws; each entry goes through Add, so a
	/// later entry wins on a repeated bGSNo.
	/// </summary>
	public void AddRange(MS_GSInfo[] infos)
	{

		foreach (MS_GSInfo info in infos)
		{
			Add(info);
		}

	}

	public void Remove(byte number)
	{
		table.Remove(number);
	}

	/// <summary>
	/// Returns null instead of throwing for an unknown server number.
	/// </summary>
	public MS_GSInfo Find(byte number)
	{
		if (!(table.ContainsKey(number)))
		{
			return null;
		}

		return table[number];
	}
}

public class TableOption
{
	public TableOption()
	{
		moneyType = 0;
	}

	/// <summary>
	/// Table money and entry fee are the big blind (twice the seed) times the recommended and
	/// minimum buy-in limits: seed 100 with recommend 50 and min 20 gives 10000 and 4000.
	/// </summary>
	public TableOption(MS_TableOption option)
	{
		wTableOptionNo = option.wTableOptionNo;
		n64SeedMoney = option.n64SeedMoney;
		n64TableMoney = (n64SeedMoney * 2) * (ushort)option.wBuyInLimitRecommend;
		n64EnterFee = (n64SeedMoney * 2) * (ushort)option.wBuyInLimitMin;
		bSINo = option.bSINo;
		bUseType = option.bUseType;
		
		// With moneyType 0, GetList keeps such an option for SINo 1, 3, 24 or 25 only if moneyType
		// is later set to 1 or 2.
		moneyType = 0;
		bMaxSeat = 0;
	}

	/// <summary>
	/// Channel options use fixed multiples of the seed instead: seed 100 gives table money 5000 and
	/// entry fee 8000. SINo comes from the caller, not from the record.
	/// </summary>
	public TableOption(MS_MCChannelInfo option, byte SINo)
	{
		wTableOptionNo = option.wTableOptionNo;
		n64SeedMoney = option.n64SeedMoney;
		n64TableMoney = n64SeedMoney * 50;
		n64EnterFee = n64SeedMoney * 80;
		nUsableTableCnt = option.nUsableTableCnt;
		userCount = option.nUserCnt;
		bSINo = SINo;
		moneyType = 0;
		bMaxSeat = option.bMaxSeat;
	}

	public ushort wTableOptionNo;
	public Int64 n64SeedMoney;
	public Int64 n64TableMoney;
	public Int64 n64EnterFee;
	public int nUsableTableCnt;

	public byte bSINo;
	public byte bUseType;//0 일반 게임/1 VIP 게임/2 Fun 게임

	public int userCount;
	public bool isRecommand;	// 추천 옵션인지?
	public int iEnumerate;	// 리스트에 보일 순서

	/// <summary>
	/// Read by GetList and GetList_FreeRoom: SINo 1 and 3 need 1, SINo 24 and 25 need 2. Every
	/// constructor here sets 0.
	/// </summary>
	public byte moneyType;

	/// <summary>
	/// A value of 2 marks two-seat options: GetList excludes them and GetList_FreeRoom returns only
	/// them.
	/// </summary>
	public byte bMaxSeat = 0;
};

public class TableOptions
{
	/// <summary>
	/// Options keyed by wTableOptionNo widened to uint; public, so callers can change it directly.
	/// </summary>
	public Dictionary<uint, TableOption> table = new Dictionary<uint, TableOption>();

	/// <summary>
	/// Inserts or replaces, logging each add. Every caller passes option.wTableOptionNo as the key,
	/// so the ContainsKey test and the key written always match.
	/// </summary>
	void AddTableOption(ushort wTableOptionNo, TableOption option)
	{
		Debug.Log("DataModel::AddTableOption Add bSINo:"+option.bSINo + " wTableOptionNo:" + option.wTableOptionNo + " n64TableMoney:" + option.n64TableMoney + " n64SeedMoney:" + option.n64SeedMoney + " userCount:" + option.userCount + " nUsableTableCnt:" + option.nUsableTableCnt + " moneyType:" + option.moneyType);
		if (!(table.ContainsKey(option.wTableOptionNo)))
		{
			table.Add(wTableOptionNo, option);
		}
		else
		{
			table[wTableOptionNo] = option;
		}
	}

	public TableOptions()
	{

	}

	/// <summary>
	/// Keeps only SINo 1 and 15 whose seed lies in (10, 250000]; other options are dropped
	/// silently. options must not be null.
	/// </summary>
	public TableOptions(TableOption[] options)
	{
		foreach (TableOption option in options)
		{
			if (option.bSINo == 1
			|| option.bSINo == 15)
			{
				if (IsSeedMoneySection(option.n64SeedMoney))
				{
					AddTableOption(option.wTableOptionNo, option);
				}
			}
		}
	}


	/// <summary>
	/// Keeps only SINo 3 within the seed section, converting each record through
	/// TableOption(MS_TableOption).
	/// </summary>
	public TableOptions(MS_TableOption[] options)
	{
		foreach (MS_TableOption option in options)
		{
			if ((option.bSINo == 3)&& (IsSeedMoneySection(option.n64SeedMoney)))
			{
				TableOption tb = new TableOption(option);
				AddTableOption(option.wTableOptionNo, tb);
			}
		}
	}

	public long GetMaxSeedMoney()
	{
		return DataModel.GetMaxSeedMoney();
	}

	public bool IsSeedMoneySection(long lSeedMoney)
	{
		return DataModel.IsSeedMoneySection(lSeedMoney);
	}

	bool IsSmallSeedMoney(long lSeedMoney)
	{
		return DataModel.IsSmallSeedMoney(lSeedMoney);
	}

	bool IsBigSeedMoney(long lSeedMoney)
	{
		return DataModel.IsBigSeedMoney(lSeedMoney);
	}

	/// <summary>
	/// Accepts SINo 1, 15, 3 and 8 with seed above 10 and no upper limit, and SINo 24 and 25 at any
	/// seed. SINo 1 with seed 500000 passes here although IsSeedMoneySection would reject it.
	/// </summary>
	bool IsAddOption(MS_TableOption option)
	{
		if (IsSmallSeedMoney(option.n64SeedMoney))
		{
			if(option.bSINo == 1
				|| option.bSINo == 15
				|| option.bSINo == 3
				|| option.bSINo == 8)
			{
				return true;
			}
		}

		if (option.bSINo == 24 || option.bSINo == 25)
		{
			return true;
		}

		return false;
	}

	public void Add(MS_TableOption option)
	{
		if (IsAddOption(option))
		{
			TableOption tb = new TableOption(option);
			AddTableOption(tb.wTableOptionNo, tb);
		}
	}

	/// <summary>
	/// SINo 2 is always refused; anything else must be in the seed section.
	/// </summary>
	public void Add(TableOption option)
	{
		if (option.bSINo == 2) return;

		if (IsSeedMoneySection(option.n64SeedMoney))
		{
			AddTableOption(option.wTableOptionNo, option);
		}
	}

	/// <summary>
	/// Filters SINo 1 and 15 in the seed section; Add(TableOption) then repeats the section and
	/// SINo 2 checks, which these options already pass.
	/// </summary>
	public void AddRange(MS_TableOption[] options)
	{
		foreach (MS_TableOption option in options)
		{
			if (option.bSINo == 1 || option.bSINo == 15)
			{
				if (IsSeedMoneySection(option.n64SeedMoney))
				{
					TableOption tb = new TableOption(option);
					Add(tb);
				}
			}
		}
	}

	/// <summary>
	/// Builds a new list per call, in dictionary order, of one SINo's options without two-seat
	/// ones. SINo 1 and 3 also need moneyType 1, SINo 24 and 25 need moneyType 2, and any other
	/// SINo passes with no moneyType test.
	/// </summary>
	public List<TableOption> GetList(byte bSINo)
	{
		List<TableOption> list = new List<TableOption>();

		foreach (KeyValuePair<uint, TableOption> item in table)
		{
			if (item.Value.bSINo == bSINo)
			{
				if(item.Value.bMaxSeat!=2)
				{
					if (bSINo == 1 || bSINo == 3)
					{
						if (item.Value.moneyType == 1)
						{
							list.Add(item.Value);
						}
					}
					else if (bSINo == 24 || bSINo == 25)
					{
						if (item.Value.moneyType == 2)
						{
							list.Add(item.Value);
						}
					}
					else
					{
						list.Add(item.Value);
					}
				}
			}
		}

		return list;
	}
	
	/// <summary>
	/// Same filter as GetList but keeps only options with bMaxSeat 2.
	/// </summary>
	public List<TableOption> GetList_FreeRoom(byte bSINo)
	{
		List<TableOption> list = new List<TableOption>();

		foreach (KeyValuePair<uint, TableOption> item in table)
		{
			if (item.Value.bSINo == bSINo)
			{
				if(item.Value.bMaxSeat==2)
				{
					if (bSINo == 1 || bSINo == 3)
					{
						if (item.Value.moneyType == 1)
						{
							list.Add(item.Value);
						}
					}
					else if (bSINo == 24 || bSINo == 25)
					{
						if (item.Value.moneyType == 2)
						{
							list.Add(item.Value);
						}
					}
					else
					{
						list.Add(item.Value);
					}
				}
			}
		}

		return list;
	}
	
	/// <summary>
	/// Gold lobby list: every option of the gold SINo, plus options of the base SINo (3 for gold
	/// 25, else 1) whose seed is outside (10, 250000] and below 100000000. For base SINo 1, seeds
	/// 500000 and 5 are included, seed 1000 is not.
	/// </summary>
	public List<TableOption> GetList_GoldGame(byte bSINo_Gold)
	{
		byte bSINo_BasePos=1;

		if(bSINo_Gold==25)
		{
			bSINo_BasePos = 3;
		}

		// The shared instance serves only the range check, which depends on the seed alone; the
		// options come from this instance's table.
		TableOptions tableOptions = DataHelper.Instance().FindOrCreateNew<TableOptions>();

		List<TableOption> list = new List<TableOption>();

		foreach (KeyValuePair<uint, TableOption> item in table)
		{
			if (item.Value.bSINo == bSINo_Gold)
			{
				list.Add(item.Value);
			}
			else if (item.Value.bSINo == bSINo_BasePos&&tableOptions.IsSeedMoneySection(item.Value.n64SeedMoney)==false
					&& 100000000>item.Value.n64SeedMoney)
			{
				list.Add(item.Value);
			}	
		}

		return list;
	}

	/// <summary>
	/// Arena tables (byType, the monthly SINo 20 to 22) or all other tables, lowest seed money
	/// first.
	/// </summary>
	public List<TableOption> List_SortTop(bool byType = false)
	{
		List<TableOption> list = new List<TableOption>();

		foreach (KeyValuePair<uint, TableOption> item in table)
		{
			bool isArena = item.Value.bSINo >= FPDefine.MD_CLIENTTYPE_MONTHLY_TURBO_HO && item.Value.bSINo <= FPDefine.MD_CLIENTTYPE_MONTHLY_ALLIN_FOLD_HO;
			if (isArena == byType)
			{
				list.Add(item.Value);
			}
		}

		// List.Sort is not stable, so options with equal seed money may come back in any order.
		list.Sort((__a, __b) => __a.n64SeedMoney.CompareTo(__b.n64SeedMoney));
		return list;
	}

	/// <summary>
	/// Keys are collected first because removing from a Dictionary while enumerating it throws
	/// InvalidOperationException.
	/// </summary>
	public void RemoveSINo(byte bSINo)
	{
		List<uint> list = new List<uint>();

		foreach (KeyValuePair<uint, TableOption> item in table)
		{
			if (item.Value.bSINo == bSINo)
			{
				list.Add(item.Value.wTableOptionNo);
			}
		}

		foreach (uint no in list)
		{
			Remove(no);
		}
	}

	public void Remove(uint No)
	{
		table.Remove(No);
	}

	/// <summary>
	/// Returns null for an unknown option number.
	/// </summary>
	public TableOption Find(uint No)
	{
		if (!(table.ContainsKey(No)))
		{
			return null;
		}

		return table[No];
	}
};


public class TableCardInfo
{
	public byte SINo;
	public uint dwTableNo;	// 현재 게임정보가 유효한 테이블번호 - 퀵조인에서 이용한다.
	public uint dwStageNo;	// 베팅구간. 아직 사용되지 않는다.

	public byte[] bTableCard = new byte[5];		// 부모창에 있는 카드정보
	public byte[] bTableCardTwice = new byte[5];		// 부모창에 있는 카드정보 (런이빗 두번째 카드목록)

	public byte[,] bUserCard = new byte[9, 4];		// 클라이언트 인덱스 기준.

	/// <summary>
	/// Changing the game kind also clears all cards and dwStageNo, so set SINo before filling the
	/// arrays.
	/// </summary>
	public void SetSINo(byte __sino)
	{
		SINo = __sino;
		Reset();
	}

	// [__bBoardIdx] 0은 첫번쨰 배열 1은 두번째 배열
	public byte[] GetHICard(byte __bSeat, byte[] __barrHiCards, byte __bBoardIdx = 0)
	{
		// SINo 0 is only logged; the method still runs and takes the non-SINo-3 path.
		if (SINo == 0)
		{
			Debug.LogError("No GameTable SINo??");

		}

		byte[] hi = new byte[5];

		// With no index list only the seat's first two hole cards are copied; the other three
		// slots stay 0.
		if (__barrHiCards == null)
		{
			hi[0] = bUserCard[__bSeat, 0];
			hi[1] = bUserCard[__bSeat, 1];
			return hi;
		}

		// __barrHiCards needs at least five entries, the seat must be 0 to 8 and hole indices 0 to
		// 3, or the array access throws IndexOutOfRangeException.
		for (int i = 0; i < 5; ++i)
		{
			// For SINo 3 the first two indices pick hole-card columns and the last three index the
			// board directly.
			if (SINo == 3)
			{
				if(i<2)
				{
					hi[i] = bUserCard[__bSeat, __barrHiCards[i]];
				}
				else
				{
					hi[i] = bTableCard[__barrHiCards[i]];
				}
			}
			else
			{
				// Otherwise an index below 2 is a hole card and 2 to 6 map to board slots 0 to 4:
				// {0,1,2,3,4} gives hole 0, hole 1, then board 0, 1 and 2 of the board chosen by
				// __bBoardIdx.
				if(__barrHiCards[i] < 2)
				{
					hi[i] = bUserCard[__bSeat, __barrHiCards[i]];
				}
				else
				{
					if(__bBoardIdx == 0 )
					{
						hi[i] = bTableCard[__barrHiCards[i] - 2];
					}
					else
					{
						hi[i] = bTableCardTwice[__barrHiCards[i] - 2];
					}
				}
			}
		}

		return hi;
	}

	/// <summary>
	/// Clears cards and stage only; SINo and dwTableNo are kept.
	/// </summary>
	public void Reset()
	{
		dwStageNo = 0;

		for (int i = 0; i < 5; ++i)
		{
			bTableCard[i] = 0;
			bTableCardTwice[i] = 0;
		}

		for (int i = 0; i < 9; ++i)
		{
			for (int j = 0; j < 4; ++j)
			{
				bUserCard[i, j] = 0;
			}
		}

	}

	public void DebugLog()
	{
		Debug.Log("TableCardInfo Table Card Num:" + bTableCard[0] + " " + bTableCard[1] + " " + bTableCard[2] + " " + bTableCard[3] + " " + bTableCard[4]);
		Debug.Log("TableCardInfo bTableCardTwice Card Num:" + bTableCardTwice[0] + " " + bTableCardTwice[1] + " " + bTableCardTwice[2] + " " + bTableCardTwice[3] + " " + bTableCardTwice[4]);
		for (int i = 0; i < 9; ++i)
		{
			Debug.Log("TableCardInfo User i:" + i + "Card Num:" + bUserCard[i, 0] + " " + bUserCard[i, 1] + bUserCard[i, 2] + " " + bUserCard[i, 3]);
		}
	}
};

public class GameTable
{
	public ushort wTableNo = 0;
	public ushort wTableOptionNo = 0;
	public byte bReal = 0;
	public byte bManualAnte = 0;
	public byte bMaxSeat = 0;	// 테이블 최대 허용 좌석수
	public byte bOptionType = 0;
	public byte bSeatCount = 0;
	public byte bWaitCount = 0;
	public Int64 n64AvgPot = 0;
	public byte bPlrsFlop = 0;
	public byte bHandsHour = 0;
	public byte bGSNo = 0;	// 게임서버 인덱스
	public byte bSINo = 0;

	/// <summary>
	/// Must be set before SBlindMoney, BBlindMoney or the buy-in helpers are used, since they read
	/// it without a null check.
	/// </summary>
	public TableOption sOption = null;
	public Int64 lDefaltBuyin = 0;
	public Int64 lEnterFee = 0;

	public Int64 SBlindMoney
	{
		get { return sOption.n64SeedMoney; }
	}

	/// <summary>
	/// The big blind is twice the seed: seed 500 gives 1000.
	/// </summary>
	public Int64 BBlindMoney
	{
		get { return sOption.n64SeedMoney * 2; }
	}

	public Int64 EnterFee
	{
		get
		{
			return lEnterFee;
		}
	}

	public GameTable()
	{

	}

	/// <summary>
	/// Builds a table from header data only, so seat, wait, pot and server figures stay 0.
	/// </summary>
	public GameTable(MS_TableInfo_H info, TableOption tmpOption)
	{
		wTableNo = info.wTableNo;
		wTableOptionNo = info.wTableOptionNo;
		bReal = info.bManualAnte;
		bManualAnte = info.bManualAnte;
		bMaxSeat = info.bMaxSeat;
		bOptionType = info.bOptionType;

		// 옵션 정보
		if(tmpOption == null)
		{
			// With no option the constructor stops here, leaving sOption null and buy-in and fee
			// at 0.
			Debug.LogWarning("DataModel::GameTable Find Not optionNo ->:" + wTableOptionNo );
			return;
		}
		sOption = tmpOption;
		bSINo = sOption.bSINo;

		// SINo 6 buys in with the table money and pays it as the entry fee. bSINo is assigned
		// before this chain because the helpers called below read it.
		if (bSINo == 6)
		{
			lDefaltBuyin = sOption.n64TableMoney;
			lEnterFee = lDefaltBuyin;
		}
		else if (Define.BITGAMEKIND(8, bSINo))
		{
			// For this kind GetEnterFee returns the buy-in itself, so both values end up equal.
			lDefaltBuyin = GetDefaultBuyin(sOption.bSINo, sOption.n64SeedMoney, sOption.n64TableMoney);
			// The first argument is the option's SINo, as in the MS_TableInfo constructor.
			lEnterFee = GetEnterFee(sOption.bSINo, lDefaltBuyin, BBlindMoney);
		}
		else if (Define.BITGAMEKIND(7, bSINo))
		{
			lDefaltBuyin = GameManager.Instance.GetDefaultBuyin(sOption.n64SeedMoney, bSINo);
			// Entry fee is 20 big blinds: seed 100 gives 4000.
			lEnterFee = BBlindMoney * 20;
		}
		else
		{
			lDefaltBuyin = GameManager.Instance.GetDefaultBuyin(sOption.n64SeedMoney, bSINo);
			// Here the fee is 100 big blinds, against 40 in the MS_TableInfo constructor: seed 100
			// gives 20000 here and 8000 there.
			lEnterFee = BBlindMoney * 100;
		}
	}

	/// <summary>
	/// Full table record with header, seat counts, statistics and server number. option must not be
	/// null, as its bSINo is read directly.
	/// </summary>
	public GameTable(MS_TableInfo info, TableOption option)
	{
		wTableNo = info.info_h.wTableNo;
		wTableOptionNo = info.info_h.wTableOptionNo;
		bReal = info.info_h.bManualAnte;
		bManualAnte = info.info_h.bManualAnte;
		bMaxSeat = info.info_h.bMaxSeat;
		bOptionType = info.info_h.bOptionType;
		bSeatCount = info.info_m.bSeatCount;
		bWaitCount = info.info_m.bWaitCount;
		n64AvgPot = info.info_t.n64AvgPot;
		bPlrsFlop = info.info_t.bPlrsFlop;
		bHandsHour = info.info_t.bHandsHour;
		bGSNo = info.bGSNo;

		//옵션 정보
		sOption = option;
		bSINo = option.bSINo;
		if (bSINo == 6)
		{
			lDefaltBuyin = sOption.n64TableMoney;
			lEnterFee = lDefaltBuyin;
		}
		else if (Define.BITGAMEKIND(8, bSINo))
		{
			lDefaltBuyin = GetDefaultBuyin(sOption.bSINo, sOption.n64SeedMoney, sOption.n64TableMoney);
			lEnterFee = GetEnterFee(sOption.bSINo, lDefaltBuyin, BBlindMoney);
		}
		else if (Define.BITGAMEKIND(7, bSINo))
		{
			lDefaltBuyin = GameManager.Instance.GetDefaultBuyin(sOption.n64SeedMoney, bSINo);
			lEnterFee = BBlindMoney * 20;
		}
		else
		{
			lDefaltBuyin = GameManager.Instance.GetDefaultBuyin(sOption.n64SeedMoney, bSINo);
			lEnterFee = BBlindMoney * 40;
		}
	}

	/// <summary>
	/// Seed-based buy-in: 200 seeds (100 big blinds) above 250000, else 100 seeds. Seed 1000 gives
	/// 100000, seed 300000 gives 60000000.
	/// </summary>
	Int64 GetDefaultBuyin(Int64 lSeedMoney, byte bSINo)
	{
		Int64 lDefaultBuyin = 0;

		Int64 maxSeedMoney = DataModel.GetMaxSeedMoney();
		if(lSeedMoney > maxSeedMoney)
		{
			lDefaultBuyin = lSeedMoney * 2 * 100;
		}
		else
		{
			lDefaultBuyin = lSeedMoney * 2 * 50;
		}

		return lDefaultBuyin;
	}

	// 앤티금액 계산. 
	//	 arg[1]: 시드머니에 대한 앤티금액을 계산하기 위함.
	//    게임예약/게임초대 등에서 사용한다.
	// 앤티금액이 없는 경우는 0을 리턴한다.
	Int64 GetAnteMoney(byte __bSINo, Int64 __lBB, byte __bManualAnte)
	{
		if (Define.BITGAMEKIND(__bSINo, 1)
			|| (Define.BITGAMEKIND(__bSINo, 3) && __bManualAnte > 0))
		{
			// The big blind is multiplied by the manual-ante factor from GameManager, and the
			// product is cast to long, dropping any fraction; SINo 8 otherwise pays a flat 10 big
			// blinds.
			return (long)(__lBB * GameManager.Instance.GetManualAnte((FPDefineMC.MANUAL_ANTE_TYPE)__bManualAnte));
		}
		else if(__bSINo == 8)
		{
			return __lBB*10;
		}
		
		return 0;
	}

	// 기본 바이인 계산
	//   arg[1]: 게임예약/게임초대 등에서 최소바인 확인하기 위함.
	Int64 GetDefaultBuyin(byte __bSINo, Int64 __lSeedMoney, Int64 __lTableMoney)
	{
		// Any ante fixes the buy-in at 100 big blinds. The big blind, bManualAnte and the second
		// kind check come from instance fields, so sOption, bManualAnte and bSINo must be set
		// first, as both constructors do.
		if (GetAnteMoney(__bSINo, BBlindMoney, bManualAnte) > 0)
		{
			return BBlindMoney * 100;
		}
		else if(Define.BITGAMEKIND(8,bSINo))
		{
			return __lTableMoney;
		}

		// Falls back to the seed-based rule.
		return GetDefaultBuyin(__lSeedMoney, bSINo);
	}

	// 입장비 계산
	//  GetDefaultBuyin()에서 계산한 금액이 필요하다.
	Int64 GetEnterFee(byte __bSINo, Int64 __lDefaultBuyin, Int64 __lBBlind)
	{
		// Reads the field bSINo: for that kind the fee equals the buy-in, otherwise 40 big blinds,
		// so seed 100 gives 8000.
		if (Define.BITGAMEKIND(8,bSINo))
		{
			return __lDefaultBuyin;
		}
		else
		{
			return __lBBlind * 40;
		}
	}
};

public class SitAndGoList
{
	/// <summary>
	/// mDic and mList hold the same records, the dictionary by option number and the list in
	/// arrival order.
	/// </summary>
	private Dictionary<int, MS_QuarevanOption> mDic = new Dictionary<int, MS_QuarevanOption>();
	private List<MS_QuarevanOption> mList = new List<MS_QuarevanOption>();

	public ushort wInplayQuarevanOptionNo { get; set; }
	public int nInplayQuarevanTournamentNo { get; set; }

	public SitAndGoList(MS_QuarevanOption[] infos, ushort optionNo, int tournaNo)
	{
		wInplayQuarevanOptionNo = optionNo;
		nInplayQuarevanTournamentNo = tournaNo;

		foreach (MS_QuarevanOption info in infos)
		{
			// A duplicate wQuarevanOptionNo throws, and infos must not be null.
			mDic.Add((int)info.wQuarevanOptionNo, info);
			mList.Add(info);
		}
	}

	/// <summary>
	/// Returns the internal list itself, so changes made by callers show up here.
	/// </summary>
	public List<MS_QuarevanOption> GetList()
	{
		return mList;
	}


}

// 토너먼트 Level 고정테이블(사이트별 고정) 임시 저장소 
public class TournaBlindData
{
	/// <summary>
	/// Blind tables keyed by tournament number; Add and the constructor replace an existing entry.
	/// </summary>
	Dictionary<int, MS_T_BlindInfo> _dicData = new Dictionary<int, MS_T_BlindInfo>();
	public TournaBlindData()
	{

	}

	public TournaBlindData(int __TournaNo, MS_T_BlindInfo __info)
	{
		if (_dicData.ContainsKey(__TournaNo))
		{
			_dicData[__TournaNo] = __info;
			return;
		}
		_dicData.Add(__TournaNo, __info);
	}

	public void Add(int __TournaNo, MS_T_BlindInfo __info)
	{
		if (_dicData.ContainsKey(__TournaNo))
		{
			_dicData[__TournaNo] = __info;
			return;
		}
		_dicData.Add(__TournaNo, __info);
	}

	/// <summary>
	/// An unknown number logs an error and returns null, so callers must handle null.
	/// </summary>
	public MS_T_BlindInfo FindBlind(int __TournaNo)
	{
		if (_dicData.ContainsKey(__TournaNo))
		{
			return _dicData[__TournaNo];
		}
		Debug.LogError("Not Found TournaBlindData TournaNo:" + __TournaNo);
		return null;
	}
}

// 토너먼트 정보
public class TournamentInfo
{
	public enum StateType
	{
		REGISTER = 0
		, LATEREGI = 1			// 늦은등록(recover 중)
		, REGISTERING = 2		// 등록중
		, PLAYING = 3			// 게임중
		, FINISH = 4			// 게임종료
		, CANCELABLE = 5
	}

	public Action<LMSC_TMLobbyInfoRes> callBack_TMLobbyInfoRes;
	public Action<LMSC_EnabelTicketRes> callBack_EnabelTicketRes;
	public Action<LMSC_TLRegistrationRes, bool> callBack_TLRegistrationRes;
	public Action<LMSC_TListChangePlayer> callBack_ListChangePlayer;
	public Action<LMSC_TLChangeState> callBack_TLChangeState;

	public GameObject actionTarget;
	/// <summary>
	/// Raw server record; GetTournaState reads its state bits and participation flag.
	/// </summary>
	public MS_T_TourInfo info;
	public string strName;
	public ushort bustOutRank;
	public long n64TotalPrize;

	public TournamentInfo(MS_T_TourInfo _info, string _name, ushort _bustOutRank = 0, long _n64TotalPrize = 0)
	{
		info = _info;
		strName = _name;
		bustOutRank = _bustOutRank;
		n64TotalPrize = _n64TotalPrize;
	}

	/// <summary>
	/// FINISH is tested first, so a finished tournament reads as FINISH even if the user took part.
	/// A participant is REGISTERING when the check against 4 holds and PLAYING otherwise; everyone
	/// else gets REGISTER.
	/// </summary>
	public StateType GetTournaState()
	{
		if (Define.BITCOMPARE(info.bCurrentState, 96))
		{
			return StateType.FINISH;
		}

		if (info.bParticipated > 0)
		{
			if (Define.BITCOMPARE(info.bCurrentState, 4))
			{
				return StateType.REGISTERING;
			}

			return StateType.PLAYING;
		}

		return StateType.REGISTER;
	}

}

// 토너먼트 리스트
public class TournamentList
{
	/// <summary>
	/// All accepted tournaments by number; the four lists below are rebuilt from it by
	/// SortLobbyList.
	/// </summary>
	private Dictionary<int, TournamentInfo> mlist = new Dictionary<int, TournamentInfo>();
	private List<TournamentInfo> listTourna = new List<TournamentInfo>();
	private List<TournamentInfo> listTournaChip = new List<TournamentInfo>();
	private List<TournamentInfo> listTournaSpecial = new List<TournamentInfo>();
	private List<TournamentInfo> listTournaGold = new List<TournamentInfo>();

	/// <summary>
	/// The name, rank and prize arrays are parallel to infos and must be at least as long. i
	/// advances for every record, skipped ones included, so indexes stay aligned. A repeated
	/// nTournamentNo among accepted records throws ArgumentException.
	/// </summary>
	public TournamentList(MS_T_TourInfo[] infos, string[] strTournaNames, ushort[] bustOutRanks, long[] n64TotalPrize)
	{
		if (infos == null) return;
		int i = 0;
		foreach (MS_T_TourInfo info in infos)
		{
			if (Define.BITGAMEKIND(1, info.bSINo) // BIT 연산으로 Table skin type 게임 Define가능!!
				&& Define.BITCOMPARE(info.bDisplaySkin, 1))
			{
				if (IsAddListCondition(info)) {
					mlist.Add(info.nTournamentNo, new TournamentInfo(info, strTournaNames[i], bustOutRanks[i], n64TotalPrize[i]));
				}
			}
			++i;
		}

		SortLobbyList();
	}

	bool IsAddListCondition(MS_T_TourInfo info)
	{
		// Only for this site key: keeps tournaments whose buy-in plus fee is at most 35000000 and
		// whose type is not 2, 3 or 9. Every other site keeps all.
		if (GlobalDefine.iSiteKey == (int)FPDefineMC.SITE_KEY.K_VELBEVAN) {
			if (info.dwBuyin + info.dwFee <= 35000000 && 3 != info.bTournamentType && 2 != info.bTournamentType && 9 != info.bTournamentType) {
				return true;
			}
			else {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Unlike the constructor, adds every record without the kind, skin or site filters, and throws
	/// if a number is already present. A null infos does nothing.
	/// </summary>
	public void AddRange(MS_T_TourInfo[] infos, string[] strTournaNames, ushort[] bustOutRanks, long[] n64TotalPrize)
	{
		if (infos == null) return;

		int i = 0;
		foreach (MS_T_TourInfo info in infos)
		{
			mlist.Add(info.nTournamentNo, new TournamentInfo(info, strTournaNames[i], bustOutRanks[i], n64TotalPrize[i]));
			++i;
		}

		SortLobbyList();
	}

	public TournamentInfo Find(int number)
	{
		if (!(mlist.ContainsKey(number)))
		{
			return null;
		}

		return mlist[number];
	}

	/// <summary>
	/// Counts the chip list only, not listTourna, which also holds special-tab entries.
	/// </summary>
	public int GetTournListCount()
	{
		return listTournaChip.Count;
	}


	/// <summary>
	/// Position in listTourna, the combined sorted list, or -1 when absent; it need not match
	/// positions in the chip or special lists.
	/// </summary>
	public int GetTournaListIndex(int iTournaNo)
	{
		int idx = 0;
		foreach (TournamentInfo info in listTourna)
		{
			if (iTournaNo == info.info.nTournamentNo)
			{
				return idx;
			}
			++idx;
		}
		return -1;
	}

	/// <summary>
	/// Rebuilds in place, so lists handed out earlier by the getters change as well. Tournaments
	/// with any bit of 96 set in bCurrentState are skipped. The rest enter only when a bit of 18 is
	/// set or the user participated, going to listTourna and to either the special or the chip
	/// list.
	/// </summary>
	private void SortLobbyList()
	{
		listTourna.Clear();
		listTournaSpecial.Clear();
		listTournaChip.Clear();
		listTournaGold.Clear();

		TournamentInfo tournaInfo;
		foreach (KeyValuePair<int, TournamentInfo> item in mlist)
		{
			tournaInfo = item.Value;
			if ((tournaInfo.info.bCurrentState & 96) > 0) {
				continue;
			}

			if ((tournaInfo.info.bCurrentState & 18) > 0 || tournaInfo.info.bParticipated > 0)
			{
				listTourna.Add(tournaInfo);
				if (FPDefineMC.IS_SPECIAL_TAB_TOUR(tournaInfo.info.bTournamentType)) {
					listTournaSpecial.Add(tournaInfo);
				}
				else {
					listTournaChip.Add(tournaInfo);
				}
			}
		}

		listTourna.Sort(new CmpTournaStartTime());
		listTournaChip.Sort(new CmpTournaStartTime());
		listTournaGold.Sort(new CmpTournaStartTime());
		listTournaSpecial.Sort(new CmpTournaStartTime());
	}

	/// <summary>
	/// GameLobby > Special에 보여질 토너 리스트
	/// </summary>
	public List<TournamentInfo> GetLobbyTournaList_Special()
	{
		// Returns the internal list, which the next load clears and refills.
		return listTournaSpecial;
	}

	/// <summary>
	/// GameLobby에 보여질 토너 리스트
	/// </summary>
	public List<TournamentInfo> GetLobbyTournaList()
	{
		return listTournaChip;
	}

	/// <summary>
	/// GoldSkin GameLobby에 보여질 토너 리스트
	/// </summary>
	public List<TournamentInfo> GetGoldTournaList()
	{
		return listTournaGold;
	}

	/// <summary>
	/// Orders big and freeroll-big tournaments ahead of all others, then by start time within each
	/// group: a big one at 20:00 precedes a normal one at 10:00.
	/// </summary>
	class CmpTournaStartTime : IComparer<TournamentInfo>
	{
		bool IsBigTournament(byte bType)
		{
			if (bType == (byte)FPDefineMC.SIGN_TOUR_TYPE.STT_BIG
				|| bType == (byte)FPDefineMC.SIGN_TOUR_TYPE.STT_FREEROLL_BIG)
				return true;
			else
				return false;
		}
		public int Compare(TournamentInfo lhs, TournamentInfo rhs)
		{
			if (IsBigTournament(lhs.info.bTournamentType) && IsBigTournament(rhs.info.bTournamentType)) {
				if (lhs.info.tStartTime < rhs.info.tStartTime)
					return -1;
				else if (lhs.info.tStartTime > rhs.info.tStartTime)
					return 1;
				else
					return 0;
			}
			else if (IsBigTournament(lhs.info.bTournamentType) && !IsBigTournament(rhs.info.bTournamentType)) {
				return -1;
			}
			else if (!IsBigTournament(lhs.info.bTournamentType) && IsBigTournament(rhs.info.bTournamentType)) {
				return 1;
			}
			else {
				if (lhs.info.tStartTime < rhs.info.tStartTime)
					return -1;
				else if (lhs.info.tStartTime > rhs.info.tStartTime)
					return 1;
				else
					return 0;
			}
		}
	}

	/// <summary>
	/// Plain start-time order, with no grouping by type.
	/// </summary>
	class CompareTournaRecommend : IComparer<TournamentInfo>
	{
		public int Compare(TournamentInfo lhs, TournamentInfo rhs)
		{
			if (lhs.info.tStartTime < rhs.info.tStartTime)
				return -1;
			else if (lhs.info.tStartTime > rhs.info.tStartTime)
				return 1;
			else
				return 0;
		}

	}

	/// <summary>
	/// 추천 토너 목록
	/// </summary>
	public TournamentInfo GetRecommendTournamentInfo()
	{
		// Picks the earliest-starting STT_FREENOMAL tournament from the chip list, or null if
		// there is none.
		List<TournamentInfo> recommendTourna = null;
		if (listTournaChip.Count > 0) {

			recommendTourna = new List<TournamentInfo>();
			for (int i = 0; i < listTournaChip.Count; i++) {
				if (listTournaChip[i].info.bTournamentType == (byte)FPDefineMC.SIGN_TOUR_TYPE.STT_FREENOMAL) {
					recommendTourna.Add(listTournaChip[i]);
				}
			}

			if (recommendTourna != null && recommendTourna.Count > 0) {
				recommendTourna.Sort(new CompareTournaRecommend());
				return recommendTourna[0];
			}
		}
		return null;
	}

	/// <summary>
	/// 유저가 등록한 토너 정보를 반환
	/// </summary>
	public TournamentInfo GetRegisterTourna(int tournaNo)
	{
		// Searches only the chip list, so a special-tab or finished tournament returns null even
		// when the dictionary holds it.
		for (int i = 0; i < listTournaChip.Count; i++) {
			if (listTournaChip[i].info.nTournamentNo == tournaNo) {
				return listTournaChip[i];
			}
		}

		return null;
	}
}
