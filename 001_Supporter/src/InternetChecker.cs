/*
 * A MonoBehaviour with only an empty constructor and no behavior.
 */
using UnityEngine;

public class InternetChecker : MonoBehaviour
{
   
    public InternetChecker()
    {

    }
}
