/*
 * Keeps an in-memory list of JJDownInfo records mirrored to a UTF-8 JSON file at
 * PublicConfig.DownInfoPath. Reading DownListInfoList loads the file when the list is empty. Set
 * and Del edit the list under objlock and rewrite the whole file after each change. Both do
 * nothing while Start is false, the value the static constructor gives it.
 */
using Mode;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Common
{
    public static class DownListInfo
    {
        /// <summary>
        /// Gate for Set and Del: while false, changes are neither kept in the list nor saved.
        /// </summary>
        public static bool Start = false;
        private static List<JJDownInfo> infos;
        public static List<JJDownInfo> DownListInfoList
        {
            get
            {
                // An empty list triggers a reload, so while the file is missing or holds no
                // entries, each read tries the file again.
                if (DownListInfo.infos.Count == 0)
                {
                    InitDownList();
                }
                return DownListInfo.infos;
            }
        }

        /// <summary>
        /// 仅供初始化调用
        /// </summary>
        private static void InitDownList()
        {
            // Any read or parse failure is swallowed, leaving the previous list in place.
            try
            {
                if (!File.Exists(PublicConfig.DownInfoPath))
                { return; }
                string str = File.ReadAllText(PublicConfig.DownInfoPath, Encoding.UTF8);

                List<JJDownInfo> infos = JsonToDictionary.JsonToObject<List<JJDownInfo>>(str);
                // When deserialization yields null, an empty list is stored instead so later Count
                // and FindIndex calls on it don't throw.
                if (infos == null)
                {
                    infos = new List<JJDownInfo>();
                }
                DownListInfo.infos = infos;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 添加任务信息
        /// </summary>
        /// <param name="Info"></param>
        public static void Set(JJDownInfo Info)
        {
            if (!Start) { return; }
            lock (objlock)
            {
                // Entries match when their Pinfo serializes to identical JSON text, and only the
                // first match is replaced.
                var index = DownListInfo.infos.FindIndex(o =>
                   JsonToDictionary.ObjectToJson(o.Pinfo) == JsonToDictionary.ObjectToJson(Info.Pinfo));
                if (index >= 0)
                {
                    infos[index] = Info;
                }
                else
                {
                    DownListInfo.infos.Add(Info);
                }
                // Saved under the lock, so no other thread changes the list while it is written.
                SaveInfoToFile();
            }
        }

        /// <summary>
        /// 删除任务信息
        /// </summary>
        /// <param name="Info"></param>
        public static void Del(JJDownInfo Info)
        {
            if (!Start) { return; }
            lock (objlock)
            {
                try
                {
                    var index = DownListInfo.infos.FindIndex(o =>
                     JsonToDictionary.ObjectToJson(o.Pinfo) == JsonToDictionary.ObjectToJson(Info.Pinfo));
                    if (index >= 0)
                    {
                        DownListInfo.infos.RemoveAt(index);
                        // The file is rewritten only when an entry was actually removed.
                        SaveInfoToFile();
                    }
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// 数据保存到文件
        /// </summary>
        static void SaveInfoToFile()
        {
            try
            {
                // The whole list is serialized on each save. A failed write is ignored, and the
                // in-memory list keeps the change.
                string json = JsonToDictionary.ObjectToJson(DownListInfo.infos);
                File.WriteAllText(PublicConfig.DownInfoPath, json, Encoding.UTF8);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shared by Set and Del so their list edits and file writes don't interleave.
        /// </summary>
        static readonly object objlock = new object();

        static DownListInfo()
        {

            Start = false;
            infos = new List<JJDownInfo>();
        }

    }
}
