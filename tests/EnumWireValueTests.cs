using System;
using Xunit;

public class EnumWireValueTests
{
    [Fact]
    public void TableStateFromPacketMatchesHandOrder()
    {
        // dwTableState 0x200 is the ante step that starts a tournament hand's history
        MPSC_TableState pck = new MPSC_TableState();
        pck.ReadContent(BitConverter.GetBytes(512u), 0);
        Assert.Equal(FPDefineTableState.HO_STATE_ANTE, (FPDefineTableState)pck.dwTableState);

        // HoldemGame compares states by size, so betting rounds rise in hand order
        Assert.True(FPDefineTableState.HO_STATE_START_TIME < FPDefineTableState.HO_STATE_BLIND);
        Assert.True(FPDefineTableState.HO_STATE_BLIND < FPDefineTableState.HO_STATE_BET_FIRST);
        Assert.True(FPDefineTableState.HO_STATE_BET_FIRST < FPDefineTableState.HO_STATE_BET_SECOND);
        Assert.True(FPDefineTableState.HO_STATE_BET_SECOND < FPDefineTableState.HO_STATE_BET_THIRD);
        Assert.True(FPDefineTableState.HO_STATE_BET_THIRD < FPDefineTableState.HO_STATE_SHOW);
    }

    [Fact]
    public void GameKindBytesSelectTheSameKindsAsTheNumbersInTheCode()
    {
        // SINo 15 (and its tournament 115) is royal hold'em, as GameUI's scene check reads it
        Assert.True(Define.BITGAMEKIND((byte)SceneManager.eScene.ROYAL_HOLDEM, 15));
        Assert.True(Define.BITGAMEKIND((byte)SceneManager.eScene.ROYAL_HOLDEM, 115));
        // the sit-and-go kind that HoldemGame tests as 16u
        Assert.True(Define.BITGAMEKIND((uint)DailyQuestDefine.E_GameKind.SitAndGo, 116));
        Assert.Equal(8, (int)DailyQuestDefine.E_GameKind.AnteHoldem);
        Assert.Equal(1, (int)EventDefine.ServerConfig.eSINO.SINO_NLHOLDEM);
        Assert.Equal(3, (int)EventDefine.ServerConfig.eSINO.SINO_NLOMAHA);
        Assert.Equal(21, eSI.SINO_HOLDEM_MONTHLY_ANTE);
        // table scenes keep their goScene indexes
        Assert.Equal(2, (int)SceneManager.eScene.HoldemGame);
        Assert.Equal(7, (int)SceneManager.eScene.OFC);
        Assert.True(SceneManager.eScene.OFC <= SceneManager.eScene.PlayGame);
    }

    [Fact]
    public void BetStateBitsAreTheButtonBits()
    {
        Assert.True(Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_ALLIN_CALL, FPDefine.MD_BTN_ALLIN_CALL));
        Assert.True(Define.BITCOMPARE(Define.BETSTATE_SMALLBLIND, (uint)Define.gsp_bettype.PLAYER_SBLIND));
        Assert.False(Define.BITCOMPARE((uint)Define.eBetState.BET_STATE_FOLD, FPDefine.MD_BTN_CALL));
    }

    [Fact]
    public void SystemMessageTypesMatchLobbyNumbers()
    {
        Assert.Equal(1, (int)eBITRESULT.eBITRESULT_WINNER);
        Assert.Equal(3, (int)eBITRESULT.eBITRESULT_TOURNA_START);
        Assert.Equal(4, (int)eBITRESULT.eBITRESULT_TOURNA_WINNER);
        Assert.Equal(22, (int)eBITRESULT.eBITRESULT_CHIPMISMATCH);
        Assert.Equal(23, (int)eBITRESULT.eBITRESULT_MONTHLY_ARENA);
    }

    [Fact]
    public void ChipTransferRequestUsesTheFactoryGroupAndTag()
    {
        LMCS_ChipsTransferReq req = new LMCS_ChipsTransferReq();
        req.HWord = (ushort)Define.CS_LMCS_MESSAGE.HWORD_CHIPS_TRANSFER_REQ;
        req.LWord = (ushort)Define.CS_LMCS_CHIPS_TRANSFER_MESSAGE.LWORD_CHIP_TRANSFER_REQ;
        Assert.Equal(20485, req.HWord);
        Assert.Equal(24599, req.LWord);
    }

    [Fact]
    public void RebuyButtonsAreNotReadBackAsAddOn()
    {
        // HoldemGame.OnMoreChipsResult treats bit 4 of the echoed bButton as an add-on
        foreach (E_BitTournamentRegButton b in Enum.GetValues(typeof(E_BitTournamentRegButton)))
        {
            MPCS_MoreChipsReq req = new MPCS_MoreChipsReq();
            req.bButton = (byte)b;
            System.Collections.ArrayList buffer = new System.Collections.ArrayList();
            req.WriteContent(buffer);
            Assert.False(Define.BITCOMPARE((byte)buffer[0], 4u));
        }
        Assert.True(Define.BITCOMPARE((byte)MPCS_MoreChipsReq.AddData.e_ADDON, 4u));
    }

    [Fact]
    public void QuestStatusByteReadsAsQuestStatus()
    {
        MS_Quest quest = new MS_Quest();
        byte[] buff = new byte[11];
        buff[0] = 1;
        quest.ReadContents(buff, 0);
        Assert.Equal(Quest.E_Quest_Status.HaveClear, quest.bStatus);
        Assert.Equal((byte)Quest.E_Status.Success, quest.bStatus);
    }

    [Fact]
    public void LanguageByteIsTheProtocolLanguage()
    {
        Assert.Equal(FPDefine.MD_LANGUAGE_KR, (byte)E_LANGUAGE.eLanguage_Kor);
        Assert.Equal(FPDefine.MD_LANGUAGE_EN, (byte)E_LANGUAGE.eLanguage_Eng);
        Assert.Equal(FPDefine.MD_LANGUAGE_CHS, (byte)E_LANGUAGE.eLanguage_Chn_SC);
    }

    [Fact]
    public void ListSortTopSplitsArenaTablesAndSortsBySeed()
    {
        TableOptions options = new TableOptions();
        options.table[1] = new TableOption { wTableOptionNo = 1, bSINo = 1, n64SeedMoney = 500 };
        options.table[2] = new TableOption { wTableOptionNo = 2, bSINo = 21, n64SeedMoney = 100 };
        options.table[3] = new TableOption { wTableOptionNo = 3, bSINo = 3, n64SeedMoney = 200 };

        Assert.Equal(new ushort[] { 3, 1 }, options.List_SortTop().ConvertAll(o => o.wTableOptionNo).ToArray());
        Assert.Single(options.List_SortTop(byType: true));
    }
}
