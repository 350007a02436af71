#pragma warning disable 1591

namespace system.form
{
    using bririlin.unity.ui;
    using bririlin.unity.util;

    /// <summary>
    /// 通信中の表示
    /// </summary>
    public class ConnectForm
    {
        /// <summary>
        /// 240x240 の枠の中央に「通信中」と点の動きを描く
        /// </summary>
        public static void DrawConnect(Graphics g)
        {
            int dots = (int)(java.lang.JSystem.CurrentTimeMillis() / 250 % 4);
            g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
            g.FillRect(60, 108, 120, 24);
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            g.DrawString(BririlinText.LT("通信中") + new string('.', dots), 120, 120, 34);
        }
    }
}
