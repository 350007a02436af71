namespace java.util
{
	public partial class Vector
	{
		public object LastElement()
		{
			return list_[list_.Count - 1];
		}
	}
}
