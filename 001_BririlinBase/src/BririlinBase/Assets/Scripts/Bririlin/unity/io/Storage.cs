using System;
using System.IO;

namespace bririlin.unity.io
{
	/// <summary>
	/// 名前で読むファイル: area ごとのフォルダ. external が true なら端末のデータフォルダ、false ならゲームと一緒に出荷するリソース (Resources/storage&lt;area&gt;/、拡張子 .bytes、Resources.Load で読む)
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
			if (!external) {
				UnityEngine.TextAsset asset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("storage" + area + "/" + Path.GetFileNameWithoutExtension(name));
				if (asset == null) {
					throw new IllegalFileException(path, null);
				}
				return asset.bytes;
			}
			try {
				return File.ReadAllBytes(path);
			} catch (IOException e) {
				throw new IllegalFileException(path, e);
			}
		}
	}
}
