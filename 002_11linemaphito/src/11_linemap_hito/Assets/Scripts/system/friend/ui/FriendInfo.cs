#pragma warning disable 1591

namespace system.friend.ui
{
    using data;
    using main;

    /// <summary>
    /// フレンドのゲームデータ (サーバーから取得したもの)
    /// </summary>
    public class FriendInfo
    {
        public int FriendId;

        public int Rank = -1;

        public long Playoint;

        public int Stage;

        public long Timestamp;

        public Character Leader;

        public bool ArenaExist_;

        public int ArenaScore_;

        public long ArenaDefensed_;

        public int ArenaCharaCode_;

        public int ArenaPlaneCode_;

        public FriendInfo(int friendId)
        {
            FriendId = friendId;
        }

        /// <summary>
        /// 進んでいるステージのエリア
        /// </summary>
        public AreaData GetArea()
        {
            foreach (AreaData area in AppData.GetInstance().areaData_)
            {
                if (area != null && area.stages_ != null && System.Array.IndexOf(area.stages_, Stage) != -1)
                {
                    return area;
                }
            }
            return null;
        }
    }
}
