using Xunit;

public class StringMoneyTests
{
    [Fact]
    public void ChipsAreScaledAndShortenedGoldHasNoDollar()
    {
        double saved = FPDefine.MD_MULTIPLY_CHIPS;
        FPDefine.MD_MULTIPLY_CHIPS = 10;
        try
        {
            MPSC.StringMoney money = new MPSC.StringMoney();
            Assert.Equal("$ 2.5B", money.ToStringMoney(null, 250000000, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            Assert.Equal("$ 3M", money.ToStringMoney(null, 300000, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            Assert.Equal("1,234", money.ToStringMoney(null, 1234, Define.eMoneyType.MONEY_TOURNA, true, false, true));
            money.SetIsGoldRoom(true);
            Assert.Equal("12,340", money.ToStringMoney(null, 1234, Define.eMoneyType.MONEY_DEFAULT, true, true, true));
        }
        finally
        {
            FPDefine.MD_MULTIPLY_CHIPS = saved;
        }
    }
}
