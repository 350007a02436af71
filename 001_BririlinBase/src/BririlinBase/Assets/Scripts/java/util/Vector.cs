using System.Collections.Generic;

namespace java.util
{
	/// <summary>
	/// java.util.Vector の移植
	/// </summary>
	public class Vector
	{
		protected readonly List<object> list_ = new List<object>();

		public void Add(object obj)
		{
			list_.Add(obj);
		}

		public void AddElement(object obj)
		{
			list_.Add(obj);
		}

		public void RemoveAllElements()
		{
			list_.Clear();
		}

		public int Size()
		{
			return list_.Count;
		}

		public object ElementAt(int index)
		{
			return list_[index];
		}

		public object FirstElement()
		{
			return list_[0];
		}

		public bool RemoveElement(object obj)
		{
			return list_.Remove(obj);
		}

		public object LastElement()
		{
			return list_[list_.Count - 1];
		}
	}

	/// <summary>
	/// 要素の型を書いた Vector
	/// </summary>
	public class Vector<T> : Vector
	{
	}
}
