/*
 * Works out once, at first use, which platform and device class the app runs on. platform becomes
 * one of four strings, and device becomes PHONE or TABLET. Managers read platform in their Init,
 * so SetPlatformToAmazon only affects managers initialized after it is called.
 */
using UnityEngine;

namespace MobileGameFramework
{
	/// <summary>
	/// gets the machine independent version of the current runtime platform.
	/// Usage CurrentPlatform.instance.platform equals currentPlatform.IOS
	/// </summary>
	public class CurrentPlatform
	{
		private CurrentPlatform()
		{
			if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
			{
				platform = CurrentPlatform.EDITOR;
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				platform = CurrentPlatform.IOS;
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				if(SystemInfo.deviceModel.Contains("Amazon"))
				{
					this.platform = CurrentPlatform.FIREOS;
				}
				else
				{
					this.platform = CurrentPlatform.ANDROID;
				}
			}
			else
			{
				Debug.LogWarning("Unsupported platform: "+SystemInfo.deviceModel);
				// Any other runtime platform is treated as Android, so platform is always one of
				// the four keys.
				this.platform = CurrentPlatform.ANDROID;
			}

			if(platform == CurrentPlatform.IOS)
			{
			}
			else
			{
				
				// Diagonal in inches from pixel size and dpi: 1080x1920 at 440 dpi gives about
				// 2203/440 = 5.0, which is a PHONE. A dpi of 0 gives infinity and so TABLET. On
				// iOS, device stays null.
				float screenSizeInches = Mathf.Sqrt((float)(Screen.width*Screen.width + Screen.height*Screen.height))/Screen.dpi;
				if(screenSizeInches >= 6f)
				{
					this.device = CurrentPlatform.TABLET;
				}
				else
				{
					this.device = CurrentPlatform.PHONE; 
				}
			}
		}

		
		public static CurrentPlatform instance
		{
			get { return _instance; }
		}

	    public static string EDITOR = "Editor";
		public static string IOS = "iOS";
		public static string ANDROID = "Android";
		public static string FIREOS = "FireOS";

		public static string PHONE = "PHONE";
		public static string TABLET = "TABLET";
		/// <summary>
		/// Static fields initialize in textual order, so moving this above the string constants
		/// would make the constructor assign null platforms.
		/// </summary>
		private static readonly CurrentPlatform _instance = new CurrentPlatform();


	    public string platform { get; private set; }

		public string device { get; private set; }

		public void SetPlatformToAmazon()
		{
			this.platform = CurrentPlatform.FIREOS;
		}
	}

	public class HandlerCreator<T>
	{
		/// <summary>
		/// T needs a public parameterless constructor.
		/// </summary>
		public static T Create ()
		{
			return (T)System.Activator.CreateInstance (typeof(T));
		}
	}
}
