using bririlin.unity.ui;
using main;

namespace game {

	/// <summary>
	/// 飛んでいる機体 (タイトルのデモで使う)
	/// </summary>
	public class Fighter {
		private const int BODY_W = 48;		// 等倍の機体の幅
		private const int BODY_H = 16;		// 等倍の機体の高さ

		public int scale_ = 100;			//!< 表示倍率 (%)
		public float x_;
		public float h_;					//!< 高度
		public float speed_;
		public int rotate_;					//!< 機首の角度 (度)
		public bool shadow_;				//!< 影を出す

		public Airplane airplane_;

		private int dir_;					// 0: 右向き 1: 左向き
		private bool vapour_;

		public void Init (int side, Airplane airplane, int level, data.Character pilot, int slot, int hp, int hpMax, bool enemy, int formation)
		{
			airplane_ = airplane;
			scale_ = 100;
			dir_ = 0;
			rotate_ = GetBaseRotate ();
		}

		/// <param name="y">奥行き (タイトルの描画は x と高度だけ)</param>
		public void SetPosition (float x, float y, float h)
		{
			x_ = x;
			h_ = h;
		}

		public void SetVapour (bool vapour)
		{
			vapour_ = vapour;
		}

		/// <param name="dir">0: 右向き 1: 左向き</param>
		public void SetDirection (int dir)
		{
			dir_ = dir;
		}

		/// <summary>
		/// 向きに応じた水平の角度
		/// </summary>
		public int GetBaseRotate ()
		{
			return dir_ == 0 ? 0 : 180;
		}

		/// <summary>
		/// 位置に対する描画範囲
		/// </summary>
		/// <returns>左へのずれ, 上へのずれ, 幅, 高さ</returns>
		public int[] GetRenderRect ()
		{
			int w = BODY_W * scale_ / 100;
			int h = BODY_H * scale_ / 100;
			return new int[] { w / 2, h / 2, w, h };
		}

		public void Update ()
		{
			x_ += (dir_ == 0) ? speed_ : -speed_;
			if (vapour_ && scale_ >= 100) {
				int[] rect = GetRenderRect ();
				AppData.GetInstance ().AddVapour (x_ + ((dir_ == 0) ? -rect [0] : rect [0]), h_);
			}
		}

		/// <summary>
		/// Zソートに機体を加える
		/// </summary>
		/// <param name="offsetX">画面へのずれ</param>
		/// <param name="baseY">高度0の画面のy</param>
		public void Render (int offsetX, int baseY)
		{
			int[] rect = GetRenderRect ();
			int x = (int)x_ + offsetX;
			int y = baseY - (int)h_;
			float rad = rotate_ * (float)System.Math.PI / 180F;
			int dx = (int)(System.Math.Cos (rad) * rect [0]);
			int dy = -(int)(System.Math.Sin (rad) * rect [0]);
			AppData.GetInstance ().AddZSortObject (0, y, (g) => {
				// 胴体と翼
				g.SetColor (90, 90, 110);
				g.DrawLine (x - dx, y - dy, x + dx, y + dy, System.Math.Max (1F, rect [3] / 3F));
				g.SetColor (150, 150, 170);
				g.FillRect (x - rect [2] / 8, y - rect [1], rect [2] / 4, rect [3]);
			});
		}
	}
}
