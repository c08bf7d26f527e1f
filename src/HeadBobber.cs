 /*
  * Listens for the "HeadBobInit", "HeadBobStop" and "EndOfLevel" events to set or clear an
  * activate flag. Starting also records the transform's current local position.
  */
 using UnityEngine;
 using UnityEngine.Events;
 
 public class HeadBobber : MonoBehaviour
 {
   Vector3      camPos;
   Quaternion   current = Quaternion.identity;
   float        timer = Mathf.PI / 2;
   public float transitionSpeed = 20f;
   public float bobSpeed = 4.8f;
   public float bobAmount = 0.05f;
   public Vector3 restPosition;
   public NavMeshAgent playerNavAgent;
   Transform    hbTransform;
   Vector3      hbPosition;
   bool         activate;

   void Awake() {
     hbTransform = transform;
     camPos = (transform.localPosition);
   }

   void OnEnable()
 {
 EventManager.StartListening("HeadBobInit", StartHeadBob);
 EventManager.StartListening("HeadBobStop", StopHeadBob);
   EventManager.StartListening("EndOfLevel", EndOfLevel);
 }

   void OnDisable()
 {
   EventManager.StopListening("HeadBobInit", StartHeadBob);
   EventManager.StopListening("HeadBobStop", StopHeadBob);
   EventManager.StopListening("EndOfLevel", EndOfLevel);
 }

   void Update() {
   }

   void StartHeadBob()
   {
     activate = true;
     // hbPosition is captured here, so RotateTowards works from the position held when bobbing
     // began.
     hbPosition = hbTransform.localPosition;
   }

   void StopHeadBob()
   {
     activate = false;
   }

   void EndOfLevel()
   {
     activate = false;
   }

   void RotateTowards()
   {
     // Nothing is done while the stage has no next route point.
     if(StageManager.instance.nextPointOnRoute == null)
       return;
         Vector3 relativePos = (hbPosition - hbTransform.forward).normalized;
         Quaternion rotation = Quaternion.LookRotation(relativePos);
     Quaternion rot = hbTransform.localRotation;
         // Eases the local rotation toward identity by a deltaTime share of the remaining angle on
         // each call, about 1.7% per frame at 60 fps.
         hbTransform.localRotation = Quaternion.Slerp(rot, Quaternion.identity, Time.deltaTime * 1f);
   }
 }
