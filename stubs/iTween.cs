// Small working replacement of the iTween tween library, written from its callers: MoveTo moves the
// object from where it stands to the given x, y and z (world, each one only where given) over "time"
// seconds of scaled time with the given ease, once (loopType none).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack }
	public enum LoopType { none }

	Hashtable args;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	float Arg(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Start()
	{
		from = transform.position;
		to = new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
		time = Arg("time", 1);
	}

	void Update()
	{
		if (elapsed >= time) return;
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float t = elapsed / time, s = 1.70158f;
		// easeInBack: draws back a little before it goes.
		transform.position = from + (to - from) * (t * t * ((s + 1) * t - s));
	}
}
