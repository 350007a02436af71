namespace bririlin.unity.util
{
	// StreamUtil.ReadArray / WriteArray で読み書きできるオブジェクト(引数なしのコンストラクタが要る)
	public interface IStreamObject
	{
		void Serialize(java.io.OutputStream @out);
		void Deserialize(java.io.InputStream @in);
	}
}
