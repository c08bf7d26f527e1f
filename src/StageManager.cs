using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageManager : MonoBehaviour {
  // Singleton
  private static StageManager myInstance;
  // To test the level
  [Header("Test")]
  public bool testStage;
  public bool cleanPlayerPrefs;
  // Different UI elements of the level
  [Header("GameUI Elements")]
  [Space(1)]
  public GameObject endOfLevel;
  // To setup navegation points and zombies
  [Space(1)]
  [Header("NavPoints/Zombies Management")]
  public NavPoints stageRoute;
  public Transform nextPointOnRoute;
  public List<Zombie> navPointZombies;
  public List<Zombie> activeZombies;
  public int currentNPLimit;
  public int numberOfBullets;
  // Camera to transit between the objetcs and area point
  [Header("Transitions Camera")]
  [Space(1)]
  public IntroToNP transitionsCamera;
  // Variable to know when the player has selected the weapon
  public bool isWeaponSelected = false;
  // Singleton public property of the class
  public static StageManager instance {
    get {
      if (!myInstance) {
        myInstance = FindObjectOfType(typeof (StageManager)) as StageManager;
        if (!myInstance) {
          Debug.LogError("There needs to be one active StageManager script on a GameObject in your scene.");
        } else {
          myInstance.Init();
        }
      }

      return myInstance;
    }
  }
  // The initialize of singleton
  private void Init () {
    myInstance = this;
  }
  // Initial Tasks for Stage Manager
  void OnEnable() {
    EventManager.StartListening("ActivatePlayerCamera", SpawnOnStart);
    EventManager.StartListening("EndOfLevel", EndOfLevel);
    EventManager.OnZombieDies += UpdateList;
  }
  // Unsuscribe from events
  void OnDisable () {
    EventManager.StopListening("ActivatePlayerCamera", SpawnOnStart);
    EventManager.StopListening("EndOfLevel", EndOfLevel);
    EventManager.OnZombieDies -= UpdateList;
  }

  // Start works only when a new level begin
  public virtual void Start() {
    if (cleanPlayerPrefs) {
      PlayerPrefs.DeleteKey("LastScene");
    }
    // Get the level script that have all navigation points
    stageRoute = NavPoints.instance;
    // Coroutine to wait for player load
    StartCoroutine(WaitForPlayer());
  }
  // Wait untils player is loaded
  IEnumerator WaitForPlayer() {
    while (Player.instance == null) {
      yield return new WaitForSeconds(0.2f);
    }
    StartCoroutine(WaitForIntroToNPCamera());
  }
  // Wait until camera is loaded
  IEnumerator WaitForIntroToNPCamera() {
    while (transitionsCamera == null) {
      transitionsCamera = FindObjectOfType<IntroToNP>();
      yield return new WaitForEndOfFrame();
    }
    transitionsCamera.gameObject.SetActive(false);
    StartCoroutine(WaitForWeaponSelection());
  }

  public void WeaponSelected() {
    isWeaponSelected = true;
  }
  // Wait for weapon selection
  IEnumerator WaitForWeaponSelection() {
    while (!isWeaponSelected) {
      yield return new WaitForEndOfFrame();
    }
    BeginLevel();
  }
  // Method to start Stage Manager
  void BeginLevel () {
    EventManager.TriggerEvent("StartLevel");
    SetNextRoutePoint();
  }
   // Method for get next point and check if limit not has been reached
  protected virtual void SetNextRoutePoint () {
    Transform nextPoint = null;
    // get next navigation point
    nextPoint = stageRoute.GetNext();
    nextPointOnRoute = nextPoint;

    transitionsCamera.gameObject.SetActive(true);
    if (nextPoint != null) {
      // animate the camera towards the next point
      EventManager.CameraAnimationOnEvent(nextPoint);

      Player.instance.SetNavDestination(nextPoint);
    }
  }
  // Stop hunting, the mission has been accomplished
  void EndOfLevel () {
    Player.instance.DeactivateWeaponCamera();
    GameUI.instance.gameObject.SetActive(false);
    endOfLevel.SetActive(true);
    isWeaponSelected = false;
    TimerCountdown.instance.CancelInvoke();
  }
/**
* Metodos para actualizar la lista de zombies actualmente activos
*/
  public void UpdateList(Zombie zmb) {
    int indexElement = -1;
    indexElement = activeZombies.IndexOf(zmb);
    if (indexElement != -1) {
      activeZombies.RemoveAt(indexElement);
    }
    CheckZombiesStatus();
  }

  public void RetrieveNavPointLimit(int curLimit) {
    currentNPLimit = curLimit;
  }
  // retrieve the navPoint data
  public void RetrieveNavPoint(NavPoint np) {
    navPointZombies.Clear();
    activeZombies.Clear();
    // Get Info
    navPointZombies = np.areaZombies;
    currentNPLimit = np.simultaneousLimit;
    CheckZombiesStatus();

  }
  // Check if there still zombies on the point
  void CheckZombiesStatus() {
    if (navPointZombies.Count == 0 && activeZombies.Count == 0) {
      SetNextRoutePoint();
    } else {
      StartCoroutine(ZombiesSpawner());
    }
  }
  // Method to spawn zombies when the player camera is activated
  void SpawnOnStart () {
    if (navPointZombies.Count > 0) {
      StartCoroutine(ZombiesSpawner());
    }
  }
  // Coroutine to spawn the navPoint zombies up to the simultaneous limit, one per frame
  IEnumerator ZombiesSpawner() {
    int indiceActive = 0, indiceNavPoint = 0;
    while (activeZombies.Count < currentNPLimit && navPointZombies.Count > 0) {
      activeZombies.Add(navPointZombies[0]);
      indiceActive = activeZombies.IndexOf(navPointZombies[0]);
      indiceNavPoint = navPointZombies.IndexOf(navPointZombies[0]);
      navPointZombies.RemoveAt(indiceNavPoint);
      activeZombies[indiceActive].gameObject.SetActive(true);
      activeZombies[indiceActive].enabled = true;
      yield return new WaitForEndOfFrame();
    }
    indiceActive = 0;
    indiceNavPoint = 0;
  }
}
