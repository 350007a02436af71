namespace java.util
{
	public partial class Vector
	{
		public object FirstElement()
		{
			return list_[0];
		}

		public bool RemoveElement(object obj)
		{
			return list_.Remove(obj);
		}
	}
}
