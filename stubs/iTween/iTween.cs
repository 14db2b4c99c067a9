// Small replacement for the iTween animation library: MoveTo/MoveBy/MoveFrom, RotateTo/RotateFrom and
// ScaleFrom move the object over frames (linear, whatever the easetype), after the delay, and then
// send oncomplete (with oncompleteparams) to oncompletetarget or to the moved object; Stop ends them.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Position, Rotation, Scale }

	Kind kind;
	bool local;
	Vector3 from, to;
	float start, time;
	Hashtable args;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Position, args, false, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Position, args, true, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Position, args, false, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotation, args, false, false); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, Kind.Rotation, args, false, true); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("scale", scale, "time", time), false, true); }

	public static void Stop(GameObject target) { foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween); }

	/// <summary>
	/// Keys such as speed and looptype are not read in this stub, unlike iTween, which honours
	/// them.
	/// </summary>
	static void Launch(GameObject target, Kind kind, Hashtable args, bool by, bool reverse)
	{
		var lower = new Hashtable();
		foreach (DictionaryEntry e in args) lower[((string)e.Key).ToLowerInvariant()] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = lower;
		tween.local = lower["islocal"] is bool l && l;
		tween.time = lower["time"] != null ? System.Convert.ToSingle(lower["time"]) : 1f;
		tween.start = Time.time + (lower["delay"] != null ? System.Convert.ToSingle(lower["delay"]) : 0f);
		Vector3 now = tween.Current;
		object value = lower[kind == Kind.Position ? "position" : kind == Kind.Rotation ? "rotation" : "scale"];
		Vector3 given = value is Vector3 v ? v : by ? Vector3.zero : now;
		if (lower["x"] != null) given.x = System.Convert.ToSingle(lower["x"]);
		if (lower["y"] != null) given.y = System.Convert.ToSingle(lower["y"]);
		if (lower["z"] != null) given.z = System.Convert.ToSingle(lower["z"]);
		if (by) given = now + given;
		tween.from = reverse ? given : now;
		tween.to = reverse ? now : given;
		if (reverse) tween.Current = given;
	}

	Vector3 Current
	{
		get { return kind == Kind.Scale ? transform.localScale : kind == Kind.Rotation ? transform.rotation.eulerAngles : local ? transform.localPosition : transform.position; }
		set
		{
			if (kind == Kind.Scale) transform.localScale = value;
			else if (kind == Kind.Rotation) transform.rotation = Quaternion.Euler(value.x, value.y, value.z);
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update()
	{
		if (Time.time < start) return;
		// Motion is always linear here and any easetype is ignored, unlike iTween, whose default
		// ease is easeOutExpo.
		float factor = time > 0f ? Mathf.Clamp01((Time.time - start) / time) : 1f;
		Current = from + (to - from) * factor;
		if (factor < 1f) return;
		Destroy(this);
		if (args["oncomplete"] is string method)
		{
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
