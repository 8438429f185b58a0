/*
 * Loads a stored, AES-encrypted Bilibili cookie into the shared PublicConfig when constructed,
 * then uses it to fetch account data and build a BiliUserInfo. GetUserInfo calls the Bilibili nav
 * endpoint and a user-data endpoint under PublicConfig.HttpProt, merging both replies. Both the
 * instance IsLogin flag and PublicConfig.BilibiliIsLogin are set together on every outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mode;
using Common;

namespace Dal.bi
{
    public class User
    {
        /// <summary>
        /// Relative path appended to PublicConfig.HttpProt for the second request.
        /// </summary>
        private const string UserDataPath = "user/data";

        private const string DefaultUName = "Guest";

        /// <summary>
        /// Reflects only whether a non-empty cookie was loaded until GetUserInfo runs and
        /// overwrites it.
        /// </summary>
        public bool IsLogin = false;


        /// <summary>
        ///     构造方法，需要加载Cookie
        /// </summary>
        public User()
        {
            // With no cookie file, PublicConfig.BilibiliCookie keeps whatever value it had and
            // IsLogin stays false.
            if (!File.Exists(PublicConfig.BilibiliCookieFilePath))
            {
                return;
            }
            PublicConfig.BilibiliCookie = Common.Aes.Decrypt_AES(File.ReadAllText(PublicConfig.BilibiliCookieFilePath));
            IsLogin = PublicConfig.BilibiliCookie != string.Empty;
        }

        /// <summary>
        ///     获取用户信息
        /// </summary>
        /// <returns>用户信息实体</returns>
        public BiliUserInfo GetUserInfo()
        {
            BiliUserInfo biliUserInfo;
            int errCount = 0; // 处理错误次数
            //读取用户数据
            //接口 x / web - interface / nav
            //参数 NONE
            string url = "https://api.bilibili.com/x/web-interface/nav";
            // Retries only while the user-data reply reports isLogin false; success and exceptions
            // both leave the loop on the first pass.
            while (true)
            {
                try
                {
                    string json = Common.NewC.GET_HTTP(url, PublicConfig.BilibiliCookie, false);
                    Dictionary<string, object> accountInfo = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(json);
                    // Most profile fields come from this reply's data; bcoin balance and VIP
                    // fields come from the nav reply.
                    string userJson = Common.NewC.GET_HTTP(PublicConfig.HttpProt + UserDataPath, PublicConfig.BilibiliCookie, false);
                    Dictionary<string, object> userData = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(userJson);

                    Dictionary<string, object> data = userData["data"] as Dictionary<string, object>;
                    if (!(bool)data["isLogin"])
                    {
                        // Post-increment check: attempts one to four see errCount 0 to 3 and
                        // retry, so the fifth logged-out reply (errCount 4) returns the guest
                        // profile.
                        if (errCount++ > 3)
                        {
                            PublicConfig.BilibiliIsLogin = false;
                            IsLogin = false;
                            return new BiliUserInfo { UName = DefaultUName };
                        }
                        continue;
                    }

                    Dictionary<string, object> accountData = accountInfo["data"] as Dictionary<string, object>;
                    Dictionary<string, object> level_info = data["level_info"] as Dictionary<string, object>;
                    // Unlike the Convert calls, an unparsable next_exp yields 0 instead of
                    // throwing.
                    int.TryParse(level_info["next_exp"].ToString(), out int nextExp);
                    // Coins and Sign are not read from either reply; they are fixed at -1 and
                    // empty.
                    biliUserInfo = new BiliUserInfo
                    {
                        Mid = Convert.ToInt32(data[Resources.EvjfMw.aub]),
                        UName = data["uname"].ToString(),
                        Face = data["face"].ToString(),
                        Scores = Convert.ToInt32(data["money"]),
                        Coins = -1,
                        BCoins = Convert.ToInt32(accountData["bcoin_balance"]),
                        Sign = "",
                        Level_Info_Next_EXP = nextExp,
                        Level_Info_Current_Level = Convert.ToInt32(level_info["current_level"]),
                        Level_Info_Current_Min = Convert.ToInt32(level_info["current_min"]),
                        Level_Info_Current_EXP = Convert.ToInt32(level_info["current_exp"]),
                        VipType = Convert.ToInt32(accountData["vipType"]),
                        VipStatus = Convert.ToInt32(accountData["vipStatus"]),
                        UserStatus = accountData["vipStatus"].ToString()
                    };
                    PublicConfig.BilibiliIsLogin = true;
                    IsLogin = true;
                    break;//读取完毕跳出循环
                }
                catch
                {
                    // Any failure, such as a network error, a missing key or a failed cast, gives
                    // the guest profile without retrying.
                    PublicConfig.BilibiliIsLogin = false;
                    IsLogin = false;
                    biliUserInfo = new BiliUserInfo { UName = DefaultUName };
                    break;
                }
            }
            return biliUserInfo;
        }
    }
}
