using Xunit;

public class TimerManagerTests
{
    [Fact]
    public void CountdownCountsFromNowAndReusingItsIdRestartsIt()
    {
        int id = TimerManager.Instance().AddTimeIDNow(300);
        Assert.InRange(TimerManager.Instance().GetRemainTotalSeconds(id), 298, 300);

        Assert.Equal(id, TimerManager.Instance().AddTimeIDNow(10, id));
        Assert.InRange(TimerManager.Instance().GetRemainTotalSeconds(id), 8, 10);
        Assert.NotEqual(id, TimerManager.Instance().AddTimeIDNow(10));
    }

    [Fact]
    public void OneDayRemainTimeIsTheNextSuchTimeOfDay()
    {
        System.DateTime next = TimerManager.Instance().GetOneDayRemainTime(9, 0, 0);
        System.TimeSpan left = next - System.DateTime.UtcNow;
        Assert.Equal(9, next.Hour);
        Assert.InRange(left.TotalHours, 0, 24);
    }
}
