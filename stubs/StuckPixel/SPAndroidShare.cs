// Stand-in for StuckPixel's Android share plugin (StuckPixel.SPAndroidShare): the device (Android API level 28,
// storage permission granted) and its share sheet, printed.
using System;

namespace StuckPixel
{
	public static class SPAndroidShare
	{
		public static int GetSDKLevel()
		{
			return 28;
		}

		public static bool CheckPermissions()
		{
			return true;
		}

		public static void ShareByteArray(byte[] bytes, string subject, string text, string fileName, bool isJpg)
		{
			Console.WriteLine("Android share sheet: \"" + subject + "\" \"" + text + "\" with image " + fileName + (isJpg ? ".jpg" : ".png") + " (" + bytes.Length + " bytes)");
		}
	}
}
