using bririlin.unity.io;
using bririlin.unity.util;

namespace bririlin.unity.ui
{
	// セーブの記録係: システムデータ(レコード 0,0)を持ち、ゲームのセーブはアプリ側(SaveAll)が書く
	public abstract class SaveRecorder
	{
		public const int RC_SAVE = 0;		// セーブのレコードストア
		public const int RCI_SYSTEM = 0;	// システムデータのレコード
		public const int RCI_DATA = 1;		// ゲームデータのレコード(+スロット)

		private static SaveRecorder instance_;

		public SecureProperty sysSave_;

		protected SaveRecorder()
		{
			instance_ = this;
		}

		public static SaveRecorder GetRecorder()
		{
			return instance_;
		}

		public void SaveSystem()
		{
			RecordStore.WriteRecord(RC_SAVE, RCI_SYSTEM, sysSave_.Save());
		}

		// data が null ならレコードから。レコードが無ければ初期値
		public void LoadSystem(byte[] data)
		{
			if (data == null)
				data = RecordStore.ReadRecord(RC_SAVE, RCI_SYSTEM);
			if (data == null || data.Length == 0)
				sysSave_.Clear();
			else
				sysSave_.Load(data);
		}

		// システムデータ(フレンドのデータを含む)を書く
		public virtual void Save()
		{
			SaveSystem();
		}

		// ゲームデータとシステムデータを書く
		public abstract void SaveAll();
	}
}
