/*
 * Empty MonoBehaviour base that Zombie derives from; it adds no members.
 */
using UnityEngine;

public class ZombieBase : MonoBehaviour
{
}
