// Stand-in for UnityEngine.Screen: the device screen, in pixels; the host sets its size with SetResolution.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;
		/// <summary>Dots per inch of the device (160 = Android's mdpi, density 1).</summary>
		public static float dpi { get; set; } = 240;

		public static void SetResolution(int w, int h, bool fullscreen)
		{
			width = w;
			height = h;
		}
	}
}
