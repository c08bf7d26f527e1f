/*
 * Sets a UI image's alpha from how far away the surface is that the main camera looks at. On each
 * physics step it casts a 20-unit ray from the camera against layer mask 1, which is layer 0 only.
 * Alpha falls linearly from 1 at 0.4 units to 0 at 20 units and is then clamped to 0.4–0.8. When
 * the ray hits nothing, the last alpha stays.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlashLight : MonoBehaviour 
{    
    Color originalFlashColor;	
	Color currentFlashColor;
	
	Image alphaImage;
	Transform trMain;

	Ray playerRay;
	RaycastHit hit;
	float obstDistance;
	float crossAlpha;
	

    void Awake()
    {
		trMain = Camera.main.transform;	
		alphaImage = GetComponent<Image>();
    }

    // Use this for initialization
    void Start () 
	{
		originalFlashColor = GetComponent<Image>().color;
		currentFlashColor = originalFlashColor;
		
	}
	
	void FixedUpdate () 
	{		
		playerRay = new Ray(trMain.position, trMain.forward);

		if(Physics.Raycast(playerRay, out hit, 20f, 1))
		{			
			obstDistance = hit.distance;
			// For example, a hit at 10 units gives 1 − 9.6 / 19.6 ≈ 0.51, a hit at 0.4 gives 1
			// (clamped to 0.8), and a hit at 20 gives 0 (clamped to 0.4).
			crossAlpha = 1f - (obstDistance - 0.4f) / 19.6f;  
			crossAlpha = Mathf.Clamp(crossAlpha, 0.4f, 0.8f);
			currentFlashColor = new Color(currentFlashColor.r, currentFlashColor.g, currentFlashColor.b, crossAlpha);			
			alphaImage.color = currentFlashColor;			
		}

	}
}
