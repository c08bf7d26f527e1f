/*
 * Any collider entering this trigger with a Zombie in its parent chain makes that zombie call
 * AttackTime.
 */
using UnityEngine;

public class ZombieMissionStopper : MonoBehaviour
{

    Zombie objInTrigger;

    void OnTriggerEnter (Collider col)
    {
        objInTrigger = col.gameObject.GetComponentInParent (typeof(Zombie)) as Zombie;

        if (objInTrigger != null)
        {
            objInTrigger.AttackTime ();
        }
    }

}
