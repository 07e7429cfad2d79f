/*
 * Holds the daily quest definitions keyed by quest number, plus the refresh cost settings.
 * SetTable stores the raw response and rebuilds the dictionary from its quest list.
 * GetTableFromLocal reads a response cached as JSON, and WriteToLocal writes the stored response
 * back to that file. Both cost getters and WriteToLocal read _info, so SetTable must run first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Application = UnityEngine.Application;

public class DailyQuestTable
{
    public enum E_RefreshCostType
    {
        NONE = 0,
        CHIP = 1,
        CASH = 2,
    }

    private APIDailyQuestInfoBase _info = null;

    public E_RefreshCostType getCostType { get { return (E_RefreshCostType)_info.ResetItemType; } }
    public long getCostCount { get { return _info.ResetItemCount; } }

    /// <summary>
    /// Cache file in a hidden folder under the app's persistent data path.
    /// </summary>
    public readonly string FILEPATH = Application.persistentDataPath + "/.localtable/dailyquestinfo.json";

    protected Dictionary<ushort, QuestData> _dicQuestData = null;
    public DailyQuestTable()
    {
        _dicQuestData = new Dictionary<ushort, QuestData>();
    }

    /// <summary>
    /// Returns null for quest numbers not in the table; callers must handle that.
    /// </summary>
    public QuestData GetQuestData(ref ushort __wQuestNo)
    {
        if(null == _dicQuestData)
        {
            UnityEngine.Debug.LogError("why null?");
            return null;
        }
        QuestData value;
        if (_dicQuestData.TryGetValue(__wQuestNo, out value))
            return value;

        return null;
    }

    /// <summary>
    /// True only when the number is present and its entry is not null.
    /// </summary>
    public bool IsVerifyQuestNo(ref ushort __wQuestNo)
    {
        if (null == _dicQuestData)
        {
            UnityEngine.Debug.LogError("why null?");
            return false;
        }
        QuestData value;
        if (_dicQuestData.TryGetValue(__wQuestNo, out value))
            return null != value;

        return false;
    }

    /// <summary>
    /// Returns null when no cache file exists, so a caller can fall back to another source.
    /// </summary>
    public APIDailyQuestInfoRes GetTableFromLocal()
    {
        if (true == File.Exists(FILEPATH))
        {
            return Supporter.IOSupporter.ReadFromJsonFile<APIDailyQuestInfoRes>(FILEPATH);
        }
        return null;
    }

    public void SetTable(APIDailyQuestInfoRes __info)
    {
        _info = __info;
        CreateDictionary(__info.DailyQuestList);
    }

    public void WriteToLocal()
    {
        // ToFolder
        Supporter.IOSupporter.CreateDirectory(FILEPATH);
        Supporter.IOSupporter.WriteToJsonFile(FILEPATH, _info);        
    }

    /// <summary>
    /// Rebuilds from scratch. Dictionary.Add throws on a repeated ID, and Enum.Parse throws on a
    /// Kind or QuestType name that isn't defined. An empty name maps to NONE, while GameKind is
    /// cast straight from its number.
    /// </summary>
    private void CreateDictionary(APIDailyQuestInfoRes.DailyQuestInfo[] __item)
    {
        _dicQuestData.Clear();
        for (int i = 0; i < __item.Length; ++i)
            _dicQuestData.Add(__item[i].ID, new QuestData
                (string.IsNullOrEmpty(__item[i].Kind)? DailyQuestDefine.E_Kind.NONE : (DailyQuestDefine.E_Kind)Enum.Parse(typeof(DailyQuestDefine.E_Kind), __item[i].Kind)
                , string.IsNullOrEmpty(__item[i].QuestType)? DailyQuestDefine.E_QuestType.NONE : (DailyQuestDefine.E_QuestType)Enum.Parse(typeof(DailyQuestDefine.E_QuestType), __item[i].QuestType)
                , (DailyQuestDefine.E_GameKind)__item[i].GameKind
                , __item[i].Param0, __item[i].Param1, __item[i].Param2, __item[i].Param3, __item[i].Param4
                , __item[i].Reward
                , __item[i].ID, __item[i].AccountType));
    }

    /// <summary>
    /// Immutable record of one quest definition. The constructor takes wQuestNo before
    /// bAccountType, the reverse of the field order below.
    /// </summary>
    public class QuestData
    {
        public QuestData(DailyQuestDefine.E_Kind __eKind, DailyQuestDefine.E_QuestType __eQuestType, DailyQuestDefine.E_GameKind __eGameKind
           , long __lParam0, long __lParam1, long __lParam2, long __lParam3, long __lParam4, long __lReward, ushort __wQuestNo, byte __bAccountType)
        {
            this.eKind = __eKind;
            this.eQuestType = __eQuestType;
            this.eGameKind = __eGameKind;
            this.lParam0 = __lParam0;
            this.lParam1 = __lParam1;
            this.lParam2 = __lParam2;
            this.lParam3 = __lParam3;
            this.lParam4 = __lParam4;
            this.lReward = __lReward;
            this.wQuestNo = __wQuestNo;
            this.bAccountType = __bAccountType;
        }

        public readonly DailyQuestDefine.E_Kind             eKind;
        public readonly DailyQuestDefine.E_QuestType        eQuestType;
        public readonly DailyQuestDefine.E_GameKind         eGameKind;
        public readonly long                                lParam0;
        public readonly long                                lParam1;
        public readonly long                                lParam2;
        public readonly long                                lParam3;
        public readonly long                                lParam4;
        public readonly long                                lReward;
        public readonly byte                                bAccountType;
        public readonly ushort                              wQuestNo;

    }
}
