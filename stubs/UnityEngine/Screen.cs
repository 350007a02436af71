// Stand-in for UnityEngine.Screen: the device screen, in pixels.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; } = 480;
		public static int height { get; } = 800;
		/// <summary>Dots per inch of the device (160 = Android's mdpi, density 1).</summary>
		public static float dpi { get; } = 240;
	}
}
