#pragma warning disable 1591

namespace system.friend
{
    /// <summary>
    /// FriendData: 紹介メール
    /// </summary>
    public partial class FriendData
    {
        /// <summary>
        /// メーラーを開く
        /// </summary>
        public static void ActionSendMail(string subject, string text)
        {
            native.AppPlugin.LaunchMailer(subject, text);
        }
    }
}
