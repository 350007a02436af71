using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace bririlin.unity.ui
{
	/// <summary>
	/// 画像とスプライト連番のパック
	/// </summary>
	/// <remarks>
	/// パックは UTF-8 の行の並び ('#' 以降は注釈):
	///   I w h                               画像を1枚 (番号は出てきた順)
	///   S n img x y w h ox oy               スプライト連番を1つ: n コマ、k コマ目は画像 img の (x + k*w, y) から w*h、
	///                                       基準点から (ox, oy) ずらして描く
	/// </remarks>
	public class ResourceManager
	{
		public const int HCENTER = Graphics.HCENTER;
		public const int RIGHT = Graphics.RIGHT;
		public const int VCENTER = Graphics.VCENTER;
		public const int BOTTOM = Graphics.BOTTOM;

		/// <summary>Load の flags: 画像を読む</summary>
		public const int LOAD_IMAGE = 1;
		/// <summary>Load の flags: スプライト連番を読む</summary>
		public const int LOAD_SEB = 2;

		public SpriteSet[] seb = new SpriteSet[0];
		public Image[] img = new Image[0];

		private string infName_;

		public ResourceManager()
		{
		}

		/// <summary>
		/// infName: パックの名前 (描画に渡す画像名の頭になる)
		/// </summary>
		public ResourceManager(string infName, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6)
		{
			infName_ = infName;
		}

		/// <summary>
		/// レコード名のビット数 (パックはレコード番号で読むので使わない)
		/// </summary>
		public ResourceManager SetRecordNameBits(int bits)
		{
			return this;
		}

		public void Load(byte[] data, int flags)
		{
			List<Image> images = new List<Image>();
			List<SpriteSet> sebs = new List<SpriteSet>();
			string name = infName_ ?? "res";
			int lineNo = 0;
			foreach (string raw in Encoding.UTF8.GetString(data).Split('\n')) {
				lineNo++;
				string line = raw;
				int c = line.IndexOf('#');
				if (c >= 0) {
					line = line.Substring(0, c);
				}
				string[] t = line.Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
				if (t.Length == 0) {
					continue;
				}
				if (t[0] == "I" && t.Length == 3) {
					images.Add(new Image(Int(t[1], lineNo), Int(t[2], lineNo), name + "/" + images.Count));
				} else if (t[0] == "S" && t.Length == 9) {
					int n = Int(t[1], lineNo);
					int[][][] frames = new int[n][][];
					for (int k = 0; k < n; k++) {
						int[] part = new int[SpriteSet.PART_SIZE];
						part[1] = Int(t[2], lineNo);
						part[4] = Int(t[5], lineNo);
						part[5] = Int(t[6], lineNo);
						part[2] = Int(t[3], lineNo) + k * part[4];
						part[3] = Int(t[4], lineNo);
						part[6] = Int(t[7], lineNo);
						part[7] = Int(t[8], lineNo);
						frames[k] = new int[][] { part };
					}
					sebs.Add(new SpriteSet(frames));
				} else {
					throw new FormatException("resource pack line " + lineNo + ": " + raw);
				}
			}
			if ((flags & LOAD_IMAGE) != 0) {
				img = images.ToArray();
			}
			if ((flags & LOAD_SEB) != 0) {
				seb = sebs.ToArray();
			}
		}

		private static int Int(string s, int lineNo)
		{
			int v;
			if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) {
				throw new FormatException("resource pack line " + lineNo + ": " + s);
			}
			return v;
		}

		public void DrawSeb(Graphics g, float x, float y, int index)
		{
			seb[index].Draw(g, x, y, img, -1);
		}

		public void DrawSeb(Graphics g, float x, float y, int index, int frame)
		{
			seb[index].DrawFrame(g, x, y, img, frame, -1);
		}

		public void DrawSebAnchor(Graphics g, float x, float y, int index, int frame, int anchor)
		{
			seb[index].DrawFrame(g, x, y, img, frame, anchor);
		}

		public void Dispose()
		{
			foreach (Image i in img) {
				i.Dispose();
			}
			img = new Image[0];
			seb = new SpriteSet[0];
		}
	}
}
