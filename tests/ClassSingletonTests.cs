using Xunit;

public class ClassSingletonTests
{
    class Counted : ClassSingleton<Counted>
    {
        public int iInitCount;
        protected override void Init() { iInitCount++; }
    }

    class Keyed : ClassSingletonInDictionary<Keyed> { }

    class KeyedObserver : ClassSingleton<KeyedObserver>
    {
        public int iInitCount;
        protected override void Init() { iInitCount++; }
    }

    class SemiChannel : ObserverBaseParam<SemiChannel, string> { }

    [Fact]
    public void InstanceIsCreatedOnceAndInitRunsOnce()
    {
        Counted a = Counted.Instance;
        Assert.Same(a, ClassSingleton<Counted>.Instance);
        Assert.Equal(1, a.iInitCount);
    }

    [Fact]
    public void InDictionaryDefaultKeyIsTheSharedMinus999()
    {
        Assert.Same(Keyed.Instance(-999), Keyed.Instance());
        Assert.NotSame(Keyed.Instance(1), Keyed.Instance());
    }

    [Fact]
    public void InDictionaryInstanceIsInitialisedOncePerKey()
    {
        Assert.Equal(1, ClassSingletonInDictionary<KeyedObserver>.Instance(3).iInitCount);
        Assert.Equal(1, ClassSingletonInDictionary<KeyedObserver>.Instance(3).iInitCount);
        Assert.NotSame(ClassSingletonInDictionary<KeyedObserver>.Instance(3), KeyedObserver.Instance);
    }

    [Fact]
    public void PacketReachesAReceiverAttachedOnTheSharedKey()
    {
        string got = null;
        ClassSingletonInDictionary<SemiChannel>.Instance(-999).Attach(p => got = p);
        ClassSingletonInDictionary<SemiChannel>.Instance().Execute("semi");
        Assert.Equal("semi", got);
    }
}
