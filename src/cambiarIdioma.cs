/*
 * A language toggle. On Start it shows an icon for the current language index. On click it flips
 * the index between 0 and 1, saves it under key_idioma and reloads MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class cambiarIdioma : MonoBehaviour {
	public Sprite engIcon;
	public Sprite espIcon;
  public Button btnLang;

	// Use this for initialization
	void Start () {
		   // Index 0 shows espIcon and any other value shows engIcon.
		   btnLang.GetComponent<Image>().sprite = Singletone<Multilenguaje>.instance.idioma == 0 ? espIcon : engIcon;
	}
	
	public void cambiar()
	{
		Singletone<Multilenguaje>.instance.idioma = 1 - Singletone<Multilenguaje>.instance.idioma;
		PlayerPrefs.SetInt("key_idioma", Singletone<Multilenguaje>.instance.idioma);
    gameObject.SetActive(false);
		// Reloading the scene reruns Start on every GetTextFromDic, which reads its text only in
		// Start.
		SceneManager.LoadScene("MainMenu");
	}
}
