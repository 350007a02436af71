namespace bririlin.unity.surface
{
	/// <summary>
	/// タッチの値を読み書きする
	/// </summary>
	public interface TouchValueAccessor
	{
		int GetTouchValue(int type, int index);
		void SetTouchValue(int type, int value);
	}
}
