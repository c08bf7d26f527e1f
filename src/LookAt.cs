using UnityEngine;

// Punto hacia el que mira el personaje; LocomotionSimpleAgent lo sigue con el destino del agente.
public class LookAt : MonoBehaviour {
	public Vector3 lookAtTargetPosition;
}
