namespace Mode
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class BiliUserInfo
    {
        public int Mid { get; set; }
        public string UName { get; set; }
        public string Face { get; set; }
        public int Scores { get; set; }
        /// <summary>
        /// User.GetUserInfo sets Coins to -1 and Sign to empty. Its guest profile fills only UName.
        /// </summary>
        public int Coins { get; set; }
        public int BCoins { get; set; }
        public string Sign { get; set; }
        public int Level_Info_Next_EXP { get; set; }
        public int Level_Info_Current_Level { get; set; }
        public int Level_Info_Current_Min { get; set; }
        public int Level_Info_Current_EXP { get; set; }
        public int VipType { get; set; }
        public int VipStatus { get; set; }
        /// <summary>
        /// Holds vipStatus as text, duplicating VipStatus.
        /// </summary>
        public string UserStatus { get; set; }
    }
}
