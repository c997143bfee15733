// Stands in for iTween, the tweening script a Unity project carries in its assets: a component on
// the tweened object that moves or scales it over scaled time, in a straight line whatever the
// ease, then sends onComplete and removes itself, or goes to and fro for a ping-pong loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutBounce
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	Hashtable args;
	bool scaling;
	Vector3 from;
	Vector3 to;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[((string)args[i]).ToLower()] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	static void Launch(GameObject target, Hashtable args, bool scaling)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scaling = scaling;
		tween.from = tween.Value;
		tween.to = (Vector3)args[scaling ? "scale" : "position"];
	}

	Vector3 Value
	{
		get { return scaling ? transform.localScale : Equals(args["islocal"], true) ? transform.localPosition : transform.position; }
		set
		{
			if (scaling)
			{
				transform.localScale = value;
			}
			else if (Equals(args["islocal"], true))
			{
				transform.localPosition = value;
			}
			else
			{
				transform.position = value;
			}
		}
	}

	void Update()
	{
		float time = Convert.ToSingle(args["time"]);
		elapsed += Time.deltaTime;
		Value = Vector3.Lerp(from, to, elapsed / time);
		if (elapsed < time)
		{
			return;
		}
		if (Equals(args["looptype"], LoopType.pingPong))
		{
			Vector3 back = from;
			from = to;
			to = back;
			elapsed = 0;
			return;
		}
		Destroy(this);
		if (args["oncomplete"] != null)
		{
			GameObject target = (GameObject)args["oncompletetarget"] ?? gameObject;
			target.SendMessage((string)args["oncomplete"]);
		}
	}
}
