/*
 * At Start, moves this object to the origin and gathers every active Zombie. It places the
 * parentless ones under it, keeping their local values, and deactivates them all.
 */
using UnityEngine;

public class ZombiesParent : MonoBehaviour
{

    public Zombie[] levelZombies;

    Transform tr;

	void Start ()
    {

        tr = transform;
        tr.position = Vector3.zero;

        levelZombies = FindObjectsOfType <Zombie > ();

        foreach (Zombie zmb in levelZombies)
        {
            if (zmb.gameObject.transform.parent == null)
            {   
                zmb.gameObject.transform.SetParent ( tr , false);
            }

            zmb.gameObject.SetActive ( false );

        }

	}
}
