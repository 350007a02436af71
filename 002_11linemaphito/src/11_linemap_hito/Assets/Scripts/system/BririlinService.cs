#pragma warning disable 1591

namespace system
{
    using System;
    using System.Text;
    using bririlin.common.cfg;
    using bririlin.unity.io;
    using main;

    /// <summary>
    /// ブリリンのサービス: ゲームサーバーとの通信 (ゲームデータ, データ移行) と再起動. ゲームのセーブにはサービスのデータ (DI_BRIRILIN) が入る
    /// </summary>
    public class BririlinService
    {
        private static readonly BririlinService instance_ = new BririlinService();

        private byte[] gameData_ = new byte[0];

        public static BririlinService GetInstance()
        {
            return instance_;
        }

        /// <summary>
        /// ゲームのセーブから: サービスのデータ
        /// </summary>
        public void LoadGame(byte[] data)
        {
            gameData_ = data ?? new byte[0];
        }

        /// <summary>
        /// ゲームのセーブへ
        /// </summary>
        public byte[] SaveGame()
        {
            return gameData_;
        }

        internal static string Url(string route, string query)
        {
            return Config.URL_PHP + route + (query == null ? string.Empty : "?" + query);
        }

        public GameDataRecord[] ConnectGameData(string table, GameDataRecord[] records)
        {
            StringBuilder body = new StringBuilder();
            foreach (GameDataRecord record in records)
            {
                body.Append(record.ToRequest()).Append('\n');
            }
            string[] ret = Http.Call(Url("gamedata", "table=" + Uri.EscapeDataString(table)), Encoding.UTF8.GetBytes(body.ToString()));
            for (int i = 0; i < records.Length; i++)
            {
                records[i].FromAnswer(ret[i]);
            }
            return records;
        }

        public GameDataRecord ConnectGameData(string table, GameDataRecord record)
        {
            return ConnectGameData(table, new GameDataRecord[] { record })[0];
        }

        /// <summary>
        /// 移行データを預け、データコードを受け取る
        /// </summary>
        public string ConnectMigrationStart(byte[] data)
        {
            return Http.Call(Url("migration/start", null), data)[0];
        }

        /// <summary>
        /// データコードで預けられたデータを受け取る
        /// </summary>
        public byte[] ConnectMigrationRead(string code)
        {
            return Convert.FromBase64String(Http.Call(Url("migration/read", "code=" + Uri.EscapeDataString(code)), null)[0]);
        }

        /// <summary>
        /// 受け取りが済んだことを知らせる (移行元は MIG_READ になる)
        /// </summary>
        public void ConnectMigrationComplete(string code)
        {
            Http.Call(Url("migration/complete", "code=" + Uri.EscapeDataString(code)), null);
        }

        /// <summary>
        /// データコードの状態 (AppData.MIG_*)
        /// </summary>
        public int ConnectMigrationState(string code)
        {
            return ToMigrationState(Http.Call(Url("migration/state", "code=" + Uri.EscapeDataString(code)), null)[0]);
        }

        /// <summary>
        /// 移行を中止し、状態 (AppData.MIG_*) を返す
        /// </summary>
        public int ConnectMigrationCancel(string code)
        {
            return ToMigrationState(Http.Call(Url("migration/cancel", "code=" + Uri.EscapeDataString(code)), null)[0]);
        }

        private static int ToMigrationState(string state)
        {
            if (state == "start")
            {
                return AppData.MIG_START;
            }
            if (state == "read")
            {
                return AppData.MIG_READ;
            }
            return AppData.MIG_NONE;
        }

        /// <summary>
        /// アプリを起動し直した状態にする (読み込んだゲームとサービスのデータを捨て、起動を数える). この後タイトルが起動フォームへ移る
        /// </summary>
        public void Reboot()
        {
            gameData_ = new byte[0];
            AppData apdat = AppData.GetInstance();
            apdat.startCount_ = CountStart();
            apdat.AllInit();
        }

        /// <summary>
        /// 起動回数
        /// </summary>
        public int GetStartCount()
        {
            return AppData.GetInstance().startCount_;
        }

        /// <summary>
        /// 起動を1回数え、今までの起動回数 (今回を含む) を返す
        /// </summary>
        internal static int CountStart()
        {
            int count = int.Parse(UnityEngine.PlayerPrefs.GetString("startCount", "0")) + 1;
            UnityEngine.PlayerPrefs.SetString("startCount", count.ToString());
            UnityEngine.PlayerPrefs.Save();
            return count;
        }
    }
}
