/*
 * Checks how StringMoney formats chip, tournament and gold amounts. The chip scale is a shared
 * static, so it is set to 10 and put back afterwards.
 */
using Xunit;

public class StringMoneyTests
{
    [Fact]
    public void ChipsAreScaledAndShortenedGoldHasNoDollar()
    {
        double saved = FPDefine.MD_MULTIPLY_CHIPS;
        // With the scale at 10, 250000000 becomes 2,500,000,000, shown as "$ 2.5B", and 300000
        // becomes 3,000,000, shown as "$ 3M".
        FPDefine.MD_MULTIPLY_CHIPS = 10;
        try
        {
            MPSC.StringMoney money = new MPSC.StringMoney();
            Assert.Equal("$ 2.5B", money.ToStringMoney(null, 250000000, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            Assert.Equal("$ 3M", money.ToStringMoney(null, 300000, Define.eMoneyType.MONEY_DEFAULT, true, false, true));
            // Tournament money shows 1234 as it is, with no dollar sign and no chip scaling,
            // because scaling would give 12,340.
            Assert.Equal("1,234", money.ToStringMoney(null, 1234, Define.eMoneyType.MONEY_TOURNA, true, false, true));
            // Gold at its own scale (MD_GOLD_CHIPS), two decimals cut as the gold text cuts them.
            Assert.Equal("4.32", money.ToStringMoney(null, 4329, Define.eMoneyType.MONEY_GOLD, true, false, true));
            Assert.Equal("1,234.56", money.ToStringMoney(null, 1234567, Define.eMoneyType.MONEY_GOLD, true, true, true));
        }
        finally
        {
            // Restoring in finally keeps the changed scale from leaking into other tests, even
            // when an assert fails.
            FPDefine.MD_MULTIPLY_CHIPS = saved;
        }
    }
}
