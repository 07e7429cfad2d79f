/*
 * Component with empty Start and ShowdownOff; it performs no work.
 */
using UnityEngine;

public class ShowDown : MonoBehaviour 
{

	void Start () 
	{
	
	}
	
	public void ShowdownOff()
	{
		
	}
}
