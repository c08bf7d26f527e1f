// Stand-in for UnityEngine.Events (listener lists invoked in the order they were added).
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> calls;

		public UnityEvent() : this(new List<UnityAction>()) {
		}

		internal UnityEvent(List<UnityAction> calls) {
			this.calls = calls;
		}

		public void AddListener(UnityAction call) {
			calls.Add(call);
		}

		public void RemoveListener(UnityAction call) {
			calls.Remove(call);
		}

		public void Invoke() {
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}

	public abstract class UnityEvent<T0> {
		readonly List<UnityAction<T0>> calls;

		internal UnityEvent(List<UnityAction<T0>> calls) {
			this.calls = calls;
		}

		public void AddListener(UnityAction<T0> call) {
			calls.Add(call);
		}

		/// <summary>
		/// Invoke is internal in this stub, whereas Unity's UnityEvent&lt;T0&gt;.Invoke is public.
		/// </summary>
		internal void Invoke(T0 arg0) {
			foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
		}
	}
}
