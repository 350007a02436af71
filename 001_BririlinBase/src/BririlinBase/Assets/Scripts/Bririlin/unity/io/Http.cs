using System;
using System.Text;

namespace bririlin.unity.io
{
	/// <summary>
	/// ゲームサーバーとの通信. 応答の1行目が "OK" なら成功、"NG\tコード\tテキスト" ならエラー.
	/// エラーのコードとテキストは次の通信まで保持する.
	/// </summary>
	public class Http
	{
		public const int ERROR_CODE_NONE = 0;

		private static int errorCode_ = ERROR_CODE_NONE;
		private static string errorText_ = null;

		public static int GetErrorCode()
		{
			return errorCode_;
		}

		public static string GetErrorText()
		{
			return errorText_;
		}

		/// <summary>
		/// エラーテキストを取り出して消す
		/// </summary>
		public static string PopErrorText()
		{
			string text = errorText_;
			errorText_ = null;
			errorCode_ = ERROR_CODE_NONE;
			return text;
		}

		/// <summary>
		/// url に post を送り (null なら GET)、"OK" に続く行を返す. 失敗は例外.
		/// </summary>
		public static string[] Call(string url, byte[] post)
		{
			errorCode_ = ERROR_CODE_NONE;
			errorText_ = null;
			byte[] data = new HttpObject(post != null).Connect(url, post, true);
			string[] lines = Encoding.UTF8.GetString(data).Split('\n');
			if (lines[0] == "OK") {
				string[] rest = new string[lines.Length - 1];
				Array.Copy(lines, 1, rest, 0, rest.Length);
				return rest;
			}
			string[] ng = lines[0].Split('\t');
			if (ng[0] == "NG" && ng.Length >= 3) {
				errorCode_ = int.Parse(ng[1]);
				errorText_ = ng[2];
				throw new Exception("server error " + errorCode_ + ": " + errorText_);
			}
			throw new Exception("bad answer: " + lines[0]);
		}
	}
}
