/*
 * Publishes this scene's scenario as a static instance and as an integer index taken from the
 * enum's declaration order during Awake.
 */
using UnityEngine;

public class Scenario : MonoBehaviour {
  public static Scenario instance;
  public ScenarioName scenarioName;
  public static int currentScenario;

  // Use this for initialization
  void Awake () {
    instance = this;
    currentScenario = (int)scenarioName;
  }

  public enum ScenarioName { Oficinas, Estacion, Almacen, Laboratorio }
}
