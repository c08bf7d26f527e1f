/*
 * Plays shot effects for one zombie. While enabled it subscribes to EventManager.OnZombieShot.
 * When an event names its own zombie, set through SetFather, it flashes its light for one frame
 * and plays every child particle system.
 */
using UnityEngine;
using System.Collections;

public class ZombieFire : MonoBehaviour
{

    public int weaponId;

    ParticleSystem[] fxGos;

    Light lightFX;

    public GameObject thisZmb;

    void Awake ()
    {
        fxGos = transform.GetComponentsInChildren <ParticleSystem > ();

        lightFX = transform.GetComponentInChildren <Light >();
    }

    void OnEnable ()
    {
        EventManager.OnZombieShot += ActivateShotFX;
    }

    void OnDisable ()
    {
        EventManager.OnZombieShot -= ActivateShotFX;
    }

    void ActivateObject ( Weapon wp )
    {
        gameObject.SetActive (wp.weaponId == weaponId);
    }

    public void SetFather ( GameObject zmbParent )
    {
        thisZmb = zmbParent;
    }

    void ActivateShotFX ( GameObject zmb)
    {

        // Every ZombieFire receives every shot event, so this check keeps other zombies' shots
        // from triggering these effects.
        if ( zmb != thisZmb )
        {
            return;
        }

        if ( lightFX != null )
        {
            StartCoroutine (LightFlash ());
        }

        if ( fxGos == null )
        {
            return;
        }

        foreach ( ParticleSystem efx in fxGos )
        {
            efx.Play ();
        }
    }

    IEnumerator LightFlash ()
    {
        bool active = true;
        lightFX.enabled = true;

        // The loop runs only once: the light stays on until the end of the frame in which it was
        // lit, then turns off.
        while ( active )
        {
            yield return new WaitForEndOfFrame();
            active = false;
        }

        lightFX.enabled = false;

    }

}
