using UnityEngine;
using UnityEngine.EventSystems;

public class RelocateJoystick : MonoBehaviour, IPointerDownHandler
{
    public Camera worldCamera;
	public Canvas gameCanvas;
	public GameObject stick;
	public GameObject stickParent;

	private RectTransform canvasRect;
	private RectTransform stickRect;

    // Use this for initialization
	void Start ()
	{
        // This is replaced on every press by the camera that received the event.
        worldCamera = Camera.main;
		canvasRect = gameCanvas.GetComponent<RectTransform>();
		stickRect = stickParent.GetComponent<RectTransform>();
	}

	public virtual void OnPointerDown(PointerEventData opd)
	{
		Relocate(opd);
	}

	void Relocate(PointerEventData pod)
    {
        Vector2      pos = Vector2.zero;
        Vector3      mousePos = Vector3.zero;
        float        xOffset = 1f;
        float        yOffset = 1f;

		//Set the camera from which event was received...
		worldCamera = pod.pressEventCamera;
		// The press position is already a screen point.
		pos = pod.position;

		// Each coordinate is scaled by the ratio of the canvas size to the screen size on its axis.
		Vector2 touch2Canvas = new Vector2(pos.x * canvasRect.sizeDelta.x / Screen.width, pos.y * canvasRect.sizeDelta.y / Screen.height);

		Debug.Log("CR joystick: " + canvasRect.sizeDelta.x);
		Debug.Log("CR joystick: " + canvasRect.sizeDelta.y);
		Debug.Log("SP joystick: " + pod.position.x);
		Debug.Log("SP joystick: " + pod.position.y);

		//Camera-Mode situate on the same place
		stickRect.position = touch2Canvas;
    }
}
