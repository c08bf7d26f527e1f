using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Waits for a chosen mission, builds a hidden pool of target and filler zombies under random spawn
/// points, and ends the mission when the last target dies.
/// </summary>
public class MissionSpawner : MonoBehaviour {

  //Singleton Implementation
  static MissionSpawner myInstance = null;
  public static MissionSpawner instance
  { 
    get
    { 
      // The Unity bool check also treats a destroyed instance as missing, so a fresh lookup
      // happens.
      if (!myInstance)
      {
        myInstance = FindObjectOfType(typeof (MissionSpawner)) as MissionSpawner; 
        if (!myInstance) 
          Debug.LogError("There needs to be one active MissionSpawner script on a GameObject in your scene."); 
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


  public Transform[] moSpawnPoints;

  [Header("Selected Mission")]
  public Mission curMission;

  [Header("Time Limit Type Mission")]

  [Header("Target Type Mission")]
  public GameObject targetPrefab;
  // Ratio between target enemies and other type of enemies
  public int targetNumber = 1;
  public int targetRatio = 1;
  public GameObject[] mixWith;

  public List<GameObject> missionZmbs;
  public List<GameObject> targetZmbs;

  void OnEnable()
  {
    EventManager.OnZombieDies += ZombieDefeated;
    if(moSpawnPoints == null || moSpawnPoints.Length == 0)
    {
      Debug.LogError("No hay puntos de spawn");
      Application.Quit();
    }
  }
  void OnDisable()
  {
    EventManager.OnZombieDies -= ZombieDefeated;
  }

  public void SetSelectedMission(Mission _mis)
  {
    curMission = _mis;
  }

  void Start()
  {
    StartCoroutine(WaitForMissionSelection());
  }
  IEnumerator WaitForMissionSelection()
  {
    // Polls every frame until MissionUI hands over a mission through SetSelectedMission.
    while (curMission == null)
    {
      yield return new WaitForEndOfFrame();
    }
    //Mission has been selected
    Begin();
  }

  void Begin()
  {
    // Only KillTarget copies its setup from the mission. For the other types, the inspector values
    // on this component are what CheckIntegrity checks and ZombiesSetup uses.
    switch(curMission.missionType)
    {
      case Mission.MissionClasses.TimeLimit:
      break;
      case Mission.MissionClasses.KillTarget:
        targetPrefab = curMission.targetPrefab;
        targetNumber = curMission.targetNumber;
        targetRatio = curMission.targetRatio;
        mixWith = curMission.mixWith;
      break;
      case Mission.MissionClasses.Accuracy:
      break;
      default:
      Debug.LogError("Tipo de misión no administrada (" + curMission.missionType.ToString() + ")");
      Application.Quit();
      break;
    }
    CheckIntegrity();

  }

  void CheckIntegrity()
  {
    // Application.Quit is ignored in the editor, so the setup stops here too.
    if(targetPrefab == null || targetRatio < 1 || mixWith == null || mixWith.Length == 0)
    {   
      Debug.LogError("Error en la configuración de misión (" + curMission.name.ToString() + ")");
      Application.Quit();
      return;
    }

    ZombiesSetup();
  }

  void ZombiesSetup()
  {
    int _startPoint = 0;
    int _randomIndex = 0;
    GameObject _go = null;
    int _totalNumber = 0;  
    GameObject _aux;
    int _randomPoint = 0;   

    // Filler count. targetNumber 4 and targetRatio 3 give 12 fillers, 16 zombies in all.
    _totalNumber = targetNumber * targetRatio;    

    // Iniciamos los zombies de tipo target y los monemos en un pool
    for(int i = 0; i < targetNumber; i++)
    {
      // Every instance is created at the first spawn point and disabled, so at least one spawn
      // point is required. The shuffle loop below places them.
      _go = Instantiate(targetPrefab, moSpawnPoints[_startPoint].position, Quaternion.identity) as GameObject;
      _go.SetActive(false);
      missionZmbs.Add(_go);
      // Targets are in both lists. Only targetZmbs decides when the mission ends.
      targetZmbs.Add(_go); // Los objetivos van en otra lista
    }

    // Iniciamos la otra tanda de enemigos y los metemos en el pool
    for(int j = 0; j < _totalNumber; j++)
    {
      _randomIndex = Random.Range(0, mixWith.Length);
      _go = Instantiate(mixWith[_randomIndex], moSpawnPoints[_startPoint].position, Quaternion.identity) as GameObject;
      _go.SetActive(false);
      missionZmbs.Add(_go);
    }

    // Ahora colocamos los zombies en MissionSpawnPoints
    for(int k = 0; k < missionZmbs.Count; k++)
    {
      // Fisher-Yates shuffle: slot k swaps with a random slot from k onward. Targets and fillers
      // end up in random order, and so does the child order under each point.
      _randomIndex = Random.Range(k, missionZmbs.Count);

      _aux = missionZmbs[_randomIndex];
      _go = missionZmbs[k];
      missionZmbs[_randomIndex] = _go;
      missionZmbs[k] = _aux;

      _randomPoint = Random.Range(0,moSpawnPoints.Length);
      // MissionSpawnerPoint reads these children on MissionStart. A zero local position puts each
      // zombie on its point.
      missionZmbs[k].transform.SetParent(moSpawnPoints[_randomPoint]);
      missionZmbs[k].transform.localPosition = Vector3.zero;
    }
  }

  //Launch event in different script, MissionStageManager
  void LaunchStartEvent(string eventName)
  {
    EventManager.TriggerEvent(eventName);
  }  

  // Zombie defeated
  void ZombieDefeated(Zombie zmb)
  {
    // A filler's death only shortens missionZmbs. Only the last target's death ends the mission.
    int missionIndex = 0;
    int targetIndex = 0;
    missionIndex = missionZmbs.IndexOf(zmb.gameObject); //Find index of the element in the List
    if(missionIndex != -1) 
    {
      missionZmbs.RemoveAt(missionIndex);
    }

    targetIndex = targetZmbs.IndexOf(zmb.gameObject); //Find index of the element in the List
    if(targetIndex != -1) 
    {
      targetZmbs.RemoveAt(targetIndex);
      if(targetZmbs.Count == 0)
      {
        MissionStageManager.instance.MissionEnd();
        // Disabling runs OnDisable, which stops listening for further deaths.
        gameObject.SetActive(false);
      }
    }    
  }

  public void UpdateMissionsData()
  {    
    int _bestScore = 0;
    int _bestTime = 0;
    int _reward = 0;
    int _curCoins = 0;

    // Score keeps the higher value, time the lower one; the first completion records its time.
    _bestScore = curMission.bestScore > GameUI.instance.score ? curMission.bestScore : GameUI.instance.score;
    _bestTime = curMission.completed && curMission.bestTime < TimerCountdown.instance.currentTime ? curMission.bestTime : TimerCountdown.instance.currentTime;
    _reward = curMission.reward;
    _curCoins = PlayerPrefs.GetInt("PlayerCoins", 0);

    // A mission already redeemed pays no reward again.
    if(!curMission.redeemed)
      _curCoins += _reward;
    curMission.redeemed = true;
    curMission.completed = true;
    curMission.bestScore = _bestScore;
    curMission.bestTime = _bestTime;
    PlayerPrefs.SetInt("PlayerCoins", _curCoins);
  }
}
