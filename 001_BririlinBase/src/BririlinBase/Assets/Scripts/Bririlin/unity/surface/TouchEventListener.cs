namespace bririlin.unity.surface
{
	/// <summary>
	/// タッチ部品のイベントを受け取るフォーム
	/// </summary>
	public interface TouchEventListener
	{
		/// <summary>
		/// false: 処理した (既定の動作をしない)、true: 既定の動作 (値を選んでキーを送る) をする
		/// </summary>
		bool OnTouchEvent(TouchEvent e);
	}
}
