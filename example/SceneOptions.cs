// The options screen of scene "Game": the objects UIOptions finds, and the loader it shows while restoring.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static void Options(Transform canvas)
		{
			GameNode("LoaderHolder", canvas).AddComponent<UILoader>();
			Transform options = GameNode("Options", canvas).AddComponent<UIOptions>().transform;
			Transform holder1 = GameNode("OptionsHolder1", options).transform;
			foreach (string name in new[] { "Button_SoundOn", "Button_SoundOff", "Button_NotificationsOn", "Button_NotificationsOff", "Button_Restore", "DebugButton" })
				GameButton(name, holder1);
			GameButton("Button_Controls", holder1);
			GameText("Button_Controls_Text", holder1.Find("Button_Controls"));
			GameNode("OptionsHolder2", options);
		}
	}
}
