namespace surface
{
    using bririlin.unity.surface;
    using bririlin.unity.ui;

    /// <summary>
    /// ゲーム画面: 論理座標 (幅 GAME_WIDTH) の大きさと、描画中に登録するタッチ部品
    /// </summary>
    public class GameView
    {
        public const int GAME_WIDTH = 240;

        private static GameView instance_;

        private Graphics windowGraphics_;
        private int[] windowOrigin_ = new int[2];
        private int windowColor_;

        public static GameView GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new GameView();
            }
            return instance_;
        }

        public int GetGameWidth()
        {
            return GAME_WIDTH;
        }

        /// <summary>
        /// 画面の縦横比に合わせた論理座標の高さ (下端のソフトキーの帯を除く)
        /// </summary>
        public int GetGameHeight()
        {
            return UnityEngine.Screen.height * GAME_WIDTH / UnityEngine.Screen.width - Canvas.SOFT_LABEL_HEIGHT;
        }

        /// <summary>
        /// 指が画面に触れているか
        /// </summary>
        public bool IsTouch()
        {
            return TouchManager.IsTouch();
        }

        /// <summary>
        /// id と value のタッチ部品が押されているか
        /// </summary>
        public bool CheckTouch(int id, int value)
        {
            return TouchManager.CheckTouch(id, value);
        }

        /// <summary>
        /// ウィンドウの描画を始める: EndWindow で原点と色を元に戻す
        /// </summary>
        public void BeginWindow(Graphics g)
        {
            windowGraphics_ = g;
            windowOrigin_[0] = g.GetOriginX();
            windowOrigin_[1] = g.GetOriginY();
            windowColor_ = g.GetColor();
        }

        public void EndWindow()
        {
            windowGraphics_.SetOrigin(windowOrigin_[0], windowOrigin_[1]);
            windowGraphics_.SetColor(windowColor_);
            windowGraphics_ = null;
        }

        public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value)
        {
            AddTouch(g, id, x, y, w, h, value, null);
        }

        /// <summary>
        /// g の原点と拡大を通した矩形でタッチ部品を登録する
        /// </summary>
        public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option)
        {
            int[] r = g.ToScreenRect(x, y, w, h);
            TouchManager.Add(id, value, r[0], r[1], r[2], r[3], option);
        }

        /// <summary>
        /// 画面全体のタッチ部品
        /// </summary>
        public static void AddTouch(int id, int value)
        {
            TouchManager.Add(id, value, 0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height, null);
        }

        public static void AddTouch(int id)
        {
            AddTouch(id, 0);
        }

        public static void AddTouch(int id, TouchOption option)
        {
            TouchManager.Add(id, 0, 0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height, option);
        }
    }
}
