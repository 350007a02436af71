#pragma warning disable 1591

namespace system.panel
{
    /// <summary>
    /// 文字入力パネル (端末の文字入力)
    /// </summary>
    public class InputPanel : kfw.panel.MainPanel
    {
        /// <summary>
        /// 入力の種類: 数字と英字
        /// </summary>
        public const int TYPE_NUMBER_ALPHABET = 1;

        public InputPanel(string label, string defaultText, int maxLength, int type, string itemName) : base(label, defaultText, maxLength, type, itemName)
        {
        }

        /// <summary>
        /// 入力欄の項目名
        /// </summary>
        public void SetItemName(string itemName)
        {
            itemName_ = itemName;
        }
    }
}
