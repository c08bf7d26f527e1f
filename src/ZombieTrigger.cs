/*
 * A Zombie found in the parents of the entering collider starts its attack through AttackTime, but
 * only if its type equals zTypeAffected.
 */
using UnityEngine;

public class ZombieTrigger : MonoBehaviour
{

    public Zombie.ZombieType zTypeAffected;

    Zombie parentZombie;

    void OnTriggerEnter (Collider col)
    {
        parentZombie = col.gameObject.GetComponentInParent (typeof(Zombie)) as Zombie;

        if (parentZombie == null || parentZombie.zType != zTypeAffected)
        {
            return;
        }

        parentZombie.AttackTime ();

    }
}
