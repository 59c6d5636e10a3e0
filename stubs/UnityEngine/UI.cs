// Stand-in for the Unity engine's UI (UnityEngine.UI Graphic, Text, Image, Button), the Animator, and IMGUI's
// GUI.Button, which returns true when the host presses the button with that label.
using System;

namespace UnityEngine.UI
{
	public partial class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public partial class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public partial class Image : Graphic { }

	public partial class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine
{
	public partial class Animator : Behaviour
	{
		/// <summary>The state last played, as the example's show: step prints it.</summary>
		public string state = "";
		public void Play(string stateName) { state = stateName; }
	}

	public static partial class GUI
	{
		public static bool Button(Rect position, string text) { return EngineHost.GuiButton(text); }
	}
}
