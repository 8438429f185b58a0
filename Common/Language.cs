/*
 * Looks up display messages by key in one of several language tables, falling back to a configured
 * default language when the current one lacks the key. The static constructor fills the table map
 * with built-in defaults and sets the load flag; the first GetMsg call then runs ReloadLanguage,
 * which reads the saved language choice, merges JSON files from the language directory into the
 * tables and writes one language's table back to disk. Later lookups use only the in-memory
 * tables.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

using Common.lang;

namespace Common
{
    /// <summary>
    /// 语言化
    /// </summary>
    public static class Language
    {
        /// <summary>
        /// 语言对象
        /// </summary>
        private static Dictionary<string, string> zhCn;
        private static Dictionary<string, string> enUs;
        private static Dictionary<string, string> zhHk;
        private static Dictionary<string, string> jaJp;
        private static Dictionary<string, string> zhTw;

        /// <summary>
        /// Cleared at the start of ReloadLanguage, so the load runs once even if it fails part way.
        /// </summary>
        private static bool needLoad;

        /// <summary>
        /// 支持的语言集合
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> languages;
        /// <summary>
        /// 获取消息
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMsg(string Key)
        {
            bool noLanguage = false;
            string str = null;
            bool hasKey = false;
            try
            {
                if (needLoad)
                {
                    ReloadLanguage();
                }

                // The fallback language is the one configured in AppSettings, or this default
                // when none is configured.
                string fallback = ConfigurationManager.AppSettings[GetString(310)] ?? GetString(340);

                // A current language absent from the map leaves hasKey false and sends the lookup
                // to the fallback table; if that table lacks the key too, the indexer throws and
                // the catch returns an empty string.
                noLanguage = !languages.ContainsKey(PublicConfig.Language);
                if (!noLanguage)
                {
                    hasKey = languages[PublicConfig.Language].ContainsKey(Key);
                }

                if (hasKey)
                {
                    str = languages[PublicConfig.Language][Key].Replace(GetString(354), GetString(366));
                }
                else
                {
                    str = languages[fallback][Key].Replace(GetString(354), GetString(366));
                }
            }
            catch
            {
                str = "";
            }
            return str;
        }

        /// <summary>
        /// 重新读取语言文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReloadLanguage()
        {
            string json = null;
            try
            {

                needLoad = false;

                // The whole text of the saved file becomes the language name used for lookups.
                if (File.Exists(PublicConfig.LanguageSaveFile))
                {
                    PublicConfig.Language = File.ReadAllText(PublicConfig.LanguageSaveFile, Encoding.UTF8);
                }


                DirectoryInfo DirInfo = new DirectoryInfo(PublicConfig.LanguageDir);

                if (!DirInfo.Exists)
                {
                    DirInfo.Create();
                    // With no directory, it is only created; the built-in tables stay as they are
                    // and nothing is written back.
                    return;
                }

                foreach (FileInfo file in DirInfo.GetFiles())
                {
                    if (file.Extension.ToLower() != GetString(374) || file.Name == GetString(386))
                    {
                        continue;
                    }

                    // Each file has its own catch, so one unreadable or malformed file does not
                    // stop the rest.
                    try
                    {

                        string name = file.Name.Replace(file.Extension, "").ToLower();
                        string text = File.ReadAllText(file.FullName, Encoding.UTF8);

                        // A file for a known language can only override existing keys: merging a
                        // file with keys a and z into a table holding only a changes a and drops
                        // z. An unknown language name is added with the file's whole content.
                        if (languages.ContainsKey(name))
                        {
                            var table = JsonToDictionary.JsonToObject<Dictionary<string, string>>(text);
                            foreach (string key in table.Keys)
                            {
                                if (languages[name].ContainsKey(key))
                                {
                                    languages[name][key] = table[key];
                                }
                            }
                            continue;

                        }

                        languages.Add(name, JsonToDictionary.JsonToObject<Dictionary<string, string>>(text));
                    }
                    catch
                    {

                    }

                }


                // Only the language named by the same id as the default fallback is written back,
                // into the language directory under its own name, after one substring replacement
                // in its JSON.
                foreach (var language in languages.Keys)
                {
                    if (language != GetString(340))
                    {
                        continue;
                    }

                    json = JsonToDictionary.ObjectToJson(languages[language]);
                    json = json.Replace(GetString(408), GetString(416));
                    File.WriteAllText(string.Concat(PublicConfig.LanguageDir, GetString(428), language, GetString(374)), json, Encoding.UTF8);
                }
            }
            catch
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Language()
        {
            PublicStaticDefine.Lib.v08Jw6azV79JF();

            zhCn = Zh_cn.Default;

            zhHk = Zh_hk.Default;

            zhTw = Zh_tw.Default;

            enUs = En_us.Default;

            jaJp = Ja_jp.Default;

            languages = new Dictionary<string, Dictionary<string, string>>() {
            {GetString(340), zhCn},
            {GetString(434), zhHk},
            {GetString(448), zhTw},
            {GetString(462), enUs},
            {GetString(476), jaJp}};

            needLoad = true;
        }

        /// <summary>
        /// Returns the string resource for the id directly, with no language table or replacement
        /// involved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMsg(int id)
        {
            return GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int id)
        {
            return (string)PublicStaticDefine.Lib.dLZ1jsAQY6(id);
        }
    }
}
