namespace Mode
{
    /// <summary>
    /// 下载任务信息
    /// </summary>
    public class JJDownInfo
    {
        public BiliPInfo Pinfo { get; set; }
        public DownType Type { get; set; }
        /// <summary>
        /// Two independent flags; nothing here makes Is1080P imply Have1080P.
        /// </summary>
        public bool Have1080P { get; set; }
        public bool Is1080P { get; set; }
    }
}
