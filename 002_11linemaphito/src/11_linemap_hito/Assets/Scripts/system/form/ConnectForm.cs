#pragma warning disable 1591

namespace system.form
{
    using bririlin.unity.ui;

    /// <summary>
    /// 通信中の表示
    /// </summary>
    public class ConnectForm
    {
        /// <summary>
        /// 240x240 の枠の中央に「通信中」を描く
        /// </summary>
        public static void DrawConnect(Graphics g)
        {
            main.AppData.GetInstance().DrawConnecting(g, 120, 120);
        }
    }
}
