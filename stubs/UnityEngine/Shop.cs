// Stand-in for the Unity engine's Camera rendering into a RenderTexture, and Texture2D.ReadPixels. The renderer is
// a stand-in: a render leaves the target texture blank.
using System;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		public void Render()
		{
			if (targetTexture != null) Array.Clear(targetTexture.pixels, 0, targetTexture.pixels.Length);
		}
	}

	public partial class RenderTexture : Object
	{
		public static RenderTexture active;
		public int width { get; private set; }
		public int height { get; private set; }
		internal Color[] pixels;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
	}

	public partial class Texture2D
	{
		/// <summary>Copies the rectangle of the active render texture to this texture at (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					pixels[(destY + y) * width + destX + x] = RenderTexture.active.pixels[((int)source.y + y) * RenderTexture.active.width + (int)source.x + x];
		}
	}
}
