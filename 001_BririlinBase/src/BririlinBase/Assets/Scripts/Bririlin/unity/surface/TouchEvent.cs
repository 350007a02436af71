namespace bririlin.unity.surface
{
	/// <summary>
	/// タッチ部品に起きたこと
	/// </summary>
	public class TouchEvent
	{
		public TouchComponent component;
		/// <summary>TouchType</summary>
		public int type;

		public TouchEvent(TouchComponent c, int t)
		{
			component = c;
			type = t;
		}
	}
}
