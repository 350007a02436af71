using bririlin.unity.util;

namespace game.room {

	// 格納庫。置いた物(int[] ごと)はセーブでは AppData.objects_ として別に入り、DeserializeFinal で受け取る
	public class Hangar : IStreamObject {
		public int floorNum_ = 1;
		public java.util.Vector objects_ = new java.util.Vector ();

		public void Serialize (java.io.OutputStream @out)
		{
			StreamUtil.WriteInt (@out, floorNum_);
		}

		public void Deserialize (java.io.InputStream @in)
		{
			floorNum_ = StreamUtil.ReadInt (@in);
		}

		public void DeserializeFinal ()
		{
			var objects = main.AppData.GetInstance ().objects_;
			objects_ = new java.util.Vector ();
			for (int i = 0; i < objects.Size (); ++i)
				objects_.AddElement (objects.ElementAt (i));
		}
	}
}
