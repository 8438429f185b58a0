namespace Mode.Bilibili
{
    public class BiliUpInfo
    {
        /// <summary>
        /// Only Data.Face is carried. Data stays null until it is set.
        /// </summary>
        public BiliUpInfo_Data Data { get; set; }

        public class BiliUpInfo_Data
        {
            public string Face { get; set; }
        }
    }
}
