/*
 * Plain data classes for shop products. ProductBase carries the product ID, the resolved price and
 * the buy, completion and failure callbacks. Info_Product adds listing details, and Product_Bonus
 * adds package, stock and timer fields.
 */
using UnityEngine;


public class ProductBase
{
    public string productID = "";
    /// <summary>
    /// The parameter defaults to null, so a handler can be invoked with no argument.
    /// </summary>
    public delegate void OnClick_Buy( ProductBase __info = null );
    public delegate void OnPurchaseComplete();
    public delegate void OnPurchaseFail();

    public double resultPrice;
    public OnClick_Buy onClick_Buy;
    public OnPurchaseComplete onPurchaseComplete;
    public OnPurchaseFail onPurchaseFail;
}

public class Info_Product : ProductBase
{
    public string productName = "";                               // 상품 이름
    public string productImageURL = "";                   // 이미지 경로
    public int itemType;
    public double itemCount;
    public double baseValue;
    public double totalValue;
    public int bonusPercent;
  
    public double basePrice; // 상품 basePrice
    public bool buyAble;
    public int ibuyAble;
    public int itemIndex;
    public string TagType = "";
    public bool isPlusShop;
    public GameObject targetObj;
}

public class Product_Bonus : ProductBase
{
    public int iPackageType;
    public int iProductType;
    public int itemType;
    public double itemCount;
    public int bonusPercent;
    public int ibuyAble;
    public int iNextTimeSecond;

    public int iLeftProductCount;
    public int iEndTimeSecond;

    public int iNextPackageTimeSecond;

    public string productImageURL = "";
    public string sPackageText;
}
