/*
 * Shakes this transform sideways around a saved local position. A shake starts on a "DamageBegins"
 * event, after a delayed Invoke when autoRun is set, or on a direct call. An attached AudioSource
 * is enabled only while shaking.
 */
using UnityEngine;
using System.Collections;

public class ShakeGO : MonoBehaviour
{
	public float duration = 0.5f;
	public float magnitude = 0.05f;
	public float delay;
	public bool autoRun;
	
	private Transform miTransform;
	private AudioSource goAS;
	private Vector3 originalCamPos;
	private bool shaking;

	void Awake()
	{
		miTransform = transform;
		goAS = GetComponent<AudioSource>();
		
		if(autoRun)
			Invoke("ShakeIt", delay);
	}
	
	void OnEnable()
	{
		EventManager.StartListening("DamageBegins", ShakeIt);
	}
	
	void OnDisable()
	{
		EventManager.StopListening("DamageBegins", ShakeIt);
	}
	
	void Start() 
	{

	}
	
	public void ShakeIt()
	{
		if(goAS != null)
		{
			goAS.enabled = true;
		}
		
		// A shake already running is restarted around the position saved before it.
		StopCoroutine("Shake");
		StartCoroutine("Shake");
	}
	
	public void ShakeIt(float _d, float _m)
	{	
		duration = _d;
		magnitude = _m;
		miTransform = transform;
		StartCoroutine("Shake");
	}
	
	IEnumerator Shake()
	{
		float elapsed = 0.0f;
		
		// The shaking flag stops a restart from saving an already offset position as the origin.
		if(!shaking)
			originalCamPos = miTransform.localPosition;
		shaking = true;
		
		while(elapsed < duration)
		{
			elapsed += Time.deltaTime;		
			
			float percentComplete = elapsed / duration;
			// The damper stays 1 until the shake is 75% done, then falls to 0; at 87.5% it is 1 -
			// (3.5 - 3) = 0.5.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
		
			// map value to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			float y = originalCamPos.y;
			
			x *= magnitude * damper;
			
			miTransform.localPosition = new Vector3(originalCamPos.x + x, y, originalCamPos.z);
			
			yield return null;
		}
		
		// The exact saved position is restored after the last frame.
		miTransform.localPosition = originalCamPos;
		shaking = false;
		
		// The end of the shake is announced only in the MainMenu scene.
		if(Application.loadedLevelName == "MainMenu")
			EventManager.TriggerEvent("TemblorEnds");
		
		if(goAS != null)
			goAS.enabled = false;
	}
}
