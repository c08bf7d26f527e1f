/*
 * A scene singleton that deals missions out to the on-screen mission cards. On the first Init it
 * sorts gameMissions into completed and pending by their completed flag. It then gives each
 * MissionElementReader in the scene a random pending mission and moves that mission into
 * missionsOnScreen. Cards left over once pending runs out are hidden. A static reference count
 * keeps only the first instance alive.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MissionManager : MonoBehaviour {

  private static MissionManager m_instance;
  public static MissionManager Instance {get{ return m_instance;}}

  [Header("Misiones")]
  public List<Mission> gameMissions;

  public List<Mission> completedMissions;
  
  public List<Mission> pendingMissions;
  public List<Mission> missionsOnScreen; // Las que tenemos seleccionadas de las pending

  public List<MissionElementReader> readersOnScreen;

  public int numberOfMissionsOnScreen = 3;


  [Header("Ventana Información Misión")]
  public GameObject missionPanel;
  /********************************
    Load Missions
  ********************************/
  private bool missionsLoaded = false;

  void Awake()
  {
    // The count goes up before the check. Duplicates are destroyed at once, and their OnDestroy
    // brings the count back down.
    m_referenceCount++;
    //If I am the first instance, make me the Singleton
    if(m_referenceCount > 1)
    {
      DestroyImmediate(this.gameObject);
      return;
    }
    m_instance = this;
    Init();
  }  
  void Init()
  {
    // OnEnable runs after Awake, and this guard stops the missions being split a second time,
    // which would duplicate list entries.
    if(missionsLoaded)
      return;

    readersOnScreen = FindObjectsOfType<MissionElementReader>().ToList<MissionElementReader>();
    foreach (Mission _m in gameMissions)
    {
      if(_m.completed)
      {
        completedMissions.Add(_m);
      }
      else
      {
        pendingMissions.Add(_m);
      }
    }
    SetUpReaders();
    missionsLoaded = true;
  }
  /********************************/

  void OnEnable()
  {
    Init();
  }

  void SetUpReaders()
  {
    if(readersOnScreen.Count == 0)
    {
      Debug.LogError("No hay MissionElementReaders en la escena!!!");
      return;
    }

    int pendingIndex = -1;
    foreach (MissionElementReader _reader in readersOnScreen)
    {
      if(pendingMissions.Count == 0)
      {
        _reader.SetIdMission(-1, null);        
      }
      else
      {
        // The index is a position in the pending list at draw time and is given to the card as its
        // id. With 5 pending, drawing 2 gives id 2 and leaves 4, so ids can repeat across cards.
        pendingIndex = Random.Range(0, pendingMissions.Count);
        _reader.SetIdMission(pendingIndex, pendingMissions[pendingIndex]);

        missionsOnScreen.Add(pendingMissions[pendingIndex]);
        pendingMissions.RemoveAt(pendingIndex);
      }
    }
  }

  /********************************
    Singleton Implementation
  ********************************/  
  private static int m_referenceCount = 0; //how many MissionManagers have been awakened
  void OnDestroy()
  {
    m_referenceCount --;
    // Only the destruction of the last counted instance clears the static reference.
    if(m_referenceCount == 0)
    {
      m_instance = null;
    }
  }
  /********************************/


  public int GetMissionAvailable()
  {
    // The method returns -1 when nothing is pending. Otherwise it returns the drawn index, which
    // pointed into pendingMissions before that entry was removed.
    int pendingIndex = -1;
    if(pendingMissions.Count > 0)
      pendingIndex = Random.Range(0, pendingMissions.Count);
    if(pendingIndex != -1)
    {
      missionsOnScreen.Add(pendingMissions[pendingIndex]);
      pendingMissions.RemoveAt(pendingIndex);
    }
    else
    {
      Debug.Log("No hay misiones disponibles");
    }
    return pendingIndex;
  }

  public void ShowMissionOnScreen(Mission element)
  {

  }
}
