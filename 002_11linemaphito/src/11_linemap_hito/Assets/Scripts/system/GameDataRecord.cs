#pragma warning disable 1591

namespace system
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ゲームデータの1行 (問い合わせる列と、サーバーから返った値)
    /// </summary>
    public class GameDataRecord
    {
        private int friendId_;

        private int slot_;

        /// <summary>
        /// true: 問い合わせた列が全て揃っている行だけを存在とする
        /// </summary>
        private bool required_;

        private List<string> columns_ = new List<string>();

        private Dictionary<string, string> values_ = new Dictionary<string, string>();

        private bool exist_;

        public GameDataRecord(int friendId, int slot, bool required)
        {
            friendId_ = friendId;
            slot_ = slot;
            required_ = required;
        }

        public void Add(string column)
        {
            columns_.Add(column);
        }

        public bool Exist()
        {
            return exist_;
        }

        public int GetFriendId()
        {
            return friendId_;
        }

        public string GetString(string column)
        {
            string value;
            return values_.TryGetValue(column, out value) ? value : null;
        }

        public int GetInteger(string column)
        {
            string value = GetString(column);
            return value == null ? 0 : int.Parse(value);
        }

        public long GetValue(string column)
        {
            string value = GetString(column);
            return value == null ? 0L : long.Parse(value);
        }

        /// <summary>
        /// 問い合わせの1行: friendId \t slot \t 列,列,...
        /// </summary>
        internal string ToRequest()
        {
            return friendId_ + "\t" + slot_ + "\t" + string.Join(",", columns_);
        }

        /// <summary>
        /// 応答の1行: friendId \t slot [\t 列=値 ...] (列がなければ行なし)
        /// </summary>
        internal void FromAnswer(string line)
        {
            string[] f = line.Split('\t');
            for (int i = 2; i < f.Length; i++)
            {
                int eq = f[i].IndexOf('=');
                values_[f[i].Substring(0, eq)] = Uri.UnescapeDataString(f[i].Substring(eq + 1));
            }
            exist_ = f.Length > 2;
            if (required_)
            {
                foreach (string column in columns_)
                {
                    if (!values_.ContainsKey(column))
                    {
                        exist_ = false;
                    }
                }
            }
        }
    }
}
