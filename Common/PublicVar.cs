using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Mode;

namespace Common
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public static class PublicVar
    {
        public static Random Random = new Random();
        public static bool IsExit = false; //程序是否退出
        /// <summary>
        /// These fields are loaded from disk the first time PublicVar is touched. A missing file
        /// gives an empty collection.
        /// </summary>
        public static Dictionary<string, string> Histroy = ReadJsonFile<Dictionary<string, string>>(PublicConfig.HistoryPath); //下载记录
        public static List<string> HistroyList = ReadJsonFile<List<string>>(PublicConfig.HistoryListPath); //下载记录顺序
        public static Dictionary<int, string> ParseType = new Dictionary<int, string>(); //解析方式
        public static BiliUserInfo UserInfo = new BiliUserInfo(); //用户信息
        public static long DownLength = 0; //全局累计下载长度

        /// <summary>
        /// 读取 History.SaveHistory 保存的文件，没有时为空
        /// </summary>
        static T ReadJsonFile<T>(string path) where T : new()
        {
            // The fallback is new T(), so when no file exists a caller gets an empty collection
            // and never null.
            return File.Exists(path) ? JsonToDictionary.JsonToObject<T>(File.ReadAllText(path, Encoding.UTF8)) : new T();
        }
    }
}
