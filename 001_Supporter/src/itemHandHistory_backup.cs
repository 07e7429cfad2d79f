/*
 * An empty component with no fields or methods, so attaching it adds no behavior.
 */
using UnityEngine;

public class itemHandHistory_backup : MonoBehaviour {
}
