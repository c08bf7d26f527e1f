/*
 * A lazily found singleton that switches the screens when a mission is chosen and hands the
 * mission to MissionSpawner, whose waiting coroutine then starts it. It also shows the end panel
 * when asked.
 */
using UnityEngine;

public class MissionUI : MonoBehaviour {
  public GameObject missionUICanvas;
  public GameObject camMC;

  public GameObject missionCanvas;

  public GameObject missionEndPanel;

  [SerializeField]
  private Mission activeMission;

  public static MissionUI instance
  {
    get
    {
      if (!myInstance)
      {
        myInstance = FindObjectOfType(typeof (MissionUI)) as MissionUI; 
        if (!myInstance) 
          Debug.LogError("There needs to be one active MissionUI script on a GameObject in your scene."); 
        else 
          myInstance.Init();
      }
      return myInstance;
    }
  }

  void Awake()
  {

  }

  void Start()
  {

  }


  static MissionUI myInstance = null;
  void Init()
  {
    myInstance = this;
  }

  // Missions
  public void SetMissionSelected(Mission _mis)
  {
    activeMission = _mis;
    // A null mission leaves the canvases unchanged but is still passed on.
    if(activeMission != null)
    {
      missionUICanvas.SetActive(true);
      missionCanvas.SetActive(false);
      camMC.SetActive(false);
      // _mis.targetPrefab se lo das al MissionSpawner
    }
    // Passing null leaves MissionSpawner waiting, since it starts only once curMission is set.
    MissionSpawner.instance.SetSelectedMission(_mis);
  }

  public void ShowMissionEndPanel()
  {
    missionEndPanel.SetActive(true);
  }
}
