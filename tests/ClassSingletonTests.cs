using Xunit;

public class ClassSingletonTests
{
    // MPSC_SemiInfo stores itself and tells its observers on the default key; the tournament screens
    // (TournamentMoreInfoSimply, HoldemGame) attach and look it up on the shared key -999.
    [Fact]
    public void SemiInfoReachesTheScreensOnTheSharedKey()
    {
        MPSC_SemiInfo got = null;
        ObserverParam_MPSC_SemiInfo.IReceiver receiver = p => got = p;
        ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Attach(receiver);
        try
        {
            MPSC_SemiInfo pck = new MPSC_SemiInfo();
            pck.ReadContent(new byte[] { 5, 0, 9, 0, 2, 0, 0, 0, 0, 0 }, 0);
            Assert.Same(pck, got);
            Assert.Same(pck, DataHelperMultiple.Instance(-999).Find<MPSC_SemiInfo>());
            Assert.Equal(2, DataHelperMultiple.Instance(-999).Find<MPSC_SemiInfo>().wRank);
        }
        finally
        {
            ClassSingletonInDictionary<ObserverParam_MPSC_SemiInfo>.Instance(-999).Detach(receiver);
            DataHelperMultiple.Instance(-999).Remove<MPSC_SemiInfo>();
        }
    }
}
