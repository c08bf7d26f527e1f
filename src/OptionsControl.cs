using UnityEngine;
using UnityEngine.UI;

public class OptionsControl : MonoBehaviour {
  public Slider sliderSensibility;
  public Slider sliderVol;
  public Button btnMenu;

	// Use this for initialization
	void Awake () {
    sliderSensibility.onValueChanged.AddListener(delegate { SensibilityChanges(sliderSensibility.value); });
    sliderVol.onValueChanged.AddListener(delegate { VolumeChanges(sliderVol.value); });
    btnMenu.onClick.AddListener(delegate {BtnMenu();});
    // Recuperar valores almacenados en PlayerPrefs
    sliderVol.value = PlayerPrefs.GetFloat("Volume", 1);
    sliderSensibility.value = PlayerPrefs.GetFloat("Sensibility", 10);
  }
  // Metodo para controlar la sensibilidad del jugador
  void SensibilityChanges (float value) {
    PlayerPrefs.SetFloat("Sensibility", value);
    EventManager.TriggerEvent("SensVolChanges");
  }
  // Metodo para controlar el nivel del volumen
  void VolumeChanges(float value) {
    PlayerPrefs.SetFloat("Volume", value);
    EventManager.TriggerEvent("SensVolChanges");
  }
  // Metodo para regresar al menu principal
  void BtnMenu() {
    RestoreTimeScale();
    Application.LoadLevel("MainMenu");
  }
  // Metodo para restaurar el tiempo
  void RestoreTimeScale() {
    Time.timeScale = 1.0f;
  }
}
