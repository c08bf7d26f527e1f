// Stand-in for UnityEngine's Transform and RectTransform (local values kept, world values computed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform() { }

		internal virtual void CopyFrom(Transform t) { lp = t.lp; lr = t.lr; ls = t.ls; }

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

		internal Vector3 TransformPoint(Vector3 v) {
			v = lp + Quaternion.Rotate(lr, Vector3.Scale(ls, v));
			return parent_ == null ? v : parent_.TransformPoint(v);
		}
		internal Vector3 InverseTransformPoint(Vector3 v) {
			if (parent_ != null) v = parent_.InverseTransformPoint(v);
			v = Quaternion.Rotate(Quaternion.Inverse(lr), v - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		internal Vector3 lossyScale => parent_ == null ? ls : Vector3.Scale(parent_.lossyScale, ls);

		public Vector3 position {
			get => parent_ == null ? lp : parent_.TransformPoint(lp);
			set => lp = parent_ == null ? value : parent_.InverseTransformPoint(value);
		}
		public Quaternion rotation {
			get => parent_ == null ? lr : parent_.rotation * lr;
			set => lr = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
		}
		public Vector3 forward => Quaternion.Rotate(rotation, Vector3.forward);
		public Vector3 right => Quaternion.Rotate(rotation, Vector3.right);
		public Vector3 up => Quaternion.Rotate(rotation, Vector3.up);
		public Vector3 TransformDirection(Vector3 v) => Quaternion.Rotate(rotation, v);
		internal Transform root => parent_ == null ? this : parent_.root;

		public Transform parent { get => parent_; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == parent_) return;
			for (var a = p; a != null; a = a.parent_) if (a == this) return;
			Vector3 pos = position, s = lossyScale;
			Quaternion rot = rotation;
			bool was = go.activeInHierarchy;
			parent_?.children.Remove(this);
			parent_ = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				if (p != null) { var ps = p.lossyScale; ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z)); } else ls = s;
			}
			if (was != go.activeInHierarchy) go.Changed(!was);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string name) {
			var t = this;
			foreach (var part in name.Split('/')) {
				t = t.children.Find(c => c.go.n == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public void LookAt(Vector3 worldPosition) {
			var d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d);
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + Quaternion.Rotate(q, position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform {
		internal RectTransform() { }
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// This is localPosition's x and y, with the anchors ignored; in Unity it is measured from
		/// the anchor reference point, so the two agree only when the anchors sit at the parent's
		/// pivot.
		/// </summary>
		public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
		internal override void CopyFrom(Transform t) {
			base.CopyFrom(t);
			if (t is RectTransform r) { sizeDelta = r.sizeDelta; anchorMin = r.anchorMin; anchorMax = r.anchorMax; }
		}
	}
}
