namespace bririlin.unity.surface
{
	/// <summary>
	/// タッチの種類
	/// </summary>
	public static class TouchType
	{
		/// <summary>押して同じ部品の上で離したとき (既定)</summary>
		public const int CLICK = 2;
		/// <summary>押している間キーを押し続ける</summary>
		public const int DOWNUP = 4;
	}
}
