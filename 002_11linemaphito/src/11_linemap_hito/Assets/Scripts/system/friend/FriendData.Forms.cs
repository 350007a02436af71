#pragma warning disable 1591

namespace system.friend
{
    using system.form;

    /// <summary>
    /// FriendData: フレンドの画面
    /// </summary>
    public partial class FriendData
    {
        /// <summary>
        /// フレンドメニューで開く画面: 登録前はニックネームの入力、登録後はフレンド一覧
        /// </summary>
        public bririlin.unity.form.FormBase GetCurrentForm()
        {
            return new FriendForm(MyFriend.GetInstance().CheckRegistFriend() ? FriendForm.TYPE_FRIEND_LIST : FriendForm.TYPE_INPUT_NAME);
        }

        /// <summary>
        /// そのユーザーに申請する画面
        /// </summary>
        public bririlin.unity.form.FormBase GetCurrentForm(Friend friend)
        {
            var form = new FriendForm(FriendForm.TYPE_APPLY);
            form.friend_ = friend;
            return form;
        }
    }
}
