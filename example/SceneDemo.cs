using I2.Loc;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>The gesture package's demo: the charge-mode switcher, a target with its hit effect, the back button, and a language setter.</summary>
		public static void Demo()
		{
			new GameObject("ChargeModeSwitcher").AddComponent<ChargeModeSwitcher>();

			ParticleSystem hitEffect = new GameObject("HitEffect").AddComponent<ParticleSystem>();
			DemoSceneTarget target = new GameObject("Target").AddComponent<DemoSceneTarget>();
			target.transform.position = new Vector3(3f, 1f, 0f);
			target.hitEffect = hitEffect;

			new GameObject("Back").AddComponent<Back>();

			new GameObject("SetLanguage").AddComponent<SetLanguage>()._Language = "German";
		}
	}
}
