namespace Common
{
    public static class PublicString
    {
        /// <summary>
        /// {0} is filled with the av number through string.Format.
        /// </summary>
        public static readonly string BilibiliVideoUrl = "https://www.bilibili.com/video/av{0}/"; //视频页地址，{0} = av
    }
}
