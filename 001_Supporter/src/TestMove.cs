/*
 * Shifts user avatars around a ring of seat positions so that the local profile ends up in seat 4,
 * moving every user by the same seat offset.
 */
using UnityEngine;

public class TestMove : MonoBehaviour
{
	public Transform[] tPos;
	public GameObject[] User;
	public GameObject MyProfile;
	
	private int iMove = 0;
	
	void Start () {
		SetPosition();
	}
	
	private void SetPosition() {
		// Scans the first nine seats, so tPos needs at least nine entries. A profile already named
		// 4 does not move and leaves iMove at 0.
		for(int i = 0; i < 9; i++)
		{
			if(MyProfile.name == tPos[i].name && i != 4)
			{
				TweenPosition tPosition = MyProfile.GetComponent<TweenPosition>();
				tPosition.from = MyProfile.transform.localPosition;
				tPosition.to = tPos[4].localPosition;
				tPosition.enabled = true;
				MyProfile.name = "4";
				
				Debug.Log("Tween Position to : " + tPosition.to);
				
				// If the profile sat in seat 6, iMove is 2 and every user moves two seats down.
				// With nine seats, a user named 1 gets index -1, which wraps to seat 8.
				iMove = i - 4;
			}
		}
		
		for(int i = 0; i < User.Length; i++)
		{
			TweenPosition tPosition = User[i].GetComponent<TweenPosition>();
			tPosition.from = User[i].transform.localPosition;
			// User names must parse as ints or Parse throws. If index is negative, it wraps
			// around by tPos.Length.
			int index = int.Parse(User[i].name) - iMove;
			Debug.Log("User Number : " + index);
			if(index < 0)
			{
				index = tPos.Length + index;
			}
			tPosition.to = tPos[index].localPosition;
			tPosition.enabled = true;
		}
	}
}
