#pragma warning disable 1591

namespace system.friend
{
    using System;
    using bririlin.common.cfg;
    using bririlin.unity.io;
    using bririlin.unity.util;
    using java.util;
    using system.form;

    /// <summary>
    /// フレンドシステム: 自分の登録情報とフレンド一覧, 開く画面と紹介メール. Cgi* はゲームサーバーへ問い合わせる (失敗は例外, サーバーのテキストは Http に残る)
    /// </summary>
    public class FriendData
    {
        /// <summary>
        /// フレンド情報を保存するレコード (store 0)
        /// </summary>
        public const int RECORD_FRIEND = 7;

        // friSave_.strs: ニックネーム, フレンドID
        public const int S_NAME = 0;
        public const int S_ID = 1;

        // friSave_.ints: [0] フラグ (1: フレンドの説明を見た), [1] サーバーに登録する値 (分)
        private static readonly int[] defFriendI_ = new int[2];
        private static readonly string[] defFriendS_ = new string[] { string.Empty, string.Empty };

        /// <summary>
        /// 登録できるフレンドの最大数 (サーバーの一覧で更新)
        /// </summary>
        public int FRIEND_MAX = 20;

        /// <summary>
        /// 新しいフレンド1人あたりのボーナス
        /// </summary>
        public int PLAY_NEW_FRIEND_BONUS = 500;

        public SecureProperty friSave_;

        public SecureInt previousUpdateMinute_ = new SecureInt(-1);

        public Vector friendList_ = new Vector();

        public Vector applyList_ = new Vector();

        public Vector newFriendList_ = new Vector();

        public bool alreadyCheckNewFriendBonus_;

        private Friend randomFriend_;

        public static FriendData GetInstance()
        {
            return MyFriend.GetInstance();
        }

        protected FriendData()
        {
            friSave_ = NewSave();
            try
            {
                byte[] data = RecordStore.ReadRecord(0, RECORD_FRIEND);
                if (data != null && data.Length > 0)
                {
                    friSave_.Load(data);
                }
            }
            catch (Exception e)
            {
                if (Config.PRINT)
                    Log.Info(e);
                friSave_ = NewSave();
            }
        }

        private static SecureProperty NewSave()
        {
            return new SecureProperty(0, defFriendI_, new long[0], defFriendS_, 0);
        }

        /// <summary>
        /// フレンド情報を保存する
        /// </summary>
        public void Save()
        {
            RecordStore.WriteRecord(0, RECORD_FRIEND, friSave_.Save());
        }

        /// <summary>
        /// 登録名に使えない文字 (制御文字, 表示できない文字, 書式の記号) がないか
        /// </summary>
        public static bool IsEffectiveRegistName(string name)
        {
            foreach (char c in name)
            {
                if (char.IsControl(c) || char.IsSurrogate(c) || "<>|&".IndexOf(c) != -1)
                {
                    return false;
                }
            }
            return true;
        }

        public string GetFriendID()
        {
            return friSave_.strs[S_ID].ToString();
        }

        public void SetFriendName(string name)
        {
            friSave_.strs[S_NAME] = SecureString.ValueOf(name);
        }

        public bool ExistRandomFriend()
        {
            return randomFriend_ != null;
        }

        public Friend GetRandomFriend()
        {
            return randomFriend_;
        }

        /// <summary>
        /// 申請が来ているか、ボーナスがまだの新しいフレンドがいるか
        /// </summary>
        public bool IsFriendDataUpdated()
        {
            return applyList_.Size() > 0 || (newFriendList_.Size() > 0 && !alreadyCheckNewFriendBonus_);
        }

        private static string Q(string value)
        {
            return Uri.EscapeDataString(value);
        }

        private static Friend ParseFriend(string line)
        {
            string[] f = line.Split('\t');
            return new Friend(f[1], Uri.UnescapeDataString(f[2]), int.Parse(f[3]));
        }

        /// <summary>
        /// 自分を登録する (初回はIDが割り当てられる). name が null なら名前は変えず、minute が -1 なら値は変えない
        /// </summary>
        public void CgiRegistFriend(string name, long minute)
        {
            string query = "id=" + Q(GetFriendID()) + "&minute=" + minute;
            if (name != null)
            {
                query += "&name=" + Q(name);
            }
            friSave_.strs[S_ID] = SecureString.ValueOf(Http.Call(BririlinService.Url("friend/regist", query), null)[0]);
        }

        /// <summary>
        /// フレンド一覧、申請一覧、新しいフレンド、おすすめのユーザーを取得する
        /// </summary>
        public void RefreshFriendList()
        {
            string[] ret = Http.Call(BririlinService.Url("friend/list", "id=" + Q(GetFriendID())), null);
            Vector friends = new Vector();
            Vector applies = new Vector();
            Friend random = null;
            foreach (string line in ret)
            {
                if (line.StartsWith("max\t"))
                {
                    FRIEND_MAX = int.Parse(line.Substring(4));
                }
                else if (line.StartsWith("friend\t"))
                {
                    friends.Add(ParseFriend(line));
                }
                else if (line.StartsWith("apply\t"))
                {
                    applies.Add(ParseFriend(line));
                }
                else if (line.StartsWith("new\t"))
                {
                    newFriendList_.Add(ParseFriend(line));
                    alreadyCheckNewFriendBonus_ = false;
                }
                else if (line.StartsWith("random\t"))
                {
                    random = ParseFriend(line);
                }
            }
            friendList_ = friends;
            applyList_ = applies;
            randomFriend_ = random;
        }

        public Friend CgiSearchFriend(string friendId)
        {
            return ParseFriend(Http.Call(BririlinService.Url("friend/search", "id=" + Q(GetFriendID()) + "&target=" + Q(friendId)), null)[0]);
        }

        public void CgiApplyFriend(string friendId)
        {
            Http.Call(BririlinService.Url("friend/apply", "id=" + Q(GetFriendID()) + "&target=" + Q(friendId)), null);
        }

        public void CgiApproveFriend(string friendId)
        {
            Http.Call(BririlinService.Url("friend/approve", "id=" + Q(GetFriendID()) + "&target=" + Q(friendId)), null);
        }

        /// <summary>
        /// 申請を拒否する、またはフレンドを削除する
        /// </summary>
        public void CgiRefuseFriend(string friendId)
        {
            Http.Call(BririlinService.Url("friend/refuse", "id=" + Q(GetFriendID()) + "&target=" + Q(friendId)), null);
        }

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

        /// <summary>
        /// メーラーを開く
        /// </summary>
        public static void ActionSendMail(string subject, string text)
        {
            native.AppPlugin.LaunchMailer(subject, text);
        }
    }
}
