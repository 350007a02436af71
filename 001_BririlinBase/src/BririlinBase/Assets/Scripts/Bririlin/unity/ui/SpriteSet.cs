using System;
using System.Collections.Generic;

namespace bririlin.unity.ui
{
	/// <summary>
	/// スプライトの連番 (ResourceManager.seb の要素)。各フレームは部品の並び
	/// 部品: [0]未使用 [1]画像番号 [2]X [3]Y [4]W [5]H [6]基準点からのX [7]基準点からのY
	/// </summary>
	public class SpriteSet
	{
		public const int PART_SIZE = 8;

		private readonly int[][][] frames_;
		private int frame_;

		public SpriteSet(int[][][] frames)
		{
			frames_ = frames;
		}

		public int GetMaxFrame()
		{
			return frames_.Length;
		}

		/// <summary>
		/// アニメーションを1コマ進める
		/// </summary>
		public void Frame()
		{
			frame_ = (frame_ + 1) % frames_.Length;
		}

		public int[] GetSprite(int frame, int part)
		{
			return frames_[frame][part];
		}

		public void Draw(Graphics g, float x, float y, Image[] img, int anchor)
		{
			DrawFrame(g, x, y, img, frame_, anchor);
		}

		/// <summary>
		/// frame を (x, y) に描く。anchor -1 はスプライトの基準点、他は部品全体の外枠に合わせる
		/// (ResourceManager.HCENTER/RIGHT, VCENTER/BOTTOM、ほかは左上)
		/// </summary>
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int anchor)
		{
			int[][] parts = frames_[frame];
			float dx = 0;
			float dy = 0;
			if (anchor != -1) {
				int l = int.MaxValue, t = int.MaxValue, r = int.MinValue, b = int.MinValue;
				foreach (int[] p in parts) {
					l = Math.Min(l, p[6]);
					t = Math.Min(t, p[7]);
					r = Math.Max(r, p[6] + p[4]);
					b = Math.Max(b, p[7] + p[5]);
				}
				dx = -l;
				dy = -t;
				if ((anchor & ResourceManager.HCENTER) != 0) {
					dx -= (r - l) / 2F;
				} else if ((anchor & ResourceManager.RIGHT) != 0) {
					dx -= r - l;
				}
				if ((anchor & ResourceManager.VCENTER) != 0) {
					dy -= (b - t) / 2F;
				} else if ((anchor & ResourceManager.BOTTOM) != 0) {
					dy -= b - t;
				}
			}
			foreach (int[] p in parts) {
				g.DrawSprite(img[p[1]], x, y, x + dx + p[6], y + dy + p[7], p[2], p[3], p[4], p[5]);
			}
		}
	}
}
