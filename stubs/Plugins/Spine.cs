// Stand-in for the Spine runtime (SkeletonAnimation, AnimationState events): no skeleton data; the host raises events.
using UnityEngine;

namespace Spine {
	public class AnimationState {
		public delegate void TrackEntryEventDelegate(AnimationState state, int trackIndex, Spine.Event e);
		public event TrackEntryEventDelegate Event;

		public void RaiseEvent(string name) { Event?.Invoke(this, 0, new Spine.Event(name)); }
	}

	public class Event {
		internal Event(string name) { Data = new EventData(name); }
		public EventData Data { get; }
	}

	public class EventData {
		internal EventData(string name) { Name = name; }
		public string Name { get; }
	}
}

public class SkeletonAnimation : MonoBehaviour {
	public Spine.AnimationState state = new Spine.AnimationState();
	public float timeScale = 1;
	/// <summary>
	/// Setting AnimationName only stores the string here; in Spine the setter also starts that
	/// animation.
	/// </summary>
	public string AnimationName { get; set; }
}
