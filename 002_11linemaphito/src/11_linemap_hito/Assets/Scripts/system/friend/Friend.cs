#pragma warning disable 1591

namespace system.friend
{
    using bririlin.unity.util;

    /// <summary>
    /// フレンド (または申請してきたユーザー)
    /// </summary>
    public class Friend
    {
        /// <summary>
        /// フレンド登録済み
        /// </summary>
        public const int STATE_FRIEND = 3;

        public SecureString friendId_;

        public SecureString name_;

        public SecureInt state_;

        public Friend(string friendId, string name, int state)
        {
            friendId_ = SecureString.ValueOf(friendId);
            name_ = SecureString.ValueOf(name);
            state_ = new SecureInt(state);
        }
    }
}
