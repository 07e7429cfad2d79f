/*
 * A component with no members, used only as a marker type.
 */
using UnityEngine;

public class Exp : MonoBehaviour
{

}
