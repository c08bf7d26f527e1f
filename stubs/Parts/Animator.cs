// Stand-in for UnityEngine's Animator (parameters kept by name hash; the state is set by the host; no animation).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Behaviour {
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		Dictionary<int, object> values = new Dictionary<int, object>();
		int state;

		public static int StringToHash(string name) {
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			names[(int)h] = name;
			return (int)h;
		}

		public AnimatorControllerParameter[] parameters =>
			values.Keys.Select(id => new AnimatorControllerParameter(names.TryGetValue(id, out string n) ? n : id.ToString())).ToArray();
		Vector3? root;
		public Vector3 rootPosition { get => root ?? transform.position; set => root = value; }

		public void SetTrigger(int id) { Set(id, true); }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { Set(id, false); }
		public void SetBool(int id, bool value) { Set(id, value); }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public bool GetBool(string name) { return values.TryGetValue(StringToHash(name), out object v) && v is true; }
		public void SetInteger(int id, int value) { Set(id, value); }

		void Set(int id, object value) {
			values = new Dictionary<int, object>(values) { [id] = value };
		}

		public void StopPlayback() {
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { fullPathHash = state };
		}

		public void Play(string stateName) {
			// The state hash is just StringToHash of the name given, on every layer; Unity plays
			// on a later update, and its fullPathHash includes the layer path.
			state = StringToHash(stateName);
		}
	}

	public struct AnimatorStateInfo {
		public int fullPathHash { get; internal set; }
	}

	public class AnimatorControllerParameter {
		readonly string name;

		internal AnimatorControllerParameter(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}
}
