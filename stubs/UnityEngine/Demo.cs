// Stand-in for the Unity engine's members that the gesture demo and the localised boards call:
// Application.LoadLevel, ParticleSystem (startColor, Emit), MeshRenderer with its Material.
using System;

namespace UnityEngine
{
	public static partial class Application
	{
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public partial class ParticleSystem : Component
	{
		public Color startColor { get; set; }
		public int particleCount { get; private set; }

		public void Emit(int count)
		{
			particleCount += count;
			Console.WriteLine("[Particles] " + name + " emits " + count + " at " + transform.position + " in " + startColor);
		}
	}

	public partial class Material : Object { }

	public partial class MeshRenderer : Component
	{
		public Material material { get; set; }
	}
}
