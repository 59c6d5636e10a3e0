using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One tween: the values given by the caller, and its run state once RCTween has started it.
/// </summary>
public class RCTweenObject
{
	public float alpha;

	public System.Action oncomplete;
	public GameObject oncompletetarget;
	public System.Action onstart;
	public GameObject onstarttarget;

	internal float x;
	internal float y;
	internal float z;
	internal float time;
	internal float delay;
	internal string easeType;
	internal bool isLocal;

	internal int type;
	internal bool isBy;
	internal bool hasStartValue;
	internal bool started;
	internal float elapsed;
	internal Vector3 startValue;
	internal Vector3 endValue;
	internal List<Graphic> graphics;
	internal List<float> startAlphas;

	public RCTweenObject(float x, float y, float z, float time, float delay, string easeType, bool isLocal)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.time = time;
		this.delay = delay;
		this.easeType = easeType;
		this.isLocal = isLocal;
	}
}
