/*
 * Plays a one-shot scripted flight for one of three scenarios, then loads that scenario's scene.
 * On enable it picks the index after the stored "LastScene" value, shows that scenario's object,
 * sets the title and places this object at the scenario's start transform. It then starts an
 * iTween path move. When the move ends, or the skip button is pressed, the scenario's scene loads,
 * while Update fades the title backdrop in over the flight time.
 */
using UnityEngine;

using UnityEngine.UI;

using System.Collections;

using System.Collections.Generic;





public class DramaticFly : MonoBehaviour

{

	

		[Header("Test")]

		public bool test;

		public int sceneToTest;



		[Header("Setup Scene")]

		public List<iTweenPath> scenarioPathName;

		public Vector3[] scenarioPath;

		

		/// <summary>
		/// sceneToLoad, scenarioGO, scenarioStartPosition and scenarioPathName are all read at the
		/// same indexToLoad, so the entries at one index form one scenario.
		/// </summary>
		public List<string> sceneToLoad;

		public List<GameObject> scenarioGO;

		

		public Transform[] scenarioStartPosition;

		public Text title;

		/// <summary>
		/// Seconds to wait before the path move starts, passed to iTween as "delay".
		/// </summary>
		public float delayTime;



		[Header("UI Elements")]

		public Image backTitle;

		public Button btnSkip;



		[Header("Fly Values")]

		public float timeToComplete = 20;		

		

	

		public int indexToLoad;



		string pathName = string.Empty;


	



		void Init()

		{

				btnSkip.onClick.AddListener( () => AbortAnimation()); 


				// Hides every scenario object so that only the one chosen in OnEnable is shown.
				for(int i=0;i<scenarioGO.Count;i++)

						scenarioGO[i].SetActive(false);







		}



		void OnEnable()

		{

			Init();

			//Primera ida +1

			indexToLoad = PlayerPrefs.GetInt("LastScene", -1);

			indexToLoad ++;


			indexToLoad  =  indexToLoad >= 3 ? 0 : indexToLoad;

			indexToLoad = indexToLoad <= -1 ? 0 : indexToLoad;

			// Test mode replaces the computed index with a fixed one.
			if(test)

			     indexToLoad = sceneToTest;

			


			scenarioPathName[indexToLoad].enabled = true;





			for( int i=0;i<scenarioGO.Count;i++)

			{

				if(i==indexToLoad)

					 scenarioGO[indexToLoad].SetActive(true);

			}


			if(indexToLoad == 0)

			title.text = Singletone<Multilenguaje>.instance.GetTraduccion(28);

			else if(indexToLoad == 1)

			title.text = Singletone<Multilenguaje>.instance.GetTraduccion(29);

			else if(indexToLoad == 2)

			title.text = Singletone<Multilenguaje>.instance.GetTraduccion(30);

			else if(indexToLoad == -1)

			title.text = Singletone<Multilenguaje>.instance.GetTraduccion(31);








			pathName = scenarioPathName[indexToLoad].pathName;

			// Copies the path's nodes into the array passed as the iTween "Path" value.
			scenarioPath = scenarioPathName[indexToLoad].nodes.ToArray();





			// The position is set before the tween starts, so the flight begins from the
			// scenario's start transform.
			transform.position = scenarioStartPosition[indexToLoad].position;

			transform.rotation = scenarioStartPosition[indexToLoad].rotation;

			DramaticFlySetup();






		}



		void DramaticFlySetup()

		{



						// "onComplete" names EndOfIntro, which iTween calls on this gameObject
						// when the move ends.
						Hashtable ht = iTween.Hash("Path", scenarioPath, 

																"name", "DramaticFly", 

																"time", timeToComplete,

																"moveToPath",true, 

																"orientToPath", true, 

																"easeType", iTween.EaseType.linear, 

																"delay", delayTime, 

																"loopType", iTween.LoopType.none,

																"onCompleteTarget", gameObject,

																"onComplete","EndOfIntro");



						iTween.MoveTo(gameObject, ht);



		}







		void Update()

		{



			float time = Time.timeSinceLevelLoad;



			// Alpha grows linearly. With timeToComplete 20, alpha is 0.5 at 10 s after level load
			// and reaches 1 at 20 s.
			float delta = time / timeToComplete;







			Color colorComplete = new Color(backTitle.color.r, backTitle.color.g, backTitle.color.b, delta);

			backTitle.color = colorComplete;









		}







		void AbortAnimation()

		{

			// Puts translation 25 in the title before the scene load begins.
			title.text = Singletone<Multilenguaje>.instance.GetTraduccion(25);



			EndOfIntro();



		}





		void EndOfIntro()

		{

						// Loads the current scenario's scene. It is reached either from the
						// tween's completion or from the skip button.
						Application.LoadLevel(sceneToLoad[indexToLoad]);


		}



}
