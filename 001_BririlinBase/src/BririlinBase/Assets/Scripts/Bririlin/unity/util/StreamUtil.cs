using System;
using java.io;

namespace bririlin.unity.util
{
	// ビッグエンディアン(Java の DataInput/DataOutput と同じ並び)で値を読み書きする
	public static class StreamUtil
	{
		private static long ReadValue(InputStream @in, int bytes)
		{
			long v = 0;
			for (int i = 0; i < bytes; ++i) {
				var b = @in.Read();
				if (b < 0)
					throw new System.IO.EndOfStreamException();
				v = (v << 8) | (uint)b;
			}
			return v;
		}

		private static void WriteValue(OutputStream @out, long v, int bytes)
		{
			for (int i = bytes - 1; i >= 0; --i)
				@out.Write((int)(v >> (i * 8)) & 0xff);
		}

		public static int ReadInt(InputStream @in)
		{
			return (int)ReadValue(@in, 4);
		}

		public static short ReadShort(InputStream @in)
		{
			return (short)ReadValue(@in, 2);
		}

		public static int ReadByte(InputStream @in)
		{
			return (sbyte)ReadValue(@in, 1);
		}

		public static bool ReadBoolean(InputStream @in)
		{
			return ReadValue(@in, 1) != 0;
		}

		public static long ReadLong(InputStream @in)
		{
			return ReadValue(@in, 8);
		}

		public static void WriteInt(OutputStream @out, int v)
		{
			WriteValue(@out, v, 4);
		}

		public static void WriteShort(OutputStream @out, int v)
		{
			WriteValue(@out, v, 2);
		}

		public static void WriteByte(OutputStream @out, int v)
		{
			WriteValue(@out, v, 1);
		}

		public static void WriteBoolean(OutputStream @out, bool v)
		{
			WriteValue(@out, v ? 1 : 0, 1);
		}

		public static void WriteLong(OutputStream @out, long v)
		{
			WriteValue(@out, v, 8);
		}

		// 長さ(-1 = null)と UTF-8 のバイト列
		public static string ReadString(InputStream @in)
		{
			var b = Read(@in, true);
			return b == null ? null : System.Text.Encoding.UTF8.GetString(b);
		}

		public static void WriteString(OutputStream @out, string s)
		{
			Write(@out, s == null ? null : System.Text.Encoding.UTF8.GetBytes(s), true);
		}

		// withLength: 長さ(-1 = null)付き。false なら残りすべて
		public static byte[] Read(InputStream @in, bool withLength)
		{
			var length = withLength ? ReadInt(@in) : @in.Available();
			if (length < 0)
				return null;
			var b = new byte[length];
			for (int pos = 0; pos < length;) {
				var n = @in.Read(b, pos, length - pos);
				if (n <= 0)
					throw new System.IO.EndOfStreamException();
				pos += n;
			}
			return b;
		}

		public static void Write(OutputStream @out, byte[] b, bool withLength)
		{
			if (withLength)
				WriteInt(@out, b == null ? -1 : b.Length);
			if (b != null)
				@out.Write(b, 0, b.Length);
		}

		// 配列(要素は int, long, 文字列, IStreamObject, 入れ子の配列)。lengthBytes: 要素数を書くバイト数(1, 2, 4)
		public static T ReadArray<T>(InputStream @in, int lengthBytes)
		{
			return (T)ReadObject(@in, typeof(T), lengthBytes);
		}

		// template の形に読み込む: 保存側が短ければ template の値が残る
		public static object ReadArray(InputStream @in, object template, int lengthBytes)
		{
			return Overlay((Array)template, (Array)ReadObject(@in, template.GetType(), lengthBytes));
		}

		public static void WriteArray(OutputStream @out, object array, int lengthBytes)
		{
			WriteObject(@out, array, array.GetType(), lengthBytes);
		}

		private static Array Overlay(Array template, Array read)
		{
			if (read == null)
				return template;
			for (int i = 0; i < template.Length && i < read.Length; ++i) {
				var t = template.GetValue(i) as Array;
				template.SetValue(t != null ? Overlay(t, read.GetValue(i) as Array) : read.GetValue(i), i);
			}
			return template;
		}

		private static object ReadObject(InputStream @in, Type type, int lengthBytes)
		{
			if (type == typeof(int))
				return ReadInt(@in);
			if (type == typeof(long))
				return ReadLong(@in);
			if (type == typeof(string))
				return ReadString(@in);
			if (type.IsArray) {
				var length = (int)ReadValue(@in, lengthBytes);
				if (length == (int)((1L << (lengthBytes * 8)) - 1) || length < 0)
					return null;
				var array = Array.CreateInstance(type.GetElementType(), length);
				for (int i = 0; i < length; ++i)
					array.SetValue(ReadObject(@in, type.GetElementType(), lengthBytes), i);
				return array;
			}
			if (!ReadBoolean(@in))
				return null;
			var o = (IStreamObject)Activator.CreateInstance(type);
			o.Deserialize(@in);
			return o;
		}

		private static void WriteObject(OutputStream @out, object o, Type type, int lengthBytes)
		{
			if (type == typeof(int))
				WriteInt(@out, (int)o);
			else if (type == typeof(long))
				WriteLong(@out, (long)o);
			else if (type == typeof(string))
				WriteString(@out, (string)o);
			else if (type.IsArray) {
				var array = (Array)o;
				WriteValue(@out, array == null ? -1 : array.Length, lengthBytes);
				for (int i = 0; array != null && i < array.Length; ++i)
					WriteObject(@out, array.GetValue(i), type.GetElementType(), lengthBytes);
			} else {
				WriteBoolean(@out, o != null);
				if (o != null)
					((IStreamObject)o).Serialize(@out);
			}
		}
	}
}
