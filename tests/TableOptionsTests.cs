using Xunit;

public class TableOptionsTests
{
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
