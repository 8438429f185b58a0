using System.Collections.Generic;

namespace Mode
{
    /// <summary>
    /// 视频下载地址信息
    /// </summary>
    public class BiliDownInfo
    {
        public int CID { get; set; }
        /// <summary>
        /// Nothing here initialises Durls, so it stays null until assigned.
        /// </summary>
        public List<DownInfoDurl> Durls { get; set; }
        public bool IsMobile { get; set; }
        public bool Is1080P { get; set; }
    }
}
