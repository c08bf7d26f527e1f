/*
 * Holds the scene's single player, which the static instance property finds and caches on first
 * access. Level code hands it a weapon; this enables the weapon camera and sets the pistol or
 * rifle animator flag. Each route step teleports it to the next point. An animation event reports
 * the crouch state, and crouching calls GameUI's Reload and CrossOutOfEnemy.
 */
using UnityEngine;
using UnityEngine.Events;

public class Player : MonoBehaviour 
{
	[Space(1f)]
	[Header("Additional Info")]
	public float crouchTime = 0.25f;
	
	[Header("Components")]
	public Animator playerAnim;
	public GameObject weaponCam;
	public Transform crouchPoint;
	public Weapon weaponActive;
	public Transform nextPoint;
	public NavPoints route;
	
	private Transform tr;
	
	private Vector3 trLocalScale = Vector3.zero;
	private Vector3 trPosition = Vector3.zero;
	private Vector3 crouchVector;
	private Quaternion currentPointRotation;	
	private Vector2 standVector;
	
	private float vScale = 1f;
	private float dist;
	private float ultScale;
	
	public bool isCrouched;
	
	private Camera cameraMain;
	private static Player myInstance;
	
	public static Player instance 
	{
        get 
		{
            // The lookup runs only while no instance is cached; if none is found, an error is
            // logged and null is returned.
            if (!myInstance) 
			{
                myInstance = FindObjectOfType(typeof(Player)) as Player;
                if (!myInstance)
                    Debug.LogError ("There needs to be one active Player script on a GameObject in your scene.");
                else
                    myInstance.Init();
            }

            return myInstance;
        }
    }

    void Init()
	{
        myInstance = this;
    }

	void Awake()
	{
		cameraMain = Camera.main;
		tr = transform;
		currentPointRotation = tr.localRotation;
	}
	
	void Start ()
	{
		// The route is taken only if at least one NavPoint exists in the scene.
		if(FindObjectOfType<NavPoint>() != null)
			route = NavPoints.instance;
	}
	
	public void OnLevelWeapon(Weapon wp)
	{
		weaponActive = wp;
		weaponCam.SetActive(true);
		
		// Every weapon type other than Gun is treated as a rifle for the animator.
		if(wp.wpType == Weapon.WeaponType.Gun)
			playerAnim.SetBool("IsPistol", true);
		else
			playerAnim.SetBool("IsRifle", true);
	}
	
	public void DeactivateWeaponCamera()
	{
		weaponCam.SetActive(false);
	}
	
	public void SetNavDestination(Transform nextTrfPoint)
	{
		nextPoint = nextTrfPoint;
		// Position and local rotation are copied at once, with no movement over time.
		tr.position = nextPoint.position;
		tr.localRotation = nextPoint.localRotation;
	}
	
	public void ShotAnimation()
	{
		playerAnim.SetTrigger("Shot");
	}
	
	//Called from AnimationEvent FPSCrouch01
	public void StandToCrouch(bool crouchState)
	{
		isCrouched = crouchState;
		
		if(isCrouched)
		{
			GameUI.instance.Reload();
			GameUI.instance.CrossOutOfEnemy();
		}
	}
}
