// Stand-in for UnityEngine's Input (fed by the host: axes, touches and key presses).
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		Escape = 27
	}

	public struct Touch {
		public Vector2 position { get; internal set; }
	}

	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();
		static Vector2[] touches = new Vector2[0];

		static Input() {
			Host.Resetting += () => {
				axes.Clear();
				keyFrames.Clear();
				touches = new Vector2[0];
			};
		}

		public static int touchCount => touches.Length;

		public static Touch GetTouch(int index) {
			return new Touch { position = touches[index] };
		}

		public static float GetAxis(string axisName) {
			// An unknown axis name gives 0 here; Unity throws an ArgumentException. Values are not
			// smoothed.
			return axes.TryGetValue(axisName, out float v) ? v : 0;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keyFrames.TryGetValue(key, out int f) && f == Host.frame;
		}

		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}

		public static void SetTouches(params Vector2[] positions) {
			touches = positions ?? new Vector2[0];
		}

		public static void PressKey(KeyCode key) {
			keyFrames[key] = Host.frame + 1;
		}
	}
}
