using UnityEngine;
using System;
using System.Collections.Generic;

public class Multilenguaje : Singletone<Multilenguaje> {
	
	 public class Palabra
	{
		public int id;
		public List<string> idiomas;

		public Palabra (int _id, List <string>_idiomas)
		{
			id = _id;
			idiomas = _idiomas;
		}
	}
	
	public int idioma;

	private List<Palabra> diccionario;

	void OnEnable()
	{
		Init();
	}

	void Init()
	{
		// Language column index, 0 when nothing is saved.
		idioma = PlayerPrefs.GetInt("key_idioma", 0);
		diccionario = new List<Palabra>();
		
		TextAsset asset = (TextAsset) Resources.Load("Diccionario");
		string content = asset.ToString();
		// One entry per line, empty lines (such as after a final newline) skipped. Fields are split
		// on '|': the id first, then one text per language.
		string []palabras = content.Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
		string []campos;
		
		foreach(string unaFrase in palabras)
		{
			campos = unaFrase.Split('|');

			List<string> textos = new List<string>();

			for(int i = 1; i < campos.Length; i++)
			{
				textos.Add(campos[i]);
			}
			diccionario.Add(new Palabra(Convert.ToInt32(campos[0]), textos));
		}
		
	}


	public string GetTraduccion(int _id)
	{
		// Lookup is by list position, not by Palabra.id, so the line order in the file decides
		// which text an id gets.
		return diccionario[_id].idiomas[idioma];
	}

	private void ImprimirDiccionario()
	{
		foreach(Palabra p in diccionario)
		{
			print(p.id + " -> " + p.idiomas[0] + " - " + p.idiomas[1]);
		}
	}
}
