using System;
using System.IO;

namespace bririlin.unity.io
{
	/// <summary>
	/// 名前で読むファイル: area ごとのフォルダ. external が true なら端末のデータフォルダ、false ならゲームと一緒に出荷するリソース (Resources/storage&lt;area&gt;/)
	/// </summary>
	public class Storage
	{
		/// <summary>
		/// ファイルを読む. 無ければ IllegalFileException
		/// </summary>
		public static byte[] Read(int area, bool external, string name)
		{
			string root = external ? UnityEngine.Application.persistentDataPath : Path.Combine(AppContext.BaseDirectory, "Resources");
			string path = Path.Combine(root, "storage" + area, name);
			try {
				return File.ReadAllBytes(path);
			} catch (IOException e) {
				throw new IllegalFileException(path, e);
			}
		}
	}
}
