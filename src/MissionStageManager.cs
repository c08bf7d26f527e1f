/*
 * Runs a mission stage. It polls each frame until WeaponSelected is called, then turns the camera
 * toward missionPoint, sends the player there and starts the chronometer. It then triggers
 * "MissionStart", on which spawn points load their zombies. MissionEnd shows the end panel and
 * cancels the timer's pending invokes.
 */
using UnityEngine;
using System.Collections;

public class MissionStageManager : MonoBehaviour {

  //Singleton Implementation
  static MissionStageManager myInstance = null;
  public static MissionStageManager instance
  { 
    get
    { 
      if (!myInstance)
      {
        // The first access to instance looks up an active MissionStageManager and caches it.
        myInstance = FindObjectOfType(typeof (MissionStageManager)) as MissionStageManager; 
        if (!myInstance) 
          Debug.LogError("There needs to be one active MissionStageManager script on a GameObject in your scene."); 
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

  public Transform missionPoint;
  private bool isWeaponSelected;
  void Start()
  {
    StartCoroutine(WaitForWeaponSelection());
  }

  public void WeaponSelected()
  {
    isWeaponSelected = true;
  }

  IEnumerator WaitForWeaponSelection()
  {
    // The flag is never reset, so the mission starts once per instance.
    while (!isWeaponSelected)
    {
      yield return new WaitForEndOfFrame();
    }
    // WeaponSelected
    MissionStart();
  }

  void MissionStart()
  {
    // CameraRotation answers this event with a rotation that keeps controls locked until it
    // finishes.
    EventManager.CameraAnimationOnEvent(missionPoint);
    Player.instance.SetNavDestination(missionPoint);
    // Rotate the camera and perform an event sequence
    TimerCountdown.instance.StartChronometer();
    EventManager.TriggerEvent("MissionStart");
  }

  public void MissionEnd()
  {
    MissionUI.instance.ShowMissionEndPanel();
    // CancelInvoke with no arguments cancels every pending Invoke on that TimerCountdown
    // component.
    TimerCountdown.instance.CancelInvoke();
  }
}
