using UnityEngine;

public class ScreenshotTool
{
	private static readonly ScreenshotTool _instance = new ScreenshotTool();

	public static ScreenshotTool instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Reads the render texture's pixels back into a new texture.
	/// </summary>
	public Texture2D TakeScreenshot(RenderTexture rt)
	{
		RenderTexture.active = rt;
		Texture2D screenshot = new Texture2D(rt.width, rt.height);
		screenshot.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
		RenderTexture.active = null;
		return screenshot;
	}
}
