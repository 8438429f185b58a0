/*
 * Keeps a most-recent-first list of history keys, capped at 100, beside a key-to-value dictionary
 * in PublicVar, and writes both to two files after each change. AddHistory builds a key from type
 * and av, stores or overwrites its value, moves the key to the front of the list and trims the
 * last key when the list grows past 100. The delete methods remove entries, and every change ends
 * in SaveHistory so the files follow the in-memory state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Common
{
    public static class History
    {
        /// <summary>
        /// 添加历史记录(如果已存在,则更新历史记录)
        /// </summary>
        /// <param name="av"></param>
        /// <param name="type"></param>
        /// <param name="value"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddHistory(int av, string type, string value)
        {
            var isNew = false;
            var hasValue = false;
            var remove = false;
            var tooMany = false;
            string oldest = null;
            try
            {
                // The same type and av always give the same key, so adding again replaces the
                // earlier value instead of creating a second entry.
                string key = string.Format(GetString(294), type, av);
                isNew = !PublicVar.Histroy.ContainsKey(key);

                if (isNew)
                {
                    PublicVar.Histroy.Add(key, value);
                }
                else
                {
                    PublicVar.Histroy[key] = value;
                }

                // Remove deletes only the first match, so it repeats until no copy is left;
                // inserting at index 0 then leaves exactly one copy, at the front.
                do
                {
                    remove = PublicVar.HistroyList.Remove(key);
                }
                while (remove);

                PublicVar.HistroyList.Insert(0, key);

                hasValue = PublicVar.HistroyList.Contains(value);
                if (hasValue)
                {
                    PublicVar.HistroyList.Remove(value);
                }

                // A list of 100 keys that gains a new one holds 101, so the key at index 100, the
                // least recently added, is removed from both collections and the count returns to
                // 100.
                tooMany = PublicVar.HistroyList.Count > 100;
                if (tooMany)
                {
                    oldest = PublicVar.HistroyList[PublicVar.HistroyList.Count - 1];
                    PublicVar.Histroy.Remove(oldest);
                    PublicVar.HistroyList.Remove(oldest);
                }

                SaveHistory();

            }
            catch
            {

            }
        }


        /// <summary>
        /// 删除所有历史记录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteAllHistory()
        {
            PublicVar.Histroy.Clear();
            PublicVar.HistroyList.Clear();
            SaveHistory();
        }

        /// <summary>
        /// 删除指定历史记录
        /// </summary>
        /// <param name="Key"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteHistory(string Key)
        {
            // Unlike AddHistory, this has no catch, so exceptions from the collections reach the
            // caller.
            PublicVar.Histroy.Remove(Key);

            PublicVar.HistroyList.Remove(Key);

            SaveHistory();
        }

        /// <summary>
        /// 保存历史记录到文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveHistory()
        {
            try
            {

                // The two writes are separate, so if the second fails after the first succeeds,
                // the catch hides it and the files can disagree.
                string json = JsonToDictionary.ObjectToJson(PublicVar.Histroy);

                File.WriteAllText(PublicConfig.HistoryPath, json, Encoding.UTF8);

                json = JsonToDictionary.ObjectToJson(PublicVar.HistroyList);

                File.WriteAllText(PublicConfig.HistoryListPath, json, Encoding.UTF8);

            }
            catch
            {

            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int id)
        {
            return (string)PublicStaticDefine.Lib.dLZ1jsAQY6(id);
        }
    }
}
