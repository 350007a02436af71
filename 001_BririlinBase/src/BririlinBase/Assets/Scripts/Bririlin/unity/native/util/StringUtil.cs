using System.Text;

namespace bririlin.unity.native.util
{
	/// <summary>
	/// Java プラグインとの文字列配列の受け渡し
	/// (列はタブ、行は改行で区切る。空の要素は null)
	/// </summary>
	public static class StringUtil
	{
		/// <summary>
		/// 配列を 1 つの文字列にまとめる
		/// </summary>
		public static string GetString(string[] array)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < array.Length; ++i)
			{
				if (i > 0)
				{
					sb.Append('\t');
				}
				sb.Append(array[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// 行と列に分ける
		/// </summary>
		public static string[][] GetStrArray2(string str)
		{
			if (str.Length == 0)
			{
				return new string[0][];
			}
			string[] rows = str.Split('\n');
			string[][] array = new string[rows.Length][];
			for (int i = 0; i < rows.Length; ++i)
			{
				array[i] = rows[i].Split('\t');
				for (int j = 0; j < array[i].Length; ++j)
				{
					if (array[i][j].Length == 0)
					{
						array[i][j] = null;
					}
				}
			}
			return array;
		}
	}
}
