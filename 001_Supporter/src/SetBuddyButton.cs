/*
 * Holds an array of buddy objects; SetBuddyList has an empty body.
 */
using UnityEngine;

public class SetBuddyButton : MonoBehaviour {

    public GameObject[] goBuddy;

    public void SetBuddyList()
    {
    }
}
