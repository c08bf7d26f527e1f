/*
 * Forwards a shot to the parent Zombie, after showing UI blood, only when the shot object is this
 * collider.
 */
using UnityEngine;

public class CollidersEvents : MonoBehaviour
{
	public Zombie zombieParent;
	
	private Transform tr;
	
	void Awake ()
	{
		tr = GetComponent<Transform>();
		
		tag = "Zombie";
	}
	
	void OnEnable()
	{
		EventManager.OnShot += OnShotHandler;
	}
	
	void OnDisable()
	{
		EventManager.OnShot -= OnShotHandler;
	}
	
	public void MySetParent(Zombie zP)
	{
		zombieParent = zP;
	}
	
	void OnShotHandler(GameObject go, float distance)
	{
		// Each instance hears every shot; the transform match picks the one that was hit.
		if(go.transform == tr)
		{	
			GameUI.instance.ShowShotBlood();
			
			zombieParent.ShotReceived(gameObject, distance);
		}
	}
}
