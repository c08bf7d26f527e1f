// Stand-in for UnityEngine's MonoBehaviour, coroutines, Invoke and yield instructions.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// This stub accepts any repeat rate and never checks it, whereas Unity rejects a repeat
		/// rate at or near zero.
		/// </summary>
		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Inv { o = this, m = methodName, due = Host.time + time, rate = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Inv { o = this, m = methodName, due = Host.time + time, rate = repeatRate });
		public void CancelInvoke() => Host.invokes.RemoveAll(i => i.o == (object)this);

		public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
		public Coroutine StartCoroutine(string methodName) => Begin(Host.Call(this, methodName) as IEnumerator, methodName);
		public Coroutine StartCoroutine(string methodName, object value) => Begin(Host.Call(this, methodName, value) as IEnumerator, methodName);
		public void StopCoroutine(string methodName) {
			foreach (var c in Host.routines) if (c.owner == this && c.name == methodName) c.done = true;
		}

		Coroutine Begin(IEnumerator e, string name) {
			if (e == null) return null;
			if (!go.activeInHierarchy) {
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + go.n + "' is inactive!");
				return null;
			}
			var co = new Coroutine { e = e, owner = this, name = name };
			Host.routines.Add(co);
			co.Advance();
			return co;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float s;
		public WaitForSeconds(float seconds) { s = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator e;
		internal MonoBehaviour owner;
		internal string name;
		internal bool done, eof;
		internal int frame;
		internal double until;
		internal Coroutine wait;
		internal Coroutine() { }

		internal void Advance() {
			while (!done) {
				if (!e.MoveNext()) { done = true; foreach (var r in Host.routines.ToArray()) if (r.wait == this) { r.wait = null; r.Advance(); } return; }
				eof = false; wait = null; until = 0; frame = Host.frame + 1;
				switch (e.Current) {
					case WaitForSeconds w: until = Host.time + w.s; return;
					case WaitForEndOfFrame _: eof = true; frame = Host.inEof ? Host.frame + 1 : Host.frame; return;
					case Coroutine c: if (c.done) continue; wait = c; return;
					case IEnumerator ie:
						var ch = new Coroutine { e = ie, owner = owner, name = name };
						Host.routines.Add(ch);
						ch.Advance();
						if (ch.done) continue;
						wait = ch;
						return;
					default: return;
				}
			}
		}
	}
}
