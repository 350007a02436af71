using System;
using System.Threading;
using UnityEngine;

namespace bririlin.unity.native.util
{
	/// <summary>
	/// 時間のかかる Java の static メソッドを別スレッドで呼び、結果の文字列を待つ
	/// </summary>
	public static class AsyncThread
	{
		public static string CallStatic(AndroidJavaClass cls, string methodName, params object[] args)
		{
			string result = null;
			Exception error = null;
			Thread thread = new Thread(delegate()
			{
				try
				{
					result = cls.CallStatic<string>(methodName, args);
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			thread.Start();
			thread.Join();
			if (error != null)
			{
				throw error;
			}
			return result;
		}
	}
}
