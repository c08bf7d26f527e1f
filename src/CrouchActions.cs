/*
 * Moves the main camera between its standing local position, captured in Awake, and the crouch
 * point's local position using frame-by-frame coroutines. Standing also turns the camera toward
 * the weapon's local rotation and ends by raising the "Ready" event.
 */
using UnityEngine;
using System.Collections;

public class CrouchActions : MonoBehaviour 
{
	public Transform camMainTr;
	public Transform trWeapon;
	public Transform trCrouchPoint;
	
	private Transform myTransform;
	
	private Vector3 vCrouchPoint;
	private Vector3 vStandPoint;
	
	void Awake () 
	{
		myTransform = transform;
		vStandPoint = camMainTr.localPosition;
		vCrouchPoint = trCrouchPoint.localPosition;
    }
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void Crouch()
	{
		StartCoroutine(CrouchAction(0.5f));
	}
	
	IEnumerator CrouchAction(float timeToComplete)
	{
		float acumulado = 0f;
		
		while(acumulado < timeToComplete)
		{
			acumulado += Time.deltaTime;
			
			// Slerp clamps t to 1, so the doubled fraction makes the camera arrive halfway
			// through: with 0.5 s it gets there by 0.25 s, then holds.
			camMainTr.localPosition = Vector3.Slerp(vStandPoint, vCrouchPoint,2f * (acumulado/timeToComplete));
			yield return new  WaitForEndOfFrame();
		}
	}
	
	void Stand()
	{
		StartCoroutine(StandAction(0.5f));
	}
	
	IEnumerator StandAction(float timeToComplete)
	{
		float acumulado = 0f;
		
		while(acumulado < timeToComplete)
		{
			acumulado += Time.deltaTime;
			
			camMainTr.localPosition = Vector3.Slerp(vCrouchPoint, vStandPoint, 2f * (acumulado/timeToComplete));
			camMainTr.localRotation = Quaternion.Slerp(camMainTr.localRotation, trWeapon.localRotation, 2f * (acumulado/timeToComplete));
			yield return new  WaitForEndOfFrame();
		}
		
		EventManager.TriggerEvent("Ready");
	}
}
