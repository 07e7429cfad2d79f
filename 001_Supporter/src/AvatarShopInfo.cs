/*
 * Holds the price, avatar identifiers and a click callback for one avatar shop entry.
 */
using UnityEngine;

public class AvatarShopInfo 
{
    public int avatarType = 0;
    public int avatarSeq= 0;
    public string avatarURL;
    public int amountType = 0;
    public double amount = 0;
    public delegate void OnChangeDelegate(item_Avatar clickObj);
    public OnChangeDelegate onChangeDelegate = null;
}
