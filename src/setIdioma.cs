using UnityEngine;
using UnityEngine.UI;

 

public class setIdioma : MonoBehaviour {
	public GameObject UI_idioma;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void set(int n){
		Singletone<Multilenguaje>.instance.idioma = n;
		PlayerPrefs.SetInt("key_idioma",n);
		Destroy (UI_idioma);
		Application.LoadLevel ("Start");
	}
}
