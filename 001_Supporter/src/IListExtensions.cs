using System.Collections.Generic;
using System.Reflection;
using System;
using UnityEngine;


/// <summary>
/// Fisher-Yates shuffle를 활용해 Mutation.이 이뤄집니다. - 원한다면 copy 타입 예제는 Link 참조.
/// 참조 : http://stackoverflow.com/questions/108819/best-way-to-randomize-an-array-with-net
/// </summary>
public static class IListExtensions
{
    /// <summary>
    /// Extension method for IList<T> that shuffles the elements of the list in place
    /// into a random order.
    /// </summary>
    public static void Shuffle<T>(this IList<T> ts)
    {
        // In-place shuffle: each position i swaps with a random index from i to n-1. Random.Range
        // with int bounds excludes the max, so r never equals n.
        int n = ts.Count;
        for (int i = 0; i < (n - 1); i++) 
        {
            int r = UnityEngine.Random.Range(i, n);

            T t = ts[i];
            ts[i] = ts[r];
            ts[r] = t;
        }
    }

	/// <summary>
	/// Reorders fields so those declared by base classes come first, then derived ones, keeping
	/// declaration order within each class. Fields of no class in __t's chain go last.
	/// </summary>
	public static IList<FieldInfo> SortArrayListToClass<TClass>(this IList<FieldInfo> ts, TClass __t)
	{
		Type originInstanceType = __t.GetType ();

		List<FieldInfo> listOrigin = new List<FieldInfo> ();
		List<FieldInfo> listBase = new List<FieldInfo> ();
		listBase.AddRange (ts);

		// Walks from the runtime type up to object; each pass prepends, so the last pass, the most
		// basic type, ends up at the front.
		while (true)
		{
			// 같은 클래스에 정의된 FieldInfo를 삽입
			for (int i = ts.Count - 1; i >= 0; i--)
			{
				if (originInstanceType == ts [i].DeclaringType) 
				{
					listOrigin.Insert (0, ts [i]);
					listBase.Remove(ts[i]);
				}
			}

			// 상위 클래스가 있는 경우 다시 상위 클래스에 정의된 FieldInfo 탐색 및 정렬
			if (null != originInstanceType.BaseType)
			{
				originInstanceType = originInstanceType.BaseType;
			}else
				break;
		}

		for (int i = 0; i < listBase.Count; i++) 
		{
			listOrigin.Add (listBase [i]);		
		}

		listBase = null;

		return listOrigin;
	}
}
