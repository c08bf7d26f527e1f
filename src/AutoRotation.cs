/*
 * Spins an object about a fixed axis until it hits something or its timer runs out. Awake chooses
 * the pivot transform, turns the RotateAround choice into a world-space axis and caches the
 * renderer and audio source. Each OnEnable schedules destruction, turns the audio on and rolls
 * once to decide whether the object deals damage. A damaging roll swaps in damageMat, shows a
 * warning, makes Update keep the UI marker on it, and makes a collision raise the zombie-attack
 * event before the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoRotation : MonoBehaviour
{
	[Header("Setup")]
    public Material damageMat;
    public Material regularMat;
    [HideInInspector]
    public bool activateRotation;
	public Vector3 initialEulerAngles;
	public RotateAround rotAround;
	[Range(1, 100)]
	public float weaponDamage = 1f;

    [Header("Punto de rotación (none por defecto)")]
    public Transform tr;
	
	[Range(1, 10)]
	public float angSpeed = 1f;

    public float autoDestructSeconds = 3f;
	
	
	
	private Vector3 vecRotAround = Vector3.zero;
	public enum RotateAround {Forward, Right, Left, Backward, Up, Down}
    private int rndDamage;
    private Renderer weaponRenderer;
    private AudioSource weaponAS;

	void Awake () 
	{
		if(tr == null){
			tr = transform;				
		}
        
		// The axis is copied once from tr's orientation at Awake, so it stays fixed in world space
		// while the object spins.
		switch(rotAround)
		{
		case RotateAround.Forward:
			vecRotAround = tr.forward;
			break;
		case RotateAround.Backward:
			vecRotAround =  -tr.forward;;
			break;
		case RotateAround.Left:
			vecRotAround =  -tr.right;;
			break;
		case RotateAround.Right:
			vecRotAround = tr.right;
			break;
		case RotateAround.Up:
			vecRotAround = tr.up;
			break;
		case RotateAround.Down:
			vecRotAround =  -tr.up;
			break;
		}

        regularMat = GetComponent<Renderer>().material;
        weaponRenderer = GetComponent<Renderer>();
        weaponAS = GetComponent<AudioSource>();        
		
	}

    void OnEnable()
    {        
        activateRotation = true;
        Destroy(gameObject, autoDestructSeconds);
        weaponAS.enabled = true;

        // The integer Random.Range excludes its upper bound, so the roll is 0–99, and "< 25"
        // covers 25 of the 100 outcomes: a 25% chance of a damaging object.
        rndDamage = Random.Range(0, 100);
        if(rndDamage < 25){
            weaponRenderer.material = damageMat;
            GameUI.instance.ShowWarningAlert();
        }
        

		// An all-zero vector means "keep the current rotation", so the inspector only overrides
		// the rotation when at least one angle is set.
		if(initialEulerAngles.x != 0 || initialEulerAngles.y != 0 || initialEulerAngles.z != 0 ){
			tr.localRotation = Quaternion.Euler(initialEulerAngles);
		}
    }

    void OnDestroy()
    {
        
       
    }

    void Update () 
	{
		if(!activateRotation){
			return;
		}
		// The step is angSpeed × 500 degrees per second, negated to reverse the spin direction: at
		// angSpeed 1 and 60 fps that is about −8.3° per frame.
		tr.RotateAround(tr.position, vecRotAround, angSpeed * -500f * Time.deltaTime);

        if(rndDamage < 25){
            GameUI.instance.WorldPointToCanvasPoint(this.gameObject);        
        }
    }

    void OnCollisionEnter()
    {        
        if(rndDamage < 25){
            EventManager.OnZombieAttacksEvent(weaponDamage);           
        }
        // Every collision destroys the object, damaging or not.
        Destroy(gameObject);
    }



}
