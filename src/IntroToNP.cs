/*
 * Moves this camera object to a target transform when EventManager.CameraAnimationOn fires, using
 * three chained iTween steps: a half-second look toward the target, a move to its position over
 * transitionTime, then a rotation to its local rotation over rotationTime. When the rotation ends,
 * it triggers "ActivatePlayerCamera" and deactivates itself.
 */
using UnityEngine;

using System.Collections;






public class IntroToNP : MonoBehaviour

{



		[Header("Setup")]

		public iTween.EaseType itweenEaseType;

		[Range(1,10)]

		public float transitionTime = 5;

		[Range(0.05f,10)]

		public float rotationTime = 3;

		float rotDelayTime;



		Transform nextTrf;







		void Awake()

		{



			// Caps rotationTime at transitionTime: with transitionTime 5 and rotationTime 8,
			// rotationTime becomes 5.
			rotationTime = rotationTime > transitionTime ? transitionTime : rotationTime;



			rotDelayTime = transitionTime-rotationTime;



		}







	void Start()

		{



			EventManager.CameraAnimationOn += AnimateToNextPoint;



		}



	void OnDestroy()

		{



			// Removes the handler added in Start, so the event does not call into a destroyed
			// object.
			EventManager.CameraAnimationOn -= AnimateToNextPoint;



		}







		void AnimateToNextPoint(Transform np)

		{



			// Kept so that TransitionEnded can read the target's rotation once the move finishes.
			nextTrf = np;



			iTween.LookTo(gameObject,nextTrf.transform.position,0.5f);





			Hashtable ht = iTween.Hash("position", nextTrf.position,

																"time", transitionTime, 

																"loopType", iTween.LoopType.none,

																"easeType", itweenEaseType,

																"onCompleteTarget", gameObject,

																"onComplete","TransitionEnded");



			iTween.MoveTo(gameObject, ht);

			



		}





		void TransitionEnded()

		{



			Vector3 rotation = nextTrf.localRotation.eulerAngles;



			Hashtable ht = iTween.Hash("time", rotationTime,



				"rotation",rotation,

				"easeType", iTween.EaseType.easeOutCirc,

				"onCompleteTarget", gameObject,

				"onComplete","AnimationEnded");



			iTween.RotateTo(gameObject, ht);





		}







		void AnimationEnded()

		{



			EventManager.TriggerEvent("ActivatePlayerCamera");



			gameObject.SetActive(false);



		}











}
