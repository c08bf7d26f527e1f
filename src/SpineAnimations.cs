using UnityEngine;
using System.Collections.Generic;
using Spine;

public class SpineAnimations : MonoBehaviour {
  public SkeletonAnimation skeAnim;

  private static Dictionary<string, int> dz;

	// Use this for initialization
	void Start () {
    skeAnim.AnimationName = "intro";
    skeAnim.timeScale = 0;
  }
// Suscribir a los eventos
void OnEnable () {
  skeAnim = GetComponent<SkeletonAnimation>();
  skeAnim.state.Event += HandleEvent;
  EventManager.StartListening("TemblorEnds", StartAnimation);
}
// Desuscribir de los eventos
void OnDisable () {
  skeAnim.state.Event -= HandleEvent;
  EventManager.StopListening("TemblorEnds", StartAnimation);
}

void StartAnimation() {
  skeAnim.timeScale = 1;
}
// Manejar los eventos de la animacion
void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e) {
  switch (e.Data.Name) {
    case  "end":
      skeAnim.AnimationName = "intro2";
      break;
    default:
      break;
  }
}
}
