/*
 * Starts an endless linear iTween move of this object along the path named "Metro" after delayTime
 * seconds, taking timeToComplete seconds per lap.
 */
using UnityEngine;

using System.Collections;



public class MoveObject : MonoBehaviour

{

	public float delayTime;



	public string scenarioName = string.Empty;



	public float timeToComplete = 20;		







	// Use this for initialization



	void Start ()

	{



		Hashtable ht = iTween.Hash("Path", iTweenPath.GetPath("Metro"), 



			"time", timeToComplete,



			"moveToPath",true, 



			"easeType", iTween.EaseType.linear, 



			"delay", delayTime, 



			"loopType", iTween.LoopType.loop);







		iTween.MoveTo(gameObject, ht);



		}



		

}
