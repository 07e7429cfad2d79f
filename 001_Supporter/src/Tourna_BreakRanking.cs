/*
 * Counts its enables; the count is not read here, and Start and Update are empty.
 */
using UnityEngine;

public class Tourna_BreakRanking : PopupBase
{
	private int count;

	private void OnEnable()
	{
		count++;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
