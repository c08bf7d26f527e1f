// Stand-in for UnityEngine's Object, Component, Behaviour and ScriptableObject (a plain in-memory object model).
using System;
using System.Collections.Generic;
#pragma warning disable 660, 661

namespace UnityEngine {
	public class Object {
		internal string n = "";
		internal bool destroyed;
		Object Holder => this is Component c && c.go != null ? c.go : this;
		public string name { get => Holder.n; set => Holder.n = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.pendingDestroy.Add((obj, Host.time + t)); }
		public static void DestroyImmediate(Object obj) {
			if (IsNull(obj)) return;
			if (obj is GameObject g) g.Kill();
			else if (obj is Component c) { if (!(c is Transform)) c.go.Remove(c); }
			else obj.destroyed = true;
		}
		public static void DontDestroyOnLoad(Object obj) {
			var g = obj as GameObject ?? (obj as Component)?.go;
			// Here a non-root object marks its hierarchy's root as kept; Unity keeps only root
			// objects this way and ignores the call with a warning for a child.
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// A ScriptableObject is copied shallowly here, so its arrays, lists and nested objects
			// stay shared with the original; Unity gives the clone its own copy of the serialized
			// fields.
			if (original is ScriptableObject) { var so = (Object)original.MemberwiseClone(); so.n += "(Clone)"; return so; }
			var src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<Object, Object>();
			var root = GameObject.Clone(src, null, map);
			root.n += "(Clone)";
			foreach (var p in map) if (p.Key is Component c && !(c is Transform)) Copy(c, (Component)p.Value, map);
			root.transform.position = position;
			root.transform.rotation = rotation;
			if (root.activeInHierarchy) root.Changed(true);
			return map[original];
		}

		static void Copy(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Behaviour b) ((Behaviour)to).on = b.on;
			var asm = typeof(Object).Assembly;
			for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					var ft = f.FieldType;
					if (t.Assembly != asm && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly
						|| typeof(Delegate).IsAssignableFrom(ft) || typeof(System.Collections.IDictionary).IsAssignableFrom(ft))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return o != null && map.TryGetValue(o, out var c) ? c : v;
			if (v is Array a) {
				var r = (Array)a.Clone();
				for (int i = 0; i < r.Length; i++) r.SetValue(Remap(r.GetValue(i), map), i);
				return r;
			}
			if (v is System.Collections.IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				var r = (System.Collections.IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) r.Add(Remap(e, map));
				return r;
			}
			// Values of other reference types are shared between original and clone here, while
			// Unity gives the clone its own copy of nested serializable classes.
			return v;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (var c in Host.ActiveComponents()) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;
		public static T[] FindObjectsOfType<T>() where T : Object {
			var l = new List<T>();
			foreach (var c in Host.ActiveComponents()) if (c is T t) l.Add(t);
			return l.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, live, started;
		internal virtual bool On => true;
		public Transform transform => go?.transform;
		public GameObject gameObject => go;
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() { var a = go.InChildren<T>(false, true); return a.Count > 0 ? a[0] : default; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.InChildren<T>(includeInactive, false).ToArray();
	}

	public class Behaviour : Component {
		internal bool on = true;
		internal override bool On => on;
		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (value) { if (awoken && go.activeInHierarchy) Host.Enable(this); }
				else Host.Disable(this);
			}
		}
	}

	public class ScriptableObject : Object {
	}
}
