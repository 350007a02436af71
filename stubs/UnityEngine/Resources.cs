// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset: the assets of the Resources folders, which a built player
// packs into the build and reads by path without extension. Here they are the files under the program's output folder
// Resources/ (the game's project copies its Assets/Resources there).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset
	{
		public byte[] bytes { get; private set; }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}
	}

	public static class Resources
	{
		/// <summary>The asset at path (folders and name, no extension); null if there is none.</summary>
		public static T Load<T>(string path) where T : TextAsset
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			return files.Length == 0 ? null : (T)new TextAsset(File.ReadAllBytes(files[0]));
		}
	}
}
