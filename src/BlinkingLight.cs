/*
 * Makes a light flicker in bursts. Starting at once, LightsOnPeriod runs every second and rolls a
 * new period, flash count and intensity into shared fields, then starts a Blink coroutine. Blink
 * switches the light off, waits one period and switches it back on at the rolled intensity, once
 * per flash. A burst can outlast the one-second interval (for example 9 × 0.5 s = 4.5 s), so
 * several coroutines may run at once and all read the latest rolled values.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class BlinkingLight: MonoBehaviour 
{   
	[Header("Blinking Light Setup")]
	public float minPeriod = 0.1f;
	public float maxPeriod = 0.5f;
	public float minIntensity = 1f;
	public float maxIntensity = 8f;

    Light myLightbulb;
    float blinkingPeriod = 0.1f;
    int nextPeriod = 0;

    int minFlashes = 1;
    int maxFlashes = 10;
    int flashes;

    float intensity;

	// Use this for initialization
	void Start () 
	{
		myLightbulb = GetComponent<Light>();
		InvokeRepeating("LightsOnPeriod", 0.0f, 1.0f);
	}
	
    void LightsOnPeriod()
    {        
        myLightbulb.enabled = true;
        blinkingPeriod = Random.Range(minPeriod, maxPeriod);
        // The integer Random.Range excludes maxFlashes, so a burst has 1 to 9 flashes.
        flashes = Random.Range(minFlashes, maxFlashes);
        intensity = Random.Range(minIntensity, maxIntensity);        
        StartCoroutine(Blink(blinkingPeriod));                
    }

    IEnumerator Blink(float bt)    // blinking time
    {
        int currentFlashes = 0;
        // flashes is read on every pass, so a newer roll can lengthen or cut short a running
        // burst.
        while(currentFlashes < flashes){
            myLightbulb.enabled = false;
            yield return new WaitForSeconds(bt);
            myLightbulb.enabled = true;
            myLightbulb.intensity = intensity;
            currentFlashes++;
        }
        currentFlashes = 0;        
        nextPeriod = nextPeriod == 0 ? 1 : 0;             
    }


}
