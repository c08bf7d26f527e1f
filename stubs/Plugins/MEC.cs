// Stand-in for MEC's Timing (More Effective Coroutines): IEnumerator<float> coroutines resumed in LateUpdate.
using System.Collections.Generic;
using UnityEngine;

namespace MEC {
	public static class Timing {
		static Runner runner;

		public static object StartLateUpdateCoroutine(IEnumerator<float> coroutine) {
			if (!runner)
				runner = new GameObject("MEC Timing").AddComponent<Runner>();
			runner.due[coroutine] = 0;
			// This stub returns the enumerator itself, whereas MEC returns a CoroutineHandle.
			return coroutine;
		}

		public static float WaitForSeconds(float waitTime) { return Time.time + waitTime; }

		class Runner : MonoBehaviour {
			internal readonly Dictionary<IEnumerator<float>, float> due = new Dictionary<IEnumerator<float>, float>();

			void LateUpdate() {
				foreach (var c in new List<IEnumerator<float>>(due.Keys))
					if (Time.time + 1e-5f >= due[c]) {
						if (c.MoveNext())
							due[c] = c.Current;
						else
							due.Remove(c);
					}
			}
		}
	}
}
