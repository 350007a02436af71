#pragma warning disable 1591

namespace system.friend
{
    using bririlin.unity.util;

    /// <summary>
    /// フレンド (または申請してきたユーザー)
    /// </summary>
    public class Friend
    {
        public SecureString friendId_;

        public SecureString name_;

        /// <summary>
        /// 3: フレンド, 1: こちらへの申請, 0: どちらでもない
        /// </summary>
        public SecureInt state_;

        public Friend(string friendId, string name, int state)
        {
            friendId_ = SecureString.ValueOf(friendId);
            name_ = SecureString.ValueOf(name);
            state_ = new SecureInt(state);
        }
    }
}
