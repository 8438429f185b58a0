using System.Collections.Generic;

namespace Common.lang
{
    /// <summary>
    /// 英语
    /// </summary>
    public static class En_us
    {
        public static Dictionary<string, string> Default = new Dictionary<string, string>() {
{"DiskSpaceNotEnough", "Not enough disk space"}
        };
    }
}
