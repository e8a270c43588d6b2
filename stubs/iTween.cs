// Stand-in for the iTween tweening library, which no package registry serves. Only the calls that the
// game makes; each tween takes its end state at once. The From tweens and the shake end where they
// started, so they leave the object as it is.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public enum EaseType { easeInCirc, linear }

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}
	static float Get(Hashtable args, string key) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		target.transform.position = (Vector3)args["position"];
	}
	public static void RotateAdd(GameObject target, Hashtable args) {
		target.transform.eulerAngles += new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
	}
	public static void FadeTo(GameObject target, float alpha, float time) {
		Color color = target.renderer.material.color;
		color.a = alpha;
		target.renderer.material.color = color;
	}
	public static void FadeTo(GameObject target, Hashtable args) {
		FadeTo(target, Get(args, "alpha"), Get(args, "time"));
	}
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { }
	public static void ScaleFrom(GameObject target, Hashtable args) { }
	public static void FadeFrom(GameObject target, float alpha, float time) { }
	public static void ColorFrom(GameObject target, Hashtable args) { }
	public static void ShakePosition(GameObject target, Hashtable args) { }
	/// <summary>Every tween has already ended.</summary>
	public static void Stop(GameObject target) { }
}
