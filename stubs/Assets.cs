// Stand-ins for outside code that can't be had here: iTween (a tween library), the cross-platform input of the
// engine's standard assets, a minimap asset (bl_MiniMapItem) and a path asset (SWS.splineMove). Only the members that
// src/ calls. iTween moves and scales linearly, whatever the easeType.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBounce }
	public enum LoopType { none, loop, pingPong }

	bool scale, local, pingPong;
	Vector3 from, to;
	float time, elapsed;
	string onComplete;
	GameObject completeTarget;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [((string)args [i]).ToLower ()] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = Begin (target, args);
		tween.local = args ["islocal"] is bool local && local;
		tween.from = tween.local ? target.transform.localPosition : target.transform.position;
		tween.to = (Vector3)args ["position"];
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		iTween tween = Begin (target, args);
		tween.scale = true;
		tween.from = target.transform.localScale;
		tween.to = new Vector3 (Get (args, "x", tween.from.x), Get (args, "y", tween.from.y), Get (args, "z", tween.from.z));
	}

	static float Get (Hashtable args, string key, float otherwise) { return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise; }

	static iTween Begin (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.time = Get (args, "time", 1);
		tween.pingPong = args ["looptype"] is LoopType loop && loop == LoopType.pingPong;
		tween.onComplete = args ["oncomplete"] as string;
		tween.completeTarget = args ["oncompletetarget"] as GameObject ?? target;
		return tween;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		Vector3 v = from + (to - from) * Math.Min (elapsed / time, 1);
		if (scale)
			transform.localScale = v;
		else if (local)
			transform.localPosition = v;
		else
			transform.position = v;
		if (elapsed < time)
			return;
		if (pingPong) {
			(from, to, elapsed) = (to, from, 0);
			return;
		}
		Destroy (this);
		if (onComplete != null)
			completeTarget.SendMessage (onComplete);
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis (string name) { return Input.GetAxis (name); }
	}
}

/// <summary>An object's mark on the minimap.</summary>
public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem (bool immediate) { Destroy (this); }
}

namespace SWS
{
	/// <summary>Moves an object along a path; this stand-in's movement would run as its coroutines.</summary>
	public class splineMove : MonoBehaviour
	{
		public void Stop () { StopAllCoroutines (); }
	}
}
