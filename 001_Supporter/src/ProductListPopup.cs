/*
 * Rebuilds the reward grid from one ProductInfo. It clears the old cells, then adds one
 * itemProduct cell for a positive chip amount and one for each ticket, avatar and card entry,
 * skipping entries whose first parameter is "0". Finally it repositions the grid and recentres
 * short lists.
 */
using System;
using UnityEngine;

public class ProductListPopup : PopupBase
{
    [Serializable]
    public enum E_PRODUCT_TYPE
    {
        CHIP = 0,
        TICKET,
        AVATAR,
        CARDECK,
    }


    [SerializeField]
    private UIScrollView _scrView;
    [SerializeField]
    private UIGrid _grd;
    [SerializeField]
    private GameObject _refItemPresent;



    public void SetProductList(XmlIO.ProductInfo __Product)
    {
        
        int iItemCount = 0;

        NGUITools.DestroyChildren(_grd.transform);
        // Destroyed children only go away at the end of the frame, so detaching them now keeps
        // Reposition from laying them out.
        _grd.transform.DetachChildren();
		
		
		if (__Product._chip > 0)
		{
			CreateItem().SetItem_Chip(__Product._chip);
			iItemCount++;
		}

		
		foreach (var param in __Product._ticket)
		{
			if (param.Param0.Equals("0"))
				continue;

			CreateItem().SetItem_Ticket(param.Param0, param.Param1, param.Param2);
			iItemCount++;
		}


        foreach (var param in __Product._avatar)
        {
            if (param.Param0.Equals("0"))
                continue;

            CreateItem().SetItem_Avatar(param.Param0, param.Param1);
            iItemCount++;
        }

        foreach (var param in __Product._card)
        {
            if (param.Param0.Equals("0"))
                continue;

            CreateItem().SetItem_CardDeck(param.Param0, param.Param1);
            iItemCount++;
        }

        _grd.Reposition();
        _scrView.ResetPosition();

        // With n ≤ 4 items the panel springs to x = (n-1)·-125; for example, 3 items give -250, at
        // y 19 with strength 200.
        if (iItemCount <= 4)
        {
            SpringPanel.Begin(_scrView.gameObject, new Vector3((iItemCount - 1) * -125, 19, 0), 200f);
        }
    }

    /// <summary>
    /// Instantiates the template under the grid, and the template must carry an itemProduct
    /// component.
    /// </summary>
    private itemProduct CreateItem()
    {
        return NGUITools.AddChild(_grd.gameObject, _refItemPresent).GetComponent<itemProduct>();
    }


}
