// Stand-in for UnityEngine.SystemInfo: facts about the device; the host may set them.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Android Device";
	}
}
