/*
 * Loads a small XML string table and reads entries by string key, by enum key and with format
 * arguments.
 */
using Xunit;

public class StringPackTests
{
    const string XML = "<StringList>"
        + "<StringItem ID=\"STRING_OK\"><Ko>확인</Ko><En>OK</En></StringItem>"
        + "<StringItem ID=\"STRING_ROYALHOLDEM_PTS\"><Ko>{0} 점</Ko><En>{0} PTS</En></StringItem>"
        + "<StringItem ID=\"STRING_BUYABLE\"><Ko>구매</Ko><En>Buy</En></StringItem>"
        + "</StringList>";

    [Fact]
    public void XmlBecomesTheTableTheCallersRead()
    {
        // English is selected before loading, so the asserts expect the En texts.
        GlobalDefine.eLanguage = E_LANGUAGE.eLanguage_Eng;
        Assert.True(StringPack.LoadXml(XML));

        Assert.Equal(3, StringPack.dicCount);
        Assert.Equal("OK", StringPack.GetString("STRING_OK"));
        Assert.Equal("Buy", StringPack.GetString(StringPack.KEY.STRING_BUYABLE));
        // The {0} in the entry is replaced by the argument, so "{0} PTS" with "12" gives "12 PTS".
        Assert.Equal("12 PTS", StringPack.GetStringFormat("STRING_ROYALHOLDEM_PTS", "12"));
    }

    [Fact]
    public void MissingKeyReadsAsTheNotFoundMark()
    {
        StringPack.LoadXml(XML);
        // A missing key returns the ":)" mark instead of null or an exception.
        Assert.Equal(":)", StringPack.GetString("STRING_NOT_THERE"));
    }
}
