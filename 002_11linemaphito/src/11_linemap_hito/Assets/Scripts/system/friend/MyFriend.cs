#pragma warning disable 1591

namespace system.friend
{
    using bririlin.unity.util;
    using main;

    /// <summary>
    /// このゲームのフレンドシステム (紹介メールの文面, ボーナス)
    /// </summary>
    public class MyFriend : FriendData
    {
        public string INTRODUCTION_SUBJECT = BririlinText.LT("一緒に遊ぼう!");

        public string INTRODUCTION_TEXT = BririlinText.LT("フレンドになってね。\n私のフレンドIDは <0> です。");

        public string INTRODUCTION_APPLY_SUBJECT = BririlinText.LT("フレンド申請しました");

        public string INTRODUCTION_APPLY_TEXT = BririlinText.LT("フレンド申請を送りました。\nゲームのフレンド画面から承認してね。");

        public static new MyFriend GetInstance()
        {
            AppData apdat = AppData.GetInstance();
            lock (apdat)
            {
                if (apdat.myFriend_ == null)
                {
                    apdat.myFriend_ = new MyFriend();
                }
                return apdat.myFriend_;
            }
        }

        /// <summary>
        /// フレンドIDが登録済みか
        /// </summary>
        public bool CheckRegistFriend()
        {
            return GetFriendID().Length > 0;
        }

        /// <summary>
        /// ボーナスの所持金を渡す
        /// </summary>
        public void PlayBonus(int amount)
        {
            game.Item money = AppData.GetInstance().items_[data.ItemData.ID_MONEY];
            money.stock_ = (int)AppData.ClampMax((long)money.stock_ + amount, int.MaxValue);
        }
    }
}
