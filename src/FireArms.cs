/*
 * Weapon model that shows itself only while its weapon is selected and plays shot effects on the
 * "FireArmFX" named event. Awake gathers child particle systems, the flash light and its audio
 * source, and subscribes to the static weapon-selected event. That subscription lasts until
 * OnDestroy, so it keeps working while the object is inactive. OnEnable and OnDisable add and
 * remove the FireArmFX listener, so only the visible weapon reacts to shots.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;


public class FireArms : MonoBehaviour
{
	public int weaponId;

	private ParticleSystem[] fxGos;
	private Light lightFX;
	private AudioSource soundFX;


    // Use this for initialization
    void Awake () 
	{
		fxGos = transform.GetComponentsInChildren<ParticleSystem>();         // Obtiene todos los efectos gráficos
		lightFX = transform.GetComponentInChildren<Light>();				// Luz de los destellos
		if(lightFX != null){
			soundFX = lightFX.GetComponent<AudioSource>();				// Sonido de la luz
		}
        // Escucha el evento y pasa el arma seleccionada, aun estando desactivada
        EventManager.OnWeaponSelected += ActivateObject;
	}

    void OnEnable()
    {   
		
		EventManager.StartListening("FireArmFX", ActivateShotFX);
	}

	void OnDisable()
    {
		EventManager.StopListening("FireArmFX", ActivateShotFX);
    }

	void OnDestroy()
    {
        EventManager.OnWeaponSelected -= ActivateObject;	
    }

    void ActivateObject(Weapon wp)
    {
        // Switching the object off here also runs OnDisable, which removes its shot-effect
        // listener.
        gameObject.SetActive(wp.weaponId == weaponId);
    }

    void ActivateShotFX()
    {
        if(fxGos == null){
            return;
        }

        foreach(ParticleSystem fxGo in fxGos){      
            fxGo.Play();
        }
        if(lightFX != null){
            StartCoroutine(LightFlash());
            // The sound is started only when a light exists, because soundFX is taken from the
            // light's GameObject.
            StartCoroutine(PlaySoundFX());
        }
    }
	    
	IEnumerator LightFlash()
	{		
		bool active = true;
		lightFX.enabled = true;
		// The loop body runs exactly once, so the light stays on for 0.1 s and then goes off.
		while(active)
		{
			yield return new WaitForSeconds(0.1f);
			active = false;
		}
		lightFX.enabled = false;
	}
	IEnumerator PlaySoundFX()
	{
		soundFX.enabled = true;
		// If the source is not playing when first checked, it is disabled again on the same frame.
		while(soundFX.isPlaying)
		{
			yield return new WaitForEndOfFrame(); 
		}
		soundFX.enabled = false;
	}
}
