using Xunit;

public class DataHelperTests
{
    class CacheA { public int v; }
    class CacheB { }

    [Fact]
    public void KeepsOneValuePerTypeAndRemoveDropsIt()
    {
        DataHelper.Instance().Overwrite(new CacheA { v = 1 });
        DataHelper.Instance().Overwrite(new CacheA { v = 2 });
        DataHelper.Instance().Overwrite(new CacheB());

        Assert.Equal(2, DataHelper.Instance().Find<CacheA>().v);
        DataHelper.Instance().Remove<CacheA>();
        Assert.Null(DataHelper.Instance().Find<CacheA>());
        Assert.NotNull(DataHelper.Instance().Find<CacheB>());
    }

    [Fact]
    public void FindOrCreateNewCreatesOnceThenReturnsTheStoredValue()
    {
        CacheA first = DataHelper.Instance().FindOrCreateNew<CacheA>();
        first.v = 7;
        Assert.Same(first, DataHelper.Instance().FindOrCreateNew<CacheA>());
        DataHelper.Instance().Remove<CacheA>();
    }

    [Fact]
    public void MultipleKeepsOneCachePerKeyAndDefaultsToMinus999()
    {
        DataHelperMultiple.Instance(-999).Overwrite(new CacheB());
        Assert.Same(DataHelperMultiple.Instance(-999).Find<CacheB>(), DataHelperMultiple.Instance().Find<CacheB>());
        Assert.Null(DataHelperMultiple.Instance(5).Find<CacheB>());
        DataHelperMultiple.Instance(-999).Remove<CacheB>();
    }
}
