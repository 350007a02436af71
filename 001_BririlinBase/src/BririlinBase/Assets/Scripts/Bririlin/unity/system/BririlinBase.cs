using UnityEngine;

namespace bririlin.unity.system
{
	/// <summary>
	/// フレームワークの起動クラス (Unity が生成し、Awake, Start, Update を呼ぶ)
	/// </summary>
	public partial class BririlinBase : MonoBehaviour
	{
		protected static BririlinBase instance_;

		/// <summary>起動処理 (Start) が済んだか</summary>
		protected bool isStart_;

		void Awake()
		{
			instance_ = this;
		}

		public static BririlinBase GetInstance()
		{
			return instance_;
		}

		public bool IsStart()
		{
			return isStart_;
		}
	}
}
