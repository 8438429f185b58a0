namespace Mode
{
    /// <summary>
    /// 视频分P信息
    /// </summary>
    public class BiliPInfo
    {
        public int Av { get; set; }
        public int Cid { get; set; }
        /// <summary>
        /// Cid and Cids are set independently. Nothing here keeps Cid among Cids, and Cids defaults
        /// to null.
        /// </summary>
        public int[] Cids { get; set; }
        public string PName { get; set; }
        public string Name { get; set; }
        public string Provinces { get; set; }
        public double P { get; set; }
        public int Qu { get; set; }
        public bool IsMp4 { get; set; }
        public int AnimeCid { get; set; }
        public DownType Type { get; set; }
    }
}
