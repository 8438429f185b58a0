namespace Mode
{
    /// <summary>
    /// 视频分段下载地址
    /// </summary>
    public class DownInfoDurl
    {
        /// <summary>
        /// A plain int; nothing here checks it against list position or uniqueness.
        /// </summary>
        public int Order { get; set; }
        public long Length { get; set; }
        public long Size { get; set; }
        public bool VideoAndAudio { get; set; }
        public string[] Urls { get; set; }
    }
}
