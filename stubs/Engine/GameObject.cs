// Stand-in for UnityEngine's GameObject (not the engine: a plain in-memory object model).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool activeSelf = true, keep;
		internal string tag = "Untagged";
		public int layer { get; set; }

		public GameObject(string name) {
			n = name;
			tr = new Transform();
			Attach(tr);
			Host.objects.Add(this);
		}

		public Transform transform => tr;
		public bool activeInHierarchy => !destroyed && activeSelf && (tr.parent == null || tr.parent.go.activeInHierarchy);

		public void SetActive(bool value) {
			if (activeSelf == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Changed(!was);
		}

		internal void Changed(bool on) {
			foreach (var c in comps.ToArray()) {
				if (on) { if (!activeInHierarchy) return; Host.Activate(c); }
				else { Host.Disable(c); Host.StopRoutines(c); }
			}
			foreach (var ch in tr.children.ToArray()) if (ch.go.activeSelf) ch.go.Changed(on);
		}

		public T GetComponent<T>() {
			foreach (var c in comps) if (c is T t && !c.destroyed) return t;
			return default;
		}

		internal List<T> InChildren<T>(bool inactive, bool first) {
			var l = new List<T>();
			Collect(l, inactive, first);
			return l;
		}
		void Collect<T>(List<T> l, bool inactive, bool first) {
			if (!inactive && !activeInHierarchy) return;
			foreach (var c in comps) if (c is T t && !c.destroyed) { l.Add(t); if (first) return; }
			foreach (var ch in tr.children) { ch.go.Collect(l, inactive, first); if (first && l.Count > 0) return; }
		}

		public Component GetComponentInParent(Type type) {
			for (var t = tr; t != null; t = t.parent)
				if (t.go.activeInHierarchy) foreach (var c in t.go.comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (typeof(RectTransform).IsAssignableFrom(r.type)) { if (!(tr is RectTransform)) ToRect(); }
				else if (!typeof(Transform).IsAssignableFrom(r.type) && !Has(r.type)) AddComponent(r.type);
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy) Host.Activate(c);
			return c;
		}

		bool Has(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return true; return false; }

		void Attach(Component c) { c.go = this; comps.Add(c); }

		internal void ToRect() {
			var r = new RectTransform();
			r.go = this;
			r.CopyFrom(tr);
			r.parent_ = tr.parent_;
			if (r.parent_ != null) r.parent_.children[r.parent_.children.IndexOf(tr)] = r;
			r.children.AddRange(tr.children);
			foreach (var ch in r.children) ch.parent_ = r;
			tr.children.Clear();
			comps[comps.IndexOf(tr)] = r;
			tr = r;
		}

		internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(src.n) { activeSelf = src.activeSelf, layer = src.layer, tag = src.tag };
			map[src] = g;
			if (src.tr is RectTransform) g.ToRect();
			g.tr.CopyFrom(src.tr);
			map[src.tr] = g.tr;
			if (parent != null) { g.tr.parent_ = parent; parent.children.Add(g.tr); }
			foreach (var c in src.comps) {
				if (c is Transform || c.destroyed) continue;
				var k = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(k);
				map[c] = k;
			}
			foreach (var ch in src.tr.children) Clone(ch.go, g.tr, map);
			return g;
		}

		public static GameObject Find(string name) {
			// Only the whole name is compared; Unity's Find also accepts a slash-separated
			// hierarchy path.
			foreach (var g in Host.objects) if (g.n == name && g.activeInHierarchy) return g;
			return null;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		/// <summary>
		/// A method that no script defines is skipped silently, where Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy) return;
			foreach (var c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Host.Call(c, methodName, value);
		}

		internal void Remove(Component c) {
			Host.Disable(c);
			if (c.awoken) Host.Call(c, "OnDestroy");
			Host.StopRoutines(c);
			c.destroyed = true;
			comps.Remove(c);
		}

		internal void Kill() {
			if (destroyed) return;
			if (activeInHierarchy) Changed(false);
			Bury();
			if (tr.parent_ != null) tr.parent_.children.Remove(tr);
		}
		void Bury() {
			foreach (var ch in tr.children.ToArray()) ch.go.Bury();
			foreach (var c in comps.ToArray()) {
				if (c.awoken && !c.destroyed) Host.Call(c, "OnDestroy");
				Host.StopRoutines(c);
				c.destroyed = true;
			}
			destroyed = true;
			Host.objects.Remove(this);
		}
	}
}
