// Stand-in for the iTween plug-in: MoveTo, ScaleTo, RotateTo and PunchScale with the keys the
// scripts pass. A tween is a component on its object and runs only while that object is active;
// every ease is taken as linear. It ends exactly on the target, then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBounce, easeOutBack, easeInBack }

	private string kind;
	private Hashtable args;
	private float delay, time, elapsed;
	private bool running;
	private Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, "punch"); }

	private static void Launch(GameObject target, Hashtable args, string kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
	}

	private static float Number(Hashtable args, string key, float value) { return args[key] == null ? value : Convert.ToSingle(args[key]); }

	private bool Flag(string key) { return args[key] is bool && (bool)args[key]; }

	/// <summary>
	/// The tweened value: local or world position, Euler angles, or local scale.
	/// </summary>
	private Vector3 Value
	{
		get
		{
			if (kind == "move") return Flag("islocal") ? transform.localPosition : transform.position;
			if (kind == "rotate") return (Flag("islocal") ? transform.localRotation : transform.rotation).eulerAngles;
			return transform.localScale;
		}
		set
		{
			Quaternion rotation = new Quaternion { eulerAngles = value };
			if (kind == "move" && Flag("islocal")) transform.localPosition = value;
			else if (kind == "move") transform.position = value;
			else if (kind == "rotate" && Flag("islocal")) transform.localRotation = rotation;
			else if (kind == "rotate") transform.rotation = rotation;
			else transform.localScale = value;
		}
	}

	void Update()
	{
		float step = Flag("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= step;
			return;
		}
		if (!running)
		{
			running = true;
			from = Value;
			// A punch's x, y and z are how far it swings out, not a target.
			Vector3 rest = kind == "punch" ? Vector3.zero : from;
			to = new Vector3(Number(args, "x", rest.x), Number(args, "y", rest.y), Number(args, "z", rest.z));
		}
		elapsed += step;
		float t = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
		// A punch swings out and dies away back to where it started.
		Value = kind == "punch" ? from + to * (float)(Math.Sin(t * Math.PI) * (1f - t)) : Vector3.Lerp(from, to, t);
		if (t < 1f) return;
		gameObject.components.Remove(this);
		if (args["oncomplete"] != null)
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}
}
