/*
 * On Start, sets the sibling Text to the dictionary entry at position id, in the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetTextFromDic : MonoBehaviour {
	
	Text t;
	public int id;

	// Use this for initialization
	void Start () {
		t = GetComponent<Text>();
		t.text = Singletone<Multilenguaje>.instance.GetTraduccion(id);
	}
}
