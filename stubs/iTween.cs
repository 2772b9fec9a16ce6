// Stand-in for iTween, the third-party Unity tweening library: MoveTo, RotateTo and LookTo move an
// object's position or rotation in a straight line to the target over scaled seconds.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool rotate, local;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { Start(target, false, false, position, time); }
	public static void MoveTo(GameObject target, Hashtable args) { Start(target, false, Local(args), (Vector3)args["position"], Convert.ToSingle(args["time"])); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Start(target, true, false, rotation, time); }
	public static void RotateTo(GameObject target, Hashtable args) { Start(target, true, Local(args), (Vector3)args["rotation"], Convert.ToSingle(args["time"])); }

	public static void LookTo(GameObject target, Vector3 point, float time)
	{
		Start(target, true, false, Quaternion.LookRotation(point - target.transform.position).eulerAngles, time);
	}

	static bool Local(Hashtable args) { return args["islocal"] is bool b && b; }

	static void Start(GameObject target, bool rotate, bool local, Vector3 to, float time)
	{
		iTween tween = null;
		foreach (var c in target.components) if (c is iTween t && t.rotate == rotate && !t.destroyed) tween = t;
		if (tween == null) tween = target.AddComponent<iTween>();
		Transform tr = target.transform;
		tween.rotate = rotate;
		tween.local = local;
		tween.from = rotate ? (local ? tr.localEulerAngles : tr.eulerAngles) : (local ? tr.localPosition : tr.position);
		tween.to = to;
		tween.time = time;
		tween.elapsed = 0;
	}

	static float Angle(float a, float b, float k)
	{
		float d = ((b - a) % 360 + 540) % 360 - 180;
		return a + d * k;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = time <= 0 || elapsed >= time ? 1 : elapsed / time;
		Transform tr = transform;
		if (rotate)
		{
			Vector3 euler = k >= 1 ? to : new Vector3(Angle(from.x, to.x, k), Angle(from.y, to.y, k), Angle(from.z, to.z, k));
			if (local) tr.localEulerAngles = euler; else tr.eulerAngles = euler;
		}
		else
		{
			// Progress is linear in time here. Real iTween eases with easeOutExpo by default, and
			// this stub ignores every hash key except position, rotation, time and islocal.
			Vector3 position = k >= 1 ? to : from + (to - from) * k;
			if (local) tr.localPosition = position; else tr.position = position;
		}
		if (k >= 1) Destroy(this);
	}
}
