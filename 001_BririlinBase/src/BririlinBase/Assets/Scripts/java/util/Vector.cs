using System.Collections.Generic;

namespace java.util
{
	/// <summary>
	/// java.util.Vector の移植
	/// </summary>
	public partial class Vector
	{
		protected readonly List<object> list_ = new List<object>();

		public void Add(object obj)
		{
			list_.Add(obj);
		}

		public int Size()
		{
			return list_.Count;
		}

		public object ElementAt(int index)
		{
			return list_[index];
		}
	}
}
