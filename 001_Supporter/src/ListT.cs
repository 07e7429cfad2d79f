/*
 * Returns the input's items in random order by repeatedly moving a randomly chosen item into a new
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class ListT
{

	/// <summary>
	/// Returns a randomly shuffled list
	/// </summary>
	/// <remarks>
	/// Pulls the items at random from the input list, emptying it, and appends them to the new list
	/// </remarks>
	public static List<T> ShuffleList<T>(List<T> inputList)
	{
		List<T> randomList = new List<T>();

		System.Random r = new System.Random();
		int randomIndex = 0;
		// The loop drains inputList, so the caller's list is left empty; a caller that still needs
		// it must pass a copy.
		while (inputList.Count > 0)
		{
			randomIndex = r.Next(0, inputList.Count);
			//Choose a random object in the list
			randomList.Add(inputList[randomIndex]);
			//add it to the new, random list
			inputList.RemoveAt(randomIndex);
			//here you remove the object from the original list in order to not add it twice
		}

		return randomList;
	}

}
