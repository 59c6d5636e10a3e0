// Stand-in for the Unity engine's AudioSource (a device: it prints what it plays) and the Mathf functions the
// game screen's tweens use.
using System;

namespace UnityEngine
{
	public partial class AudioSource : Behaviour
	{
		public bool loop;
		public float volume = 1f;

		public void Play() { Console.WriteLine("[Sound] play " + name + (loop ? " (loop)" : "") + " at volume " + volume); }
		public void Stop() { Console.WriteLine("[Sound] stop " + name); }
	}

	public static partial class Mathf
	{
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static float Sin(float f) { return MathF.Sin(f); }
	}
}
