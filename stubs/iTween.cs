// Small working replacement for the iTween plug-in: ScaleTo really scales the object over the given
// time with the given easing, and Stop ends it. Not the plug-in's code: written from what the
// game's scripts call.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeOutElastic }

	Vector3 from, to;
	float startTime, duration;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = (Vector3)args["scale"];
		tween.duration = args.ContainsKey("time") ? (float)args["time"] : 1;
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.startTime = Time.time;
	}

	/// <summary>Ends every tween running on the object, leaving it where it is.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			Destroy(tween);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.easeInCubic: return t * t * t;
		case EaseType.easeOutElastic: return t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
		default: return t;
		}
	}

	void Update()
	{
		float t = duration <= 0 ? 1 : Mathf.Clamp((Time.time - startTime) / duration, 0, 1);
		transform.localScale = Vector3.LerpUnclamped(from, to, Ease(ease, t));
		if (t >= 1)
			Destroy(this);
	}
}
