/*
 * Opens Android share dialogs. Text goes through a Java bridge class run on the UI thread. Text
 * with an image is encoded to PNG and handed to the StuckPixel share plugin, and it falls back to
 * text only when the permission check fails on SDK 23 or above.
 */
using UnityEngine;

namespace MobileGameFramework.Sharing {
	/**
	 * Handles sharing for Androids share API
	 */
	public class SharingHandlerAndroid : ISharingHandler {
		private string currSubject;
        private string currText;
		private Texture2D currTexture;

		public void ShareText(string subject, string text) {
			AndroidJavaClass playerActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = playerActivity.GetStatic<AndroidJavaObject>("currentActivity");

			AndroidJavaClass pluginClass = new AndroidJavaClass("de.valnorio.mgf.Bridge");
			// The bridge call is wrapped in a runnable so that it runs on the activity's UI thread
			// instead of the calling thread.
			currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				pluginClass.CallStatic("shareText", currentActivity, subject, text);
			}));
		}

		public void ShareTextAndImage(string subject, string text, Texture2D imageTexture) {
			currSubject = subject;
			currText = text;
			currTexture   = imageTexture;

			/* 
			 * StuckPixel.SPAndroidShare.CheckPermissions() always returns false on Android SDK lower than 23,
			 * so use try normal share (ShareText) instead.
			 * Go check SPAndroidShare code.
			 */
            if (StuckPixel.SPAndroidShare.GetSDKLevel() >= 23) {
				// If this check fails, the image is dropped and only the subject and text are
				// shared.
				if (StuckPixel.SPAndroidShare.CheckPermissions()) {
					StuckPixel.SPAndroidShare.ShareByteArray(imageTexture.EncodeToPNG(), subject, text, "Ruins_Ahead", false);
				} else {
					ShareText(subject, text);
				}
			} else {
				StuckPixel.SPAndroidShare.ShareByteArray(imageTexture.EncodeToPNG(), subject, text, "Ruins_Ahead", false);
			}
		}
	}
}
