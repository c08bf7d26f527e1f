using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MEC;

/// <summary>
/// Activates the zombies parented here, up to maxSimultaneous at first, and brings in the next one
/// whenever one dies.
/// </summary>
public class MissionSpawnerPoint : MonoBehaviour {

  [Header("Setup")]
  public int maxSimultaneous;

  private int currentIndex;

  [SerializeField]
  private List<Zombie> moZombies = new List<Zombie>();

  void OnEnable()
  {
    EventManager.StartListening("MissionStart", LoadAssignedZombies);
    EventManager.OnZombieDies += ZombieDies;
  }

  void OnDisable()
  {
    EventManager.StopListening("MissionStart", LoadAssignedZombies);
    EventManager.OnZombieDies -= ZombieDies;
  }

/**************************
*    By Events...        *
**************************/
  // Take all zombies as childs
  public void LoadAssignedZombies()
  {
    // Passing true includes inactive children, which this needs because the pool is created
    // disabled.
    moZombies = GetComponentsInChildren<Zombie>(true).ToList<Zombie>();
    if(moZombies.Count == 0)
    {
      // A point that got no zombies turns itself off, which also unsubscribes it.
      gameObject.SetActive(false);
      return;
   }

    Timing.StartLateUpdateCoroutine(ActivateZombies());
  }

  //Coroutine to begin placing zombies on scene
  private IEnumerator<float> ActivateZombies()
  {
    int i = 0;
    while (i < maxSimultaneous && i < moZombies.Count)
    {
      // Passes are 0.5 to 3 s apart.
      moZombies[i].gameObject.SetActive(true);
      moZombies[i].enabled = true;
      i++;
      yield return Timing.WaitForSeconds(Random.Range(0.5f,3.0f));
    }
  }

  void ZombieDies(Zombie zmb)
  {
    currentIndex = moZombies.IndexOf(zmb);
    if(currentIndex != -1) //Exists on List
    {
      moZombies.RemoveAt(currentIndex);
      // After a death, the next zombie not yet active is brought in.
      Zombie next = moZombies.Find(z => !z.gameObject.activeInHierarchy);
      if(next != null)
      {
        next.gameObject.SetActive(true);
        next.enabled = true;
      }
    }    
  }  
}
