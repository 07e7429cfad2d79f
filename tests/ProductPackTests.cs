using UnityEngine;
using Xunit;

[Collection("EngineHost")]
public class ProductPackTests
{
    [Fact]
    public void ProductXmlBecomesTheTablePurchasesLookUp()
    {
        ProductPack pack = new GameObject("pack").AddComponent<ProductPack>();
        pack.LoadXml("<ProductList><ProductItem ID=\"chips_1\"><Chip>5000</Chip><Ticket0Value>3</Ticket0Value></ProductItem></ProductList>");

        XmlIO.ProductInfo info = pack.GetInfo("chips_1");
        Assert.Equal(5000L, info._chip);
        Assert.Equal("3", info._ticket[0].Param0);
        Assert.Null(pack.GetInfo("chips_2"));
    }
}
