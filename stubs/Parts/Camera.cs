// Stand-in for UnityEngine's Camera and RectTransformUtility (a perspective projection through the camera's transform; no rendering).
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		internal float fieldOfView = 60;
		public int cullingMask { get; set; } = -1;
		public float orthographicSize { get; set; } = 5;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public static Camera main {
			get {
				foreach (Camera cam in FindObjectsOfType<Camera>())
					if (cam.enabled && cam.tag == "MainCamera") return cam;
				return null;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 p = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360) * p.z, w = h * pixelWidth / pixelHeight;
			return new Vector3(0.5f + p.x / w / 2, 0.5f + p.y / h / 2, p.z);
		}

		internal Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
	}

	public static class RectTransformUtility {
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) {
			return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			// The camera is ignored and the screen point is used as a world point, which Unity
			// does only for a null camera (screen-space overlay).
			localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
			return true;
		}
	}
}
