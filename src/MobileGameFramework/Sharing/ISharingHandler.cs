using UnityEngine;

namespace MobileGameFramework.Sharing {
	public interface ISharingHandler {
		/// <summary>
		/// Text is shared with or without an image, always with a subject.
		/// </summary>
		void ShareText(string subject, string text);
		void ShareTextAndImage(string subject, string text, Texture2D imageTexture);
	}
}
