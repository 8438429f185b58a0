using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 拼音转地区名
    /// </summary>
    public static class PinYinConverter
    {
        static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            {"neimenggu", "内蒙古"},
            {"xinjiang", "新疆"},
            {"xizang", "西藏"},
            {"ningxia", "宁夏"}
        };

        public static string Get(string pinyin)
        {
            // Lookup is case-sensitive; an unknown key yields an empty string, while a null key
            // throws.
            return Names.ContainsKey(pinyin) ? Names[pinyin] : "";
        }
    }
}
