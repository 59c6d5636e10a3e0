using System;
using System.Collections.Generic;
using UnityEngine;

namespace MobileGameFramework.Sharing {
	/**
     * Delegates sharing to the underlying platform.
	 */
	public class SharingManager {
		private static readonly SharingManager _instance = new SharingManager();
		
		/// <summary>
		/// FIREOS reuses the Android handler, since both use the Android share API.
		/// </summary>
		private Dictionary<string, Func<ISharingHandler>> handler;

		private ISharingHandler sharingHandler;

		/**
         * Singleton
         */
		private SharingManager() {
			// Not used yet
		}

		/**
         * Singleton
         */
		public static SharingManager instance {
			get {
				return _instance;
			}
		}

		/** Call this method to initialize the sharing manager and sharing handler.
		* The Init method must be called before any other method.
		*/
		public void Init() {
			handler = new Dictionary<string, Func<ISharingHandler>>() {
				{ CurrentPlatform.IOS, HandlerCreator<SharingHandleriOS>.Create },
				{ CurrentPlatform.ANDROID, HandlerCreator<SharingHandlerAndroid>.Create },
				{ CurrentPlatform.FIREOS, HandlerCreator<SharingHandlerAndroid>.Create },
				{ CurrentPlatform.EDITOR, HandlerCreator<SharingHandlerUnityEditor>.Create }
			};
			// Throws KeyNotFoundException when the platform is not in the map.
			sharingHandler = handler[CurrentPlatform.instance.platform]();
		}

		/**
		 * Call this method to open a native sharing dialog.
		 */
		public void ShareText(string subject, string text) {
			sharingHandler.ShareText(subject, text);
		}

		/**
		 * Call this method to open a native sharing dialog.
		 */
		public void ShareTextAndImage(string subject, string text, Texture2D imageTexture) {
			// Only the image is checked; subject and text are passed through unchecked.
			if (imageTexture == null) {
				throw new ArgumentNullException(nameof(imageTexture), "imageTexture must not be null");
			}
			sharingHandler.ShareTextAndImage(subject, text, imageTexture);
		}
	}
}
