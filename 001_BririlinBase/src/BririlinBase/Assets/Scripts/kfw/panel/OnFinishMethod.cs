namespace kfw.panel
{
	/// <summary>
	/// 入力パネルが閉じたときに呼ばれる (入力された文字列、キャンセル時は null)
	/// </summary>
	public delegate void OnFinishMethod(string text);
}
