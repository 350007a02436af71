namespace java.util
{
	public static class JTool
	{
		// 要素まで確保したジャグ配列を作る: MakeArray<int[][]>(new int[]{ 31, 2 })
		public static T MakeArray<T>(int[] dims)
		{
			return (T)MakeArray(typeof(T), dims, 0);
		}

		private static object MakeArray(System.Type type, int[] dims, int depth)
		{
			var element = type.GetElementType();
			var array = System.Array.CreateInstance(element, dims[depth]);
			if (depth + 1 < dims.Length) {
				for (int i = 0; i < array.Length; ++i)
					array.SetValue(MakeArray(element, dims, depth + 1), i);
			}
			return array;
		}
	}
}
