/*
 * Handles sharing in the Unity Editor, where both methods only log a message and open no dialog.
 */
using UnityEngine;

namespace MobileGameFramework.Sharing {
	/**
	 * Handles sharing in the Unity Editor
	 */
	public class SharingHandlerUnityEditor : ISharingHandler {
		public void ShareText(string subject, string text) {
			Debug.Log("Try to share text: No sharing UI available in editor");
		}

		/// <summary>
		/// The texture is ignored, so no PNG is encoded here.
		/// </summary>
		public void ShareTextAndImage(string subject, string text, Texture2D imageTexture) {
			Debug.Log("Try to share text and image: No sharing UI available in editor");
		}
	}
}
