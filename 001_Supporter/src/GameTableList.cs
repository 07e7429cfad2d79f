/*
 * A dictionary of GameTable objects keyed by table number, each built from a server MS_TableInfo
 * and the TableOptions entry that its option number names. Entries come in through the two Add
 * overloads, which store any table whose option is found. AddRange also drops tables by money type
 * and seed size. Tables whose option style is Omaha8 are never stored by either path.
 * FilteredList, GetTableList and GetEnterTableList copy stored tables into new lists, filtered and
 * optionally sorted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameTableList
{
    /// <summary>
    /// These are single bits, 0x10, 0x20 and 0x40, so they can be ORed together and tested with
    /// &amp;.
    /// </summary>
    public const int FILTER_BEGINNER = 0x00000010;
    public const int FILTER_REGULAR = 0x00000020;
    public const int FILTER_VIP = 0x00000040;
    /// <summary>
    /// These fee caps are static and not const, so a change at runtime applies to every reader.
    /// </summary>
    public static int BeginerMaxFee = 5000;			// Beginer방 최대금액(Entree)
    public static int RegularMaxFee = 500000;			// Regular방 최대금액(Entree)

    public long GetMaxSeedMoney()
    {
        return DataModel.GetMaxSeedMoney();
    }
    /// <summary>
    /// IsBigSeedMoney is a private pass-through to DataModel that AddRange uses to drop small-seed
    /// default-money tables.
    /// </summary>
    bool IsBigSeedMoney(long lSeedMoney)
    {
        return DataModel.IsBigSeedMoney(lSeedMoney);
    }


    Dictionary<int, GameTable> table = new Dictionary<int, GameTable>();

    /// <summary>
    /// A null array leaves the dictionary empty instead of throwing.
    /// </summary>
    public GameTableList(MS_TableInfo[] infos)
    {
        if (infos == null)
        {
            return;
        }

        AddRange(infos);
    }

    /// <summary>
    /// The do/while(false) lets the Omaha8 check break out and skip the insert without a goto. A
    /// missing option only logs a warning and stores nothing. A second info with the same table
    /// number replaces the first one's GameTable. Unlike AddRange, there is no money-type or seed
    /// check here.
    /// </summary>
    public void Add(MS_TableInfo info)
    {
        var option = DataHelper.Instance().Find<TableOptions>().Find(info.info_h.wTableOptionNo);
        if (null != option)
        {
            do
            {
                if (option.bSINo == (byte)eSTYLE_NO.Omaha8) // 임시 : 초이스게임은 리스트에서 표시 안 하기
                {
                    break;
                }

                if (!table.ContainsKey(info.info_h.wTableNo))
                {
                    table.Add(info.info_h.wTableNo, new GameTable(info, option));
                }
                else
                {
                    table[info.info_h.wTableNo] = new GameTable(info, option);
                }
            } while (false);
        }
        else
        {
            UnityEngine.Debug.LogWarning("DataModel::GameTableList Find Not optionNo ->" + info.info_h.wTableOptionNo);
        }
    }

    /// <summary>
    /// The option lookup here only decides whether to store. The given GameTable object itself is
    /// stored under its own wTableNo, replacing any table already under that number.
    /// </summary>
    public void Add(GameTable gtable)
    {
        var option = DataHelper.Instance().Find<TableOptions>().Find(gtable.wTableOptionNo);
        if (null != option)
        {
            do
            {
                if (option.bSINo == (byte)eSTYLE_NO.Omaha8) // 임시 : 초이스게임은 리스트에서 표시 안 하기
                {
                    break;
                }

                if (!table.ContainsKey(gtable.wTableNo))
                {
                    table.Add(gtable.wTableNo, gtable);
                }
                else
                {
                    table[gtable.wTableNo] = gtable;
                }
            } while (false);
        }
        else
        {
            UnityEngine.Debug.LogWarning("DataModel::Add Find Not optionNo ->" + gtable.wTableOptionNo);
        }
    }

    /// <summary>
    /// The options are fetched once for the whole batch. A table is stored only if its option
    /// exists, is not Omaha8, and has money type DEFAULT or ORIGIN. DEFAULT tables must also pass a
    /// seed check: feverFlash tables need IsAntiSmallSeedMoney, and all other styles need
    /// IsBigSeedMoney. ORIGIN tables skip the seed checks, so an ORIGIN Holdem table of any seed is
    /// stored. A missing option is skipped with no warning. Calling this directly with null throws,
    /// since only the constructor checks for null.
    /// </summary>
    public void AddRange(MS_TableInfo[] infos)
    {
        TableOptions tableOptions = DataHelper.Instance().Find<TableOptions>();

        foreach (var info in infos)
        {
            var option = tableOptions.Find(info.info_h.wTableOptionNo);
            if (null == option)
            {
                continue;
            }

            if (option.bSINo == (byte)eSTYLE_NO.Omaha8) // 임시 : 초이스게임은 리스트에서 표시 안 하기
            {
                continue;
            }

            if (option.moneyType != (byte)Define.eMoneyType.MONEY_DEFAULT
                && option.moneyType != (byte)Define.eMoneyType.MONEY_ORIGIN)
            {
                continue;
            }

            if (option.moneyType == (byte)Define.eMoneyType.MONEY_DEFAULT
                && option.bSINo != (byte)eSTYLE_NO.feverFlash
                && !IsBigSeedMoney(option.n64SeedMoney))
            {
                continue;
            }

            if (option.moneyType == (byte)Define.eMoneyType.MONEY_DEFAULT
                && option.bSINo == (byte)eSTYLE_NO.feverFlash
                && !DataModel.IsAntiSmallSeedMoney(option.n64SeedMoney))
            {
                continue;
            }

            ushort key = info.info_h.wTableNo;
            if (table.ContainsKey(key))
            {
                table[key] = new GameTable(info, option);
            }
            else
            {
                table.Add(key, new GameTable(info, option));
            }
        }
    }

    public void Remove(int number)
    {
        table.Remove(number);
    }

    public void RemoveAll()
    {
        table.Clear();
    }

    /// <summary>
    /// Find returns null for an unknown number, while FindTable only reports whether the number is
    /// stored.
    /// </summary>
    public GameTable Find(int number)
    {
        if (!table.ContainsKey(number))
        {
            return null;
        }

        return table[number];
    }

    public bool FindTable(int number)
    {
        return table.ContainsKey(number);
    }

    public int GetCount()
    {
        return table.Count;
    }

    /// <summary>
    /// A null list is replaced with a new one and an existing list is cleared, so the caller always
    /// gets only this call's results. Manual-ante OFC_PINEAPPLE and SAG_POKER tables are left out
    /// whatever style is asked for.
    /// </summary>
    public void FilteredList(int bSINo, ref List<GameTable> refFilteredList)
    {
        if (refFilteredList == null)
        {
            refFilteredList = new List<GameTable>();
        }
        else
        {
            refFilteredList.Clear();
        }

        GameTable findTable;

        foreach (KeyValuePair<int, GameTable> p in table)
        {
            findTable = p.Value;

            //User's personal game and manual_ante is on, should not display it
            if (findTable.bManualAnte > 0 &&
                (findTable.bSINo == (byte)eSTYLE_NO.OFC_PINEAPPLE || findTable.bSINo == (byte)eSTYLE_NO.SAG_POKER))
            {
                continue;
            }

            // Beyond an exact match, a table is also admitted when either clause holds. Asking for
            // OFC_PINEAPPLE also brings in SAG_POKER tables, and asking for Holdem also brings in
            // TexasHoldem and feverFlash. Asking for any other style returns only exact matches.
            if (findTable.bSINo == bSINo ||
                ((bSINo == (byte)eSTYLE_NO.OFC_PINEAPPLE && findTable.bSINo == (byte)eSTYLE_NO.SAG_POKER) ||
                 (bSINo == (byte)eSTYLE_NO.Holdem && (findTable.bSINo == (byte)eSTYLE_NO.TexasHoldem || findTable.bSINo == (byte)eSTYLE_NO.feverFlash))))
            {
                // The Contains check keeps one table from entering twice. It scans the list, so
                // the whole filter costs time quadratic in the table count.
                if (!refFilteredList.Contains(findTable))
                {
                    refFilteredList.Add(findTable);
                }
            }
        }
    }

    /// <summary>
    /// The returned list is new, so sorting or editing it leaves the dictionary untouched. Without
    /// a sorter, the order is whatever the dictionary enumerates, which Dictionary does not
    /// promise.
    /// </summary>
    public List<GameTable> GetTableList(IComparer<GameTable> sorter)
    {
        List<GameTable> tableList = new List<GameTable>(table.Count);

        GameTable findTable;
        foreach (KeyValuePair<int, GameTable> p in table)
        {
            findTable = p.Value;
            tableList.Add(findTable);
        }

        if (sorter != null)
        {
            tableList.Sort(sorter);
        }

        return tableList;
    }

    /// <summary>
    /// A table is kept only if all three tests pass: an exact bSINo match, with no Holdem family
    /// widening as in FilteredList; an EnterFee no higher than lMoney, so with 10000 a fee of 10000
    /// passes and 10001 fails; and a table number not in listEnterRoomNo. A null listEnterRoomNo
    /// throws when the first table is checked.
    /// </summary>
    public List<GameTable> GetEnterTableList(byte bSINo, long lMoney, List<ushort> listEnterRoomNo, IComparer<GameTable> sorter)
    {
        List<GameTable> tableList = new List<GameTable>(table.Count);

        GameTable findTable;
        foreach (KeyValuePair<int, GameTable> p in table)
        {
            bool canAdd = true;
            findTable = p.Value;

            if (findTable.bSINo != bSINo)
            {
                canAdd = false;
            }

            if (findTable.EnterFee > lMoney)
            {
                canAdd = false;
            }

            foreach(ushort rNum in listEnterRoomNo)
            {
                if (rNum == findTable.wTableNo)
                {
                    canAdd = false;
                }
            }

            if (canAdd)
            {
                tableList.Add(findTable);
            }
        }

        if (sorter != null)
        {
            tableList.Sort(sorter);
        }

        return tableList;
    }
}
