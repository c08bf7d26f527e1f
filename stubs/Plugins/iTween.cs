// Stand-in for the iTween tweening plugin and its iTweenPath component (a small working replacement).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutCirc }
	public enum LoopType { none, loop }

	Hashtable args;
	bool rotate, begun;
	float elapsed;
	Vector3[] nodes;
	Quaternion from, to;

	/// <summary>
	/// An odd argument count silently drops the last value in this stub, whereas iTween logs an
	/// error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	public static void LookTo(GameObject target, Vector3 point, float time) {
		Launch(target, Hash("looktarget", point, "time", time), true);
	}

	static void Launch(GameObject target, Hashtable args, bool rotate) {
		var t = target.AddComponent<iTween>();
		t.args = args;
		t.rotate = rotate;
		t.elapsed = -F(args, "delay", 0);
	}

	static float F(Hashtable args, string key, float def) {
		return args[key] == null ? def : Convert.ToSingle(args[key]);
	}

	bool local => args["islocal"] is true;

	Vector3 Pos {
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	Quaternion Rot {
		get { return local ? transform.localRotation : transform.rotation; }
		set { if (local) transform.localRotation = value; else transform.rotation = value; }
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < 0)
			return;
		if (!begun) {
			begun = true;
			Begin();
			Send("onstart");
		}
		float time = F(args, "time", 1), t = elapsed < time - 1e-5f ? elapsed / time : 1;
		// With no easetype this stub eases linearly, whereas iTween defaults to easeOutExpo;
		// easeOutCirc is the only other curve here.
		Apply(args["easetype"] is EaseType.easeOutCirc ? (float)Math.Sqrt(1 - (t - 1) * (t - 1)) : t);
		if (t < 1)
			return;
		if (args["looptype"] is LoopType.loop) {
			elapsed = 0;
			return;
		}
		Destroy(this);
		Send("oncomplete");
	}

	void Begin() {
		if (rotate) {
			from = Rot;
			if (args["looktarget"] is Vector3 p)
				to = Quaternion.LookRotation(p - transform.position);
			else
				to = args["rotation"] is Vector3 r ? Quaternion.Euler(r) : from;
			return;
		}
		Vector3 start = Pos;
		if (args["path"] is Vector3[] path && path.Length > 0) {
			var list = new List<Vector3>(path);
			if (!(args["movetopath"] is false))
				list.Insert(0, start);
			nodes = list.ToArray();
			return;
		}
		Vector3 end = args["position"] is Vector3 v ? v : start;
		nodes = new[] { start, new Vector3(F(args, "x", end.x), F(args, "y", end.y), F(args, "z", end.z)) };
	}

	void Apply(float e) {
		if (rotate) {
			Rot = Quaternion.Slerp(from, to, e);
			return;
		}
		float total = 0;
		for (int i = 0; i + 1 < nodes.Length; i++)
			total += (nodes[i + 1] - nodes[i]).magnitude;
		float d = e * total;
		for (int i = 0; i + 1 < nodes.Length; i++) {
			Vector3 dir = nodes[i + 1] - nodes[i];
			float len = dir.magnitude;
			if (d > len && i + 2 < nodes.Length) {
				d -= len;
				continue;
			}
			Pos = Vector3.Lerp(nodes[i], nodes[i + 1], len > 0 ? d / len : 1);
			if (args["orienttopath"] is true && len > 0)
				Rot = Quaternion.LookRotation(dir);
			return;
		}
		Pos = nodes[0];
	}

	void Send(string key) {
		if (args[key] is string method)
			((args[key + "target"] as GameObject) ?? gameObject).SendMessage(method);
	}
}

public class iTweenPath : MonoBehaviour {
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName) {
		foreach (var path in FindObjectsOfType<iTweenPath>())
			if (path.enabled && path.pathName == requestedName)
				return path.nodes.ToArray();
		return null;
	}
}
