// Stand-in for UnityEngine's physics and renderer components (ray tests against axis-aligned boxes; no simulation or drawing).
using System;

namespace UnityEngine {
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			Vector3 dir = ray.direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				if (!box.enabled || ((1 << box.gameObject.layer) & layerMask) == 0) continue;
				Transform tr = box.transform;
				// Box rotation is ignored, and only enabled BoxColliders are tested; Unity tests
				// every collider type in its own orientation.
				Vector3 c = tr.position + Vector3.Scale(box.center, tr.lossyScale), s = Vector3.Scale(box.size, tr.lossyScale);
				float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z }, d = { dir.x, dir.y, dir.z }, h = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
				float near = 0, far = best;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (d[i] == 0) {
						if (Math.Abs(o[i]) > h[i]) near = far + 1;
						continue;
					}
					float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || near >= best && found || IsInside(o, h)) continue;
				best = near;
				found = true;
				hitInfo = new RaycastHit { distance = near, point = ray.origin + dir * near, collider = box };
			}
			return found;
		}

		static bool IsInside(float[] o, float[] h) {
			return Math.Abs(o[0]) < h[0] && Math.Abs(o[1]) < h[1] && Math.Abs(o[2]) < h[2];
		}
	}

	public struct RaycastHit {
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform => collider ? collider.transform : null;
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Rigidbody : Component {
		internal Vector3 force;
		public bool isKinematic { get; set; }

		public void AddForce(Vector3 force) {
			this.force += force;
		}
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		/// <summary>
		/// The size is the world scale, whatever the mesh; Unity's bounds enclose the drawn mesh.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class Material : Object {
	}
}
