/*
 * Drives a first-person camera from a virtual joystick and aims a ray along its forward axis.
 * Update turns joystick input into yaw and pitch, while FixedUpdate raycasts against
 * layersIncluded to report what is under the crosshair. It also turns a flagged FireArmFX shot
 * into a ShotEvent carrying the hit object and distance. Both loops do nothing while controls are
 * locked. Controls unlock only when an iTween rotation started by RotateViewToNextPoint completes,
 * or when Stand runs. Sensitivity and volume come from PlayerPrefs on Awake and again on every
 * SensVolChanges event.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{ 
  public float speedH = 10.0f;
  public float speedV = 10.0f;
  [Header("Virtual Joystick Parameters")]
  public VirtualJoystick joystick;

  [Header("Cross LayerMask")]
  public LayerMask layersIncluded;

  [Header("Crouch and Stand Transforms")]
  public Transform crouchTrf;
  public Transform standtrf;

  /******** <Locals> *******/

  private Vector3 firstPoint;
  private Vector3 secondPoint;

  private float yaw;
  private float pitch;
  /// <summary>
  /// Controls start locked, so there is no look input and no raycasting until UnLockControls runs
  /// for the first time.
  /// </summary>
  private bool locked = true; 

  private Transform trMain;
  private Ray playerRay;
  private RaycastHit hit;
  private bool shot = false;


  private Vector3 relativePos;
  private Quaternion relativeRot;
  /******* </Locals> ********/

  void Awake()
  {
    RefreshSensibilityVolume();
    // The stand target copies the starting local position, so standing returns the camera to its
    // initial height.
    standtrf.localPosition = transform.localPosition;
    joystick = FindObjectOfType<VirtualJoystick>();    
  }


  void OnEnable()
  {
    EventManager.CameraAnimationOn += RotateViewToNextPoint;

    EventManager.StartListening("FireArmFX", ShotEvent);
    EventManager.StartListening("Crouch", Crouch);
    EventManager.StartListening("Stand", Stand);
    EventManager.StartListening("SensVolChanges", RefreshSensibilityVolume);
  }
  void OnDisable()
  {
    EventManager.CameraAnimationOn -= RotateViewToNextPoint;
    
    EventManager.StopListening("FireArmFX", ShotEvent);
    EventManager.StopListening("Crouch", Crouch);
    EventManager.StopListening("Stand", Stand);
    EventManager.StopListening("SensVolChanges", RefreshSensibilityVolume);
  }

  void RotateViewToNextPoint(Transform np)
  {
    // iTween calls LockControls and UnLockControls by name through messages, so these strings must
    // match the method names.
    iTween.RotateTo(gameObject, iTween.Hash("time", 1.0f, "rotation", np.localRotation.eulerAngles, "easeType", iTween.EaseType.easeOutCirc, "onStartTarget", gameObject,"onStart", "LockControls", "onCompleteTarget", gameObject, "onComplete", "UnLockControls"));      
  }
  void Crouch()
  {
    LockControls();
    // CrouchEnded runs after the 0.05 s move and also locks the game UI controls.
    iTween.MoveTo(gameObject, iTween.Hash("y", crouchTrf.localPosition.y, "time", 0.05f, "loopType", iTween.LoopType.none, "easeType", iTween.EaseType.linear, "isLocal", true, "onCompleteTarget", gameObject, "onComplete", "CrouchEnded"));
  }

  void Stand()
  {
    iTween.MoveTo(gameObject, iTween.Hash("y", standtrf.localPosition.y, "time", 0.05f, "loopType", iTween.LoopType.none, "easeType", iTween.EaseType.linear, "isLocal", true, "onCompleteTarget", gameObject, "onComplete", "StandEnded"));
    // Controls unlock right away rather than when the move ends, and UnLockControls reloads the
    // current angles.
    UnLockControls();
  }
  void CrouchEnded()
  {
    GameUI.instance.LockControls();
    Player.instance.StandToCrouch(true);
  }
  void StandEnded()
  {
    GameUI.instance.UnLockControls();
    Player.instance.StandToCrouch(false);
  }

  // Use this for initialization
  void Start () 
  {
    trMain = transform;
  }
  
  // Update is called once per frame  
  void Update ()
  {
    if(locked)
      return;
    // Input is scaled per second. With speedH at 10 and Horizontal at 1, yaw grows by 10 degrees
    // each second whatever the frame rate.
    yaw += speedH * joystick.Horizontal() * Time.deltaTime;
    pitch -= speedV * joystick.Vertical() * Time.deltaTime;

    trMain.localEulerAngles = new Vector3(pitch, yaw, 0.0f);      
  }

  void FixedUpdate()
  {
    if(locked)
      return;
    playerRay = new Ray(trMain.position, trMain.forward);
    // Only colliders within 200 units on layersIncluded count as hits.
    if (Physics.Raycast(playerRay, out hit, 200.0f, layersIncluded))
    {
      EventManager.EnemyDetectedEvent(hit);
      
      if(shot)
      {
        Player.instance.ShotAnimation();
        EventManager.ShotEvent(hit.collider.gameObject, hit.distance);
      }
    }
    else
    {
      GameUI.instance.CrossOutOfEnemy();
    }

    if(shot)
      Player.instance.ShotAnimation();
    // The flag is cleared on every physics step, so one FireArmFX event produces at most one
    // ShotEvent.
    shot = false;
  }

  void ShotEvent()
  {
    shot = true;
  }

  void LockControls()
  {
    locked = true;
  }
  void UnLockControls()
  {
    // Reloading pitch and yaw from the transform stops Update from snapping back to the angles
    // held before a tween.
    locked = false;
    // Tomamos el nuevo valor de X e Y
    pitch = trMain.localEulerAngles.x;
    yaw = trMain.localEulerAngles.y;
  }

  void RefreshSensibilityVolume()
  {
    // The same sensitivity, defaulting to 10, is used for both axes, and volume defaults to 1.
    speedH = PlayerPrefs.GetFloat("Sensibility", 10.0f);
    speedV = speedH;
    AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1.0f);
  }

}
