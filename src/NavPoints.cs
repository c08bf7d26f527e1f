using UnityEngine;
using System.Collections.Generic;

public class NavPoints : MonoBehaviour {
  // Singleton
  private static NavPoints myInstance;
  // To setup navegation points on the Inspector
  [SerializeField]
  public List<Transform> navPoints;
  // Counter of the current navigation point
  private static int currentPoint = -1;
  // Singleton public property of the class
  public static NavPoints instance {
    get {
      if (!myInstance) {
        myInstance = FindObjectOfType(typeof (NavPoints)) as NavPoints;
        if (!myInstance) {
          Debug.LogError("There needs to be one active NavPoints script on a GameObject in your scene.");
        } else {
          myInstance.Init();
        }
      }

      return myInstance;
    }
  }
// The initialize of singleton
private void Init() {
    myInstance = this;
  }
  // The Initializer of class
  void Start () {
    currentPoint = -1;
    // Deactivate points
    for (int i = 1; i < navPoints.Count; i++) {
      navPoints[i].gameObject.SetActive(false);
    }
  }
void OnEnable() {
}
// Search for next navigation point and return its Transform
public Transform GetNext() {
  currentPoint++;
  if (currentPoint >= navPoints.Count) {
    return null;
  }
  navPoints[currentPoint].gameObject.SetActive(true);
  return navPoints[currentPoint];
}
// Debug method
public Transform GetLast() {
  currentPoint--;
  currentPoint = (currentPoint < 0) ? 0 : currentPoint;
  return navPoints[currentPoint];
}
// Return the current navigation point
public Transform GetCurrent() {
  if (currentPoint < 0 || currentPoint >= navPoints.Count) {
    return null;
  }
  return navPoints[currentPoint];
}
}
