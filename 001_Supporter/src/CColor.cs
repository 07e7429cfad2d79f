/*
 * Serializable name-and-color pair that inspector arrays look up by name.
 */
using System;
using UnityEngine;

[Serializable]
public class CColor
{
	public string name;

	public Color color;
}
