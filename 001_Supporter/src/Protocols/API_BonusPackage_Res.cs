/*
 * Response holding an array of bonus-package records, each a Serializable class of plain fields;
 * PrintLog logs how many there are.
 */
using System;
using UnityEngine;

namespace Protocols
{
	public class API_BonusPackage_Res : API_HEADER_RES
	{
		/// <summary>
		/// Can be null, which PrintLog allows for.
		/// </summary>
		public BonusPackageInfo[] BonusPackageList;

		/// <summary>
		/// Times are in seconds; BuyYN is 1 when the package can be bought.
		/// </summary>
		[Serializable]
		public class BonusPackageInfo
		{
			public int PackageType;
			public int ProductsType;
			public string MallCode;
			public int ItemType;
			public long ItemCount;
			public int BonusPercent;
			public double PackagePrice;
			public string PackageImageUrl;
			public int BuyYN;
			public int NextTimeSecond;
			public int LeftProductsCount;
			public int EndTimeSecond;
			public int NextPackageLeftTime;
			public string PackageText;
		}

		public void PrintLog()
		{
			// A null array counts as 0 rather than throwing.
			Debug.Log("API_BonusPackage_Res Count:" + (BonusPackageList == null ? 0 : BonusPackageList.Length));
		}
	}
}
