/*
 * Forwards sharing to native functions linked into the app. For an image, the texture is first
 * written out as a PNG file, and its path is passed instead of the pixels.
 */
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

namespace MobileGameFramework.Sharing {
	/**
	 * Handles sharing for iOS's UIActivityViewController
	 */
	public class SharingHandleriOS : ISharingHandler {
		[DllImport("__Internal")]
		private static extern void _shareText(string subject, string text);
		[DllImport("__Internal")]
		private static extern void _shareTextAndImage(string subject, string text, string path);

		public void ShareText(string subject, string text) {
			_shareText(subject, text);
		}

		public void ShareTextAndImage(string subject, string text, Texture2D imageTexture) {
			var bytes = imageTexture.EncodeToPNG();
			// The same file name is reused, so each share overwrites the image from the previous
			// one.
			var path = Application.persistentDataPath + "/ShareImage.png";
			File.WriteAllBytes(path, bytes);
			_shareTextAndImage(subject, text, path);
		}
	}
}
