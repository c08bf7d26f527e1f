/*
 * Pans, pinch-zooms and twist-rotates the main camera's transform from touch input, using this
 * object's Camera for its size and pixel dimensions. oldTouchPositions holds last frame's touches:
 * both are null with no touch, only the first is set for a drag, and both are set for two fingers.
 * A change in finger count only records positions for that frame, which stops the camera from
 * jumping.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
  private Vector2 oldTouchVector;
  private float oldTouchDistance;
  private Transform tr = null;
  // using Nullable<T>
  private Vector2?[] oldTouchPositions = new Vector2?[2] { null, null };

  // Use this for initialization
  void Start ()
  {
      tr = Camera.main.transform;
  }

  // Update is called once per frame
  void Update ()
  {
      if(Input.touchCount == 0)
      {
          oldTouchPositions[0] = null;
          oldTouchPositions[1] = null;
      }
      else if(Input.touchCount == 1)
      {
          if(oldTouchPositions[0] == null || oldTouchPositions[1] != null)
          {
              oldTouchPositions[0] = Input.GetTouch(0).position;
              oldTouchPositions[1] = null;
          }
          else
          {
              // The drag is scaled by 2 times orthographicSize divided by pixelHeight, so a 100
              // pixel drag on a 1000 pixel view with size 5 moves the camera 1 unit against the
              // finger.
              Vector2 newTouchPosition = Input.GetTouch(0).position;

              // camera position moved in opposite direction with finger
              tr.position += tr.TransformDirection((Vector3)(((oldTouchPositions[0] - newTouchPosition)
                      * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight) * 2f));
              oldTouchPositions[0] = newTouchPosition;
          }
      }
      else
      {
          if(oldTouchPositions[1] == null)
          {
              // zoom or rotate
              oldTouchPositions[0] = Input.GetTouch(0).position;
              oldTouchPositions[1] = Input.GetTouch(1).position;
              oldTouchVector = (oldTouchPositions[0] - oldTouchPositions[1]).Value;
              oldTouchDistance = oldTouchVector.magnitude;
          }
          else
          {
              Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);

              Vector2[] newTouchPositions = {
                  Input.GetTouch(0).position,
                  Input.GetTouch(1).position
              };
              Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
              float newTouchDistance = newTouchVector.magnitude;

              // camera pos move in opposite direction with   finger
              tr.position += tr.TransformDirection((Vector3)((oldTouchPositions[0]
                      + oldTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));
              // The cross product of the old and new finger vectors, divided by both lengths,
              // gives the sine of the twist angle, which is clamped for Asin and spins the camera
              // about its local z axis.
              tr.localRotation *= Quaternion.Euler(new Vector3(0, 0,
                      Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1f, 1f)) / Mathf.Deg2Rad));
              // Spreading the fingers from 200 to 400 pixels halves the size, which zooms in.
              GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;
              // The old midpoint offset is added before the zoom and the new one is subtracted
              // after it, which keeps the world point under the fingers' midpoint roughly in
              // place.
              tr.position -= tr.TransformDirection((Vector3)((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));

              oldTouchPositions[0] = newTouchPositions[0];
              oldTouchPositions[1] = newTouchPositions[1];
              oldTouchVector = newTouchVector;
              oldTouchDistance = newTouchDistance;
          }
      }
  }
}//fin de la clase
