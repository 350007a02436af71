namespace bririlin.unity.native
{
	/// <summary>
	/// ネイティブ関数の宣言 (別名 NM で参照される。今の呼び出し元はない)
	/// </summary>
	public static class NativeMethods
	{
	}
}
