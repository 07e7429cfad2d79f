/*
 * A Royal Holdem channel item that adds nothing to Item_Chanel.
 */
using UnityEngine;
public class RoyalHoldem_Item_Chanel : Item_Chanel
{
}
