/*
 * Caches one component per type: a read with none cached finds one or creates it, names its object
 * after the type and parents it under a _Singletons object kept across loads.
 */
using UnityEngine;

// Implements the singleton class
public class Singletone<T> :MonoBehaviour where T: MonoBehaviour {
	static T _instance;
  public static T instance {
		get {
			if (_instance == null) {
				var _new = GameObject.FindObjectOfType<T>();
				if (_new == null) {
					_instance = new GameObject("CSingleton").AddComponent<T>();
				} else {
					_instance = _new;
				}
				_instance.gameObject.name = _instance.GetType().Name;

				if(GameObject.Find("_Singletons")==null) {GameObject _singl=new GameObject("_Singletons"); DontDestroyOnLoad(_singl);}
        	_instance.gameObject.transform.parent = GameObject.Find ("_Singletons").transform;

			}

			return _instance;
		}
	}
}
