using System.IO;

namespace bririlin.unity.io
{
	// レコードはファイル: ストア 0 は端末のデータフォルダ(Application.persistentDataPath)の rs0/<番号>.rec、
	// ストア 1 はゲームと一緒に出荷するリソース(Resources/rs1/<番号>.bytes、ビルドに詰められるので Resources.Load で読む)
	public class RecordStore
	{
		private static readonly object lock_ = new object();

		private RecordStore()
		{
		}

		private static string GetPath(int store, int index)
		{
			var root = store == 1 ? Path.Combine(System.AppContext.BaseDirectory, "Resources") : UnityEngine.Application.persistentDataPath;
			return Path.Combine(root, "rs" + store, index + ".rec");
		}

		public static RecordStore OpenRecordStore(int store)
		{
			return new RecordStore();
		}

		public void CloseRecordStore()
		{
		}

		// 無いレコードは null
		public static byte[] ReadRecord(int store, int index)
		{
			if (store == 1) {
				var asset = UnityEngine.Resources.Load<UnityEngine.TextAsset>("rs1/" + index);
				return asset == null ? null : asset.bytes;
			}
			var path = GetPath(store, index);
			lock (lock_) {
				try {
					return File.Exists(path) ? File.ReadAllBytes(path) : null;
				} catch (IOException e) {
					throw new IllegalFileException(path, e);
				}
			}
		}

		public static void WriteRecord(int store, int index, byte[] data)
		{
			var path = GetPath(store, index);
			lock (lock_) {
				try {
					if (data == null) {
						// null は「レコードが無い」(ReadRecord が null を返す): 消す
						File.Delete(path);
						return;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, data);
				} catch (IOException e) {
					throw new IllegalFileException(path, e);
				}
			}
		}
	}
}
