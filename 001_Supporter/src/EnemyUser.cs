/*
 * Declares a UserBase subclass that adds no members of its own.
 */
using UnityEngine;

public class EnemyUser : UserBase 
{
}
