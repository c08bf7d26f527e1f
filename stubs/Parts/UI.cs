// Stand-in for UnityEngine.UI, Canvas and the pointer events (values kept and change events raised; no layout or drawing).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour {
	}
}

namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {
	}

	public class PointerEventData {
		public Vector2 position { get; set; }
		public Camera pressEventCamera { get; set; }
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}
}

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour {
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public abstract class MaskableGraphic : Graphic {
	}

	public class Image : MaskableGraphic {
		public Sprite sprite { get; set; }
	}

	public class Text : MaskableGraphic {
		public string text { get; set; } = "";
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour {
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent {
			internal ButtonClickedEvent(List<UnityAction> calls) : base(calls) {
			}
		}

		readonly List<UnityAction> clicks = new List<UnityAction>();
		public ButtonClickedEvent onClick => new ButtonClickedEvent(clicks);
	}

	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> {
			internal SliderEvent(List<UnityAction<float>> calls) : base(calls) {
			}
		}

		readonly List<UnityAction<float>> calls = new List<UnityAction<float>>();
		float val;
		public SliderEvent onValueChanged => new SliderEvent(calls);

		public float value {
			get => val;
			set {
				// No clamping happens here; Unity keeps the value between minValue and maxValue (0
				// to 1 unless they are changed).
				if (val == value) return;
				val = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> {
			internal ToggleEvent(List<UnityAction<bool>> calls) : base(calls) {
			}
		}

		readonly List<UnityAction<bool>> calls = new List<UnityAction<bool>>();
		bool ison;
		public ToggleEvent onValueChanged => new ToggleEvent(calls);

		public bool isOn {
			get => ison;
			set {
				if (ison == value) return;
				ison = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ToggleGroup : UIBehaviour {
	}
}
