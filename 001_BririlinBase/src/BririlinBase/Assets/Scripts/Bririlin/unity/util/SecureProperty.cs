using java.io;

namespace bririlin.unity.util
{
	// int / long / 文字列 / バイナリ / 入れ子のプロパティを持ち、バイト列に書き出して読み戻す。
	// バイト列は末尾のチェックサムで検査し、読めないデータなら Load が例外を投げる。
	public class SecureProperty
	{
		public SecureProperty[] pros;
		public SecureInt[] ints;
		public SecureLong[] lngs;
		public SecureString[] strs;
		public byte[][] bins;

		private readonly int defP_;
		private readonly int[] defI_;
		private readonly long[] defL_;
		private readonly string[] defS_;
		private readonly int defB_;

		// 入れ子の数、int / long / 文字列の初期値、バイナリの数
		public SecureProperty(int pros, int[] ints, long[] lngs, string[] strs, int bins)
		{
			defP_ = pros;
			defI_ = ints;
			defL_ = lngs;
			defS_ = strs;
			defB_ = bins;
			Clear();
		}

		// 初期値に戻す
		public void Clear()
		{
			Reset(0, 0, 0, 0, 0);
		}

		private void Reset(int p, int i, int l, int s, int b)
		{
			pros = new SecureProperty[System.Math.Max(p, defP_)];
			for (int k = 0; k < pros.Length; ++k)
				pros[k] = new SecureProperty(0, new int[0], new long[0], new string[0], 0);
			ints = new SecureInt[System.Math.Max(i, defI_.Length)];
			for (int k = 0; k < ints.Length; ++k)
				ints[k] = k < defI_.Length ? defI_[k] : 0;
			lngs = new SecureLong[System.Math.Max(l, defL_.Length)];
			for (int k = 0; k < lngs.Length; ++k)
				lngs[k] = k < defL_.Length ? defL_[k] : 0L;
			strs = new SecureString[System.Math.Max(s, defS_.Length)];
			for (int k = 0; k < strs.Length; ++k)
				strs[k] = k < defS_.Length ? defS_[k] : "";
			bins = new byte[System.Math.Max(b, defB_)][];
			for (int k = 0; k < bins.Length; ++k)
				bins[k] = new byte[0];
		}

		public byte[] Save()
		{
			var @out = new ByteArrayOutputStream();
			StreamUtil.WriteInt(@out, pros.Length);
			StreamUtil.WriteInt(@out, ints.Length);
			StreamUtil.WriteInt(@out, lngs.Length);
			StreamUtil.WriteInt(@out, strs.Length);
			StreamUtil.WriteInt(@out, bins.Length);
			foreach (var p in pros)
				StreamUtil.Write(@out, p.Save(), true);
			foreach (var v in ints)
				StreamUtil.WriteInt(@out, v);
			foreach (var v in lngs)
				StreamUtil.WriteLong(@out, v);
			foreach (var v in strs)
				StreamUtil.WriteString(@out, v);
			foreach (var v in bins)
				StreamUtil.Write(@out, v, true);
			var body = @out.ToByteArray();
			StreamUtil.WriteInt(@out, Checksum(body, body.Length));
			return @out.ToByteArray();
		}

		public void Load(byte[] data)
		{
			if (data == null || data.Length < 24 || Checksum(data, data.Length - 4) != StreamUtil.ReadInt(new ByteArrayInputStream(data[^4..])))
				throw new System.IO.InvalidDataException("SecureProperty: broken data");
			var @in = new ByteArrayInputStream(data);
			var n = new int[5];
			for (int k = 0; k < n.Length; ++k)
				n[k] = StreamUtil.ReadInt(@in);
			Reset(n[0], n[1], n[2], n[3], n[4]);
			for (int k = 0; k < n[0]; ++k)
				pros[k].Load(StreamUtil.Read(@in, true));
			for (int k = 0; k < n[1]; ++k)
				ints[k] = StreamUtil.ReadInt(@in);
			for (int k = 0; k < n[2]; ++k)
				lngs[k] = StreamUtil.ReadLong(@in);
			for (int k = 0; k < n[3]; ++k)
				strs[k] = StreamUtil.ReadString(@in);
			for (int k = 0; k < n[4]; ++k)
				bins[k] = StreamUtil.Read(@in, true) ?? new byte[0];
		}

		// FNV-1a (先頭 length バイト)
		private static int Checksum(byte[] data, int length)
		{
			uint h = 2166136261;
			for (int i = 0; i < length; ++i)
				h = (h ^ data[i]) * 16777619;
			return (int)h;
		}
	}
}
