/*
 * Turns pointer presses and drags on a background image into a direction vector and moves the
 * child knob image to match. The vector's x comes from the touch's horizontal offset and its z
 * from the vertical offset. Releasing the pointer zeroes the vector. Horizontal and Vertical
 * return its components and fall back to the input axes when a component is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public Camera uiObjectCamera;
    public Camera worldCamera;
	public Canvas gameCanvas;

    private Image   bgImg;
    private Image   joystickImg;
    private Vector3 inputVector;
    private RectTransform _targetRect;
	private RectTransform _thisRect;
	private RectTransform canvasRect;

	// Use this for initialization
	void Start ()
	{
        bgImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();
        worldCamera = Camera.main;
        _targetRect = transform as RectTransform;
        _thisRect = transform as RectTransform;
		canvasRect = gameCanvas.GetComponent<RectTransform>();
	}

	public virtual void OnDrag(PointerEventData od)
	{
        Vector2 touchPosition;
        //the screen point may be from any location inside or outside the display Rect. 
        if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, od.position, od.pressEventCamera, out touchPosition))
        {
            // Coordinates are relative to the rectangle's pivot, so dividing by the size gives
            // fractions; 50 on a 200-wide image is 0.25, which is doubled below to 0.5.
            touchPosition.x = touchPosition.x / bgImg.rectTransform.sizeDelta.x;
            touchPosition.y = touchPosition.y / bgImg.rectTransform.sizeDelta.y;

            inputVector = new Vector3(touchPosition.x * 2, 0, touchPosition.y * 2);
			// Longer vectors are normalized so diagonal drags never exceed length 1.
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;

            // The knob moves a fifth of the image size per unit; 0.5 on a 200-wide image gives 20.
            joystickImg.rectTransform.anchoredPosition = (new Vector3(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 5), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 5)));
        }
	}

	public virtual void OnPointerUp(PointerEventData opu)
	{
        inputVector = Vector3.zero;
        joystickImg.rectTransform.anchoredPosition = inputVector;
	}

	public virtual void OnPointerDown(PointerEventData opd)
	{
        OnDrag(opd);
	}

    //use it to know where "X" angle
    public float Horizontal()
	{
        if(inputVector.x != 0)
		    return inputVector.x;
        else
            return Input.GetAxis("Horizontal");
	}

    //use it to know where "Z" angle
	public float Vertical()
    {
        if(inputVector.z != 0)
            return inputVector.z;
        else
            return Input.GetAxis("Vertical");
    }
}
