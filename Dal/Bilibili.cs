using Common;
using Mode;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Dal
{
    public static class Bilibili
    {
        private static readonly string[] BiliBiliAPI;

        private static Dictionary<int, int> AvCIDs;

        private static readonly string BiliPlusJsonPattern;

        private static bool ContainsAnyApi(object Text)
        {
            foreach (string Api in BiliBiliAPI)
            {
                if (StringContains(Text, Api))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取视频信息
        /// </summary>
        /// <param name="Av">Av号</param>
        /// <param name="Page">P号</param>
        /// <returns>视频信息</returns>
        public static BiliVideo GetVideoInfo(int Av, int Page = 1)
        {
            Boolean NeedBan = true;
            BiliVideo Video = new BiliVideo();
            String Query = (string)FormatString(LookupText(0), Av, ToUnixTimestamp(GetNow()), Page);
            String Url = (string)FormatString(LookupText(192), Query, ToLowerText(ComputeMd5(ConcatStrings(Query, LookupText(276)), false)), Common.PublicConfig.HttpProt);

            String JsonResult = (string)HttpGet(Url, string.Empty, Common.PublicConfig.Debug);

            if (Common.PublicConfig.Debug)
            {
                try
                {
                    WriteTextFile(CombinePath(Common.PublicConfig.TempDir, LookupText(344)), Url);
                    WriteTextFile(CombinePath(Common.PublicConfig.TempDir, LookupText(378)), JsonResult);
                }
                catch
                {
                }
            }

            if (StringEquals(JsonResult, string.Empty) || IsBlockedContent(JsonResult))
            {
                NeedBan = false;
                JsonResult = (string)HttpGet(FormatText(LookupText(414), Common.PublicConfig.HttpProt, Av), GetCookie(), Common.PublicConfig.Debug);

                if (Common.PublicConfig.Debug)
                {
                    try
                    {
                        WriteTextFile(CombinePath(Common.PublicConfig.TempDir, LookupText(486)), JsonResult);
                    }
                    catch
                    {
                    }
                }
            }

            if (StringContains(JsonResult, LookupText(520)))
            {
                string newId = (string)ExtractSubstring(ToLowerText(JsonResult), LookupText(568), LookupText(610), false, 0);

                int tmp;
                if (!int.TryParse(newId, out tmp))
                {
                    throw new Exception((string)LookupText(618));
                }

                Av = tmp;

                JsonResult = (string)HttpGet(FormatText(LookupText(414), Common.PublicConfig.HttpProt, Av), GetCookie(), false);
            }

            try
            {
                Video = Data.ParseData(JsonResult, Av, NeedBan);
            }
            catch
            {
                if (NeedBan)
                {
                    NeedBan = false;
                    JsonResult = (string)HttpGet(FormatText(LookupText(414), Common.PublicConfig.HttpProt, Av), GetCookie(), false);
                    if (StringContains(JsonResult, LookupText(520)))
                    {
                        string newId = (string)ExtractSubstring(ToLowerText(JsonResult), LookupText(568), LookupText(610), false, 0);

                        int tmp;
                        if (!int.TryParse(newId, out tmp))
                        {
                            throw new Exception((string)LookupText(618));
                        }

                        Av = tmp;

                        JsonResult = (string)HttpGet(FormatText(LookupText(414), Common.PublicConfig.HttpProt, Av), GetCookie(), false);
                    }

                    Video = Data.ParseData(JsonResult, Av, NeedBan);
                }
                else
                {
                    throw;
                }
            }

            return Video;
        }

        private static MatchCollection ParseDurls(object Html, int Quality, out string[] BackupUrls)
        {
            BackupUrls = null;

            if (StartsWithText(Html, LookupText(640)))
            {
                Html = JsonToXml(Html);
            }

            Html = ReplaceText(Html, LookupText(646), LookupText(660));
            Html = ReplaceText(Html, LookupText(674), LookupText(688));

            MatchCollection Matches = (MatchCollection)RegexMatches(Html, LookupText(702), RegexOptions.IgnoreCase);

            if (GetMatchCount(Matches) == 0 && StringContains(ExtractSubstring(Html, LookupText(748), LookupText(784), false, 0), LookupText(822)))
            {
                Matches = (MatchCollection)RegexMatches(Html, LookupText(828), RegexOptions.IgnoreCase);
            }

            if (GetMatchCount(Matches) == 0)
            {
                MatchCollection Qualities = (MatchCollection)RegexMatches(Html, LookupText(1000), RegexOptions.IgnoreCase);
                IEnumerator Enumerator = (IEnumerator)GetMatchEnumerator(Qualities);
                try
                {
                    while (MoveNext(Enumerator))
                    {
                        Match Item = (Match)GetCurrent(Enumerator);

                        Matches = (MatchCollection)RegexMatches(Item.ToString(), LookupText(1050));

                        if (StringContains(Item.ToString(), FormatWith(LookupText(1062), Quality)))
                        {
                            break;
                        }
                    }
                }
                finally
                {
                    IDisposable Disposable = Enumerator as IDisposable;
                    if (Disposable != null) DisposeObject(Disposable);
                }
            }

            if (GetMatchCount(Matches) == 0)
            {
                string LastPart = (string)GetLastString(Html, LookupText(1090), LookupText(1108), true, 0);
                Matches = (MatchCollection)RegexMatches(LastPart, LookupText(1000), RegexOptions.IgnoreCase);
            }

            if (GetMatchCount(Matches) > 0 && StringContains(Html, LookupText(1090)))
            {
                MatchCollection Backup = (MatchCollection)RegexMatches(Html, LookupText(1128), RegexOptions.IgnoreCase);

                try
                {
                    if (GetMatchCount(Backup) > 0)
                    {
                        string First = GetMatchAt(Backup, 0).ToString();
                        MatchCollection BackupMatches = (MatchCollection)RegexMatches(First, LookupText(1178), RegexOptions.IgnoreCase);

                        BackupUrls = new string[GetMatchCount(BackupMatches)];
                        for (int i = 0; i < GetMatchCount(BackupMatches); i++)
                        {
                            BackupUrls[i] = (string)ReplaceText(GetGroupAt(GetGroups(GetMatchAt(BackupMatches, i)), 1).ToString(), LookupText(1218), LookupText(1232));
                        }
                    }
                }
                catch { throw new Exception((string)LookupText(1238)); }
            }

            return Matches;
        }

        public static BiliDownInfo GetDownInfo(int Av, Object Cid, bool IsMp4 = true, int Qu = -1, string Provinces = "", bool needBigVip = false)
        {
            int CidValue = 0;

            if (AreTypesEqual(Cid.GetType(), GetTypeFromHandle(typeof(int).TypeHandle)))
            {
                CidValue = ToInt(Cid);
            }

            MatchCollection Matches = (MatchCollection)RegexMatches("", LookupText(1274));
            string[] BackupUrls = null;

            BiliDownInfo DownInfo = new BiliDownInfo();
            SetDownInfoCid(DownInfo, CidValue);
            DownInfo.Durls = new List<DownInfoDurl>();

            String Url;
            String Response = "";

            string ParseType = (string)GetParseTypeText(CidValue);

            int Stage = 0;
            if (ParseType != null)
            {
                if (StringEquals(ParseType, LookupText(1282))) Stage = 1;
                else if (StringEquals(ParseType, LookupText(1300))) Stage = 0;
                else if (StringEquals(ParseType, LookupText(1320))) Stage = 2;
                else if (StringEquals(ParseType, LookupText(1334))) Stage = 3;
                else if (StringEquals(ParseType, LookupText(1350))) Stage = 4;
            }

            if (Stage == 0 && AreTypesEqual(Cid.GetType(), GetTypeFromHandle(typeof(int[]).TypeHandle)))
            {
                int[] Cids = (int[])Cid;

                for (int i = 0; i < Cids.Length; i++)
                {
                    BiliDownInfo Part = GetDownInfo(Av, Cids[i], IsMp4, Qu, Provinces, needBigVip);

                    foreach (DownInfoDurl Durl in Part.Durls)
                    {
                        DownInfo.Durls.Add(Durl);
                    }
                }

                return DownInfo;
            }

            if (Stage == 0)
            {
                Url = GetInterfaceUrl(Av, CidValue, Qu, IsMp4);

                if (IsNullOrEmptyText(Provinces))
                {
                    Response = (string)HttpGet(Url, GetCookie(), true);
                    Matches = ParseDurls(Response, Qu, out BackupUrls);
                }

                if (GetMatchCount(Matches) == 0 && Common.PublicConfig.UseHelpClient && Common.SocketClient.IsConnect)
                {
                    Response = (string)RequestHelp(Url, needBigVip, Provinces);
                    Matches = ParseDurls(Response, Qu, out BackupUrls);
                }

                if (GetMatchCount(Matches) > 0) StoreParseType(CidValue, LookupText(1504));
            }

            bool SkipSignedBackup = false;

            if (Stage <= 1 && GetMatchCount(Matches) == 0)
            {
                Url = GetInterfaceUrlBackup(Av, CidValue, Qu, IsMp4);

                if (IsNullOrEmptyText(Provinces))
                {
                    Response = (string)HttpGet(Url, GetCookie(), true);

                    if (StringContains(Response, LookupText(1360)))
                    {
                        throw new Exception((string)GetMessage(LookupText(1374)));
                    }

                    if (StringContains(Response, LookupText(1412)))
                    {
                        throw new Exception((string)GetMessage(LookupText(1438)));
                    }

                    if (StringContains(Response, LookupText(1488)))
                    {
                        SkipSignedBackup = true;
                    }
                    else
                    {
                        Matches = ParseDurls(Response, Qu, out BackupUrls);
                    }
                }

                if (!SkipSignedBackup)
                {
                    if (GetMatchCount(Matches) == 0 && Common.PublicConfig.UseHelpClient && Common.SocketClient.IsConnect)
                    {
                        Response = (string)RequestHelp(Url, needBigVip, Provinces);
                        Matches = ParseDurls(Response, Qu, out BackupUrls);
                    }

                    if (GetMatchCount(Matches) > 0) StoreParseType(CidValue, LookupText(1282));
                }
            }

            if (Stage <= 2 && !SkipSignedBackup && GetMatchCount(Matches) == 0)
            {
                Url = GetSignedPlayUrlBackup(CidValue, Qu, IsMp4);

                if (IsNullOrEmptyText(Provinces))
                {
                    Response = (string)HttpGet(Url, "", true);
                    Matches = (MatchCollection)RegexMatches(Response, BiliPlusJsonPattern);
                }

                if (GetMatchCount(Matches) == 0 && Common.PublicConfig.UseHelpClient && Common.SocketClient.IsConnect)
                {
                    Response = (string)RequestHelp(Url, needBigVip, Provinces);
                    Matches = (MatchCollection)RegexMatches(Response, BiliPlusJsonPattern);
                }

                if (GetMatchCount(Matches) > 0) StoreParseType(CidValue, LookupText(1320));
            }

            if (Stage <= 3 && GetMatchCount(Matches) == 0)
            {
                Url = GetDownUrl_Mobile(Av, CidValue, Qu, IsMp4);

                if (IsNullOrEmptyText(Provinces))
                {
                    Response = (string)HttpGet(Url, GetCookie(), true);
                    Matches = ParseDurls(Response, Qu, out BackupUrls);
                }

                if (GetMatchCount(Matches) == 0 && Common.PublicConfig.UseHelpClient && Common.SocketClient.IsConnect)
                {
                    Response = (string)RequestHelp(Url, needBigVip, Provinces);
                    Matches = ParseDurls(Response, Qu, out BackupUrls);
                }

                if (GetMatchCount(Matches) > 0)
                {
                    StoreParseType(CidValue, LookupText(1334));
                    SetIsMobile(DownInfo, true);
                }
            }

            if (GetMatchCount(Matches) == 0)
            {
                Url = GetSignedPlayUrl(CidValue, Qu, IsMp4);
                Response = (string)HttpGet(Url, GetCookie(), true);
                Matches = (MatchCollection)RegexMatches(Response, BiliPlusJsonPattern);

                if (GetMatchCount(Matches) > 0) StoreParseType(CidValue, LookupText(1350));
            }

            Set1080P(DownInfo, StringContains(Response, LookupText(1522)) || StringContains(Response, LookupText(1542)) || StringContains(Response, LookupText(1590)) || StringContains(Response, LookupText(1662)) || StringContains(Response, LookupText(1712)));

            IEnumerator Enumerator = (IEnumerator)GetMatchEnumerator(Matches);
            try
            {
                while (MoveNext(Enumerator))
                {
                    Match Item = (Match)GetCurrent(Enumerator);

                    MatchCollection UrlMatches = (MatchCollection)RegexMatches(Item.ToString(), LookupText(1742));
                    if (GetMatchCount(UrlMatches) == 0)
                    {
                        UrlMatches = (MatchCollection)RegexMatches(Item.ToString(), LookupText(1798));
                    }

                    string[] AllUrls = new string[GetMatchCount(UrlMatches)];
                    string[] Urls = new string[0];

                    for (int i = 0; i < GetMatchCount(UrlMatches); i++)
                    {
                        AllUrls[i] = (string)ReplaceText(TrimText(GetCaptureValue(GetGroupAt(GetGroups(GetMatchAt(UrlMatches, i)), 1)).ToString()), LookupText(1218), LookupText(1232));
                    }

                    int Index = 0;
                    List<string> Filtered = new List<string>(AllUrls);
                    foreach (string CandidateUrl in AllUrls)
                    {
                        Index++;

                        if (GetMatchCount(RegexMatches(CandidateUrl, LookupText(1842))) != 0)
                        {
                            // Index counts the candidates still in Filtered.
                            RemoveStringAt(Filtered, --Index);
                        }

                        Urls = (string[])ToStringArray(Filtered);
                    }

                    DownInfoDurl Durl = new DownInfoDurl();
                    SetDurlOrder(Durl, GetGroupCount(GetGroups(Item)) > 1 ? ToInt32Text(GetCaptureValue(GetGroupAt(GetGroups(Item), 1))) : 0);
                    SetDurlLength(Durl, GetGroupCount(GetGroups(Item)) > 1 ? ToInt64Text(GetCaptureValue(GetGroupAt(GetGroups(Item), 2))) : 0L);
                    SetDurlSize(Durl, GetGroupCount(GetGroups(Item)) > 1 ? ToInt64Text(GetCaptureValue(GetGroupAt(GetGroups(Item), 3))) : GetFileLength(Urls[0]));
                    SetDurlVideoAndAudio(Durl, BackupUrls != null);
                    SetDurlUrls(Durl, Urls);
                    DownInfo.Durls.Add(Durl);

                    if (BackupUrls != null)
                    {
                        DownInfoDurl BackupDurl = new DownInfoDurl();
                        SetDurlOrder(BackupDurl, 0);
                        SetDurlLength(BackupDurl, 0L);
                        SetDurlSize(BackupDurl, GetFileLength(BackupUrls[0]));
                        SetDurlVideoAndAudio(BackupDurl, true);
                        SetDurlUrls(BackupDurl, BackupUrls);
                        DownInfo.Durls.Add(BackupDurl);
                    }
                }
            }
            finally
            {
                IDisposable Disposable = Enumerator as IDisposable;
                if (Disposable != null) DisposeObject(Disposable);
            }

            return DownInfo;
        }

        private static void WriteParseType(int Av, Object msg)
        {
            if (!Common.PublicVar.ParseType.ContainsKey(Av))
            {
                Common.PublicVar.ParseType.Add(Av, (String)msg);
            }
            else
            {
                Common.PublicVar.ParseType[Av] = (String)msg;
            }
        }

        private static String ReadParseType(int Av)
        {
            return (string)(Common.PublicVar.ParseType.ContainsKey(Av) ? Common.PublicVar.ParseType[Av] : LookupText(1504));
        }

        public static BiliDownInfo GetDownInfo(BiliPInfo Pinfo, bool is1080P = false)
        {
            BiliDownInfo DownInfo = new BiliDownInfo();

            if (GetPinfoQu(Pinfo) == 112 && !is1080P)
            {
                SetPinfoQu(Pinfo, 80);
            }

            if (GetPinfoCids(Pinfo) != null && ((Array)GetPinfoCids(Pinfo)).Length != 0)
            {
                DownInfo = GetDownInfo(GetPinfoAv(Pinfo), GetPinfoCids(Pinfo), GetPinfoIsMp4(Pinfo), GetPinfoQu(Pinfo), (string)GetPinfoProvinces(Pinfo), is1080P);
            }
            else if (GetPinfoCid(Pinfo) > 0)
            {
                DownInfo = GetDownInfo(GetPinfoAv(Pinfo), GetPinfoCid(Pinfo), GetPinfoIsMp4(Pinfo), GetPinfoQu(Pinfo), (string)GetPinfoProvinces(Pinfo), is1080P);
            }

            if (DownInfo.Durls != null && GetDurlCount(DownInfo.Durls) != 0)
            {
                return DownInfo;
            }

            if (GetPinfoAnimeCid(Pinfo) > 0)
            {
                return GetDownInfo(GetPinfoAv(Pinfo), GetPinfoAnimeCid(Pinfo), GetPinfoIsMp4(Pinfo), GetPinfoQu(Pinfo), (string)GetPinfoProvinces(Pinfo), is1080P);
            }

            SetPinfoAnimeCid(Pinfo, ResolveAnimeCid(GetPinfoAv(Pinfo)));

            if (GetPinfoAnimeCid(Pinfo) > 0)
            {
                DownInfo = GetDownInfo(GetPinfoAv(Pinfo), GetPinfoAnimeCid(Pinfo), GetPinfoIsMp4(Pinfo), GetPinfoQu(Pinfo), (string)GetPinfoProvinces(Pinfo), is1080P);
            }

            return DownInfo;
        }

        /// <summary>
        /// 获取全部收藏夹列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string>> GetFolderList(int Mid = -1)
        {
            //用户ID为-1的时候设置为自己的用户ID
            if (Mid < 0)
            {
                BiliUserInfo UserInfo = new BiliUserInfo();
                Mid = UserInfo.Mid;
            }

            string FidListUrl = string.Format((string)LookupText(1880), Common.PublicConfig.HttpProt, Mid);
            string Json = Common.NewC.GET_HTTP(FidListUrl, Common.PublicConfig.BilibiliCookie, false);

            Dictionary<string, object> fidlist = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json);
            Dictionary<string, Dictionary<string, string>> FidArry = new Dictionary<string, Dictionary<string, string>>();

            FidArry.Add((string)LookupText(2002), new Dictionary<string, string>
                    {
                        { (string)LookupText(2014), Mid.ToString() }
                    });

            if (fidlist[(string)LookupText(2024)].ToString() != (string)LookupText(2036)) return FidArry;

            var Fidlist = fidlist[(string)LookupText(2042)] as ArrayList;

            int FidCount = Fidlist.Count;
            foreach (Dictionary<string, object> Fid in Fidlist)
            {
                string GetFid = Fid[(string)LookupText(2054)].ToString();//获取Fid
                string GetTitle = Fid[(string)LookupText(2064)].ToString();//获取标题
                string MediaCount = Fid[(string)LookupText(2076)].ToString();//此收藏夹视频数
                string Attr = Fid[(string)LookupText(2098)].ToString();
                Dictionary<string, string> MiniFidArry = new Dictionary<string, string>
                    {
                        { (string)LookupText(2054), GetFid },
                        { (string)LookupText(2076), MediaCount },
                        { (string)LookupText(2098), Attr },
                        { (string)LookupText(2064), GetTitle }
                    };
                FidArry.Add(FidCount.ToString(), MiniFidArry);

                FidCount--;
            }
            return FidArry;
        }

        /// <summary>
        /// 获取收藏夹视频
        /// </summary>
        /// <param name="FidArry">传入全部收藏夹数组</param>
        /// <param name="InputCode">选择收藏夹</param>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string>> GetFolderVideo(Dictionary<string, Dictionary<string, string>> FidArry, string InputCode, bool filter = false)
        {
            if (Convert.ToInt32(InputCode) >= FidArry.Count) return null;
            String SelectedFid = FidArry[InputCode][(string)LookupText(2054)];
            int MediaCount = Convert.ToInt32(FidArry[InputCode][(string)LookupText(2076)]) / 30;
            if (Convert.ToInt32(FidArry[InputCode][(string)LookupText(2076)]) % 30 > 0) MediaCount++;
            int Count = 1;
            Dictionary<string, Dictionary<string, string>> FidVideoList = new Dictionary<string, Dictionary<string, string>>();
            while (MediaCount > 0)
            {
                string FidVideoUrl = string.Format((string)LookupText(2120), new object[] { Common.PublicConfig.HttpProt, FidArry[(string)LookupText(2002)][(string)LookupText(2014)], SelectedFid, MediaCount });
                string Json = Common.NewC.GET_HTTP(FidVideoUrl, Common.PublicConfig.BilibiliCookie, false);
                Dictionary<string, object> fidlist = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json);
                if (fidlist[(string)LookupText(2024)].ToString() == (string)LookupText(2036))
                {
                    Dictionary<string, object> VideoList = fidlist[(string)LookupText(2042)] as Dictionary<string, object>;
                    ArrayList Fidlist = VideoList[(string)LookupText(2342)] as ArrayList;

                    foreach (Dictionary<string, object> Fid in Fidlist)
                    {
                        string VideoAid = Fid[(string)LookupText(2362)].ToString();
                        string VideoPic = Fid[(string)LookupText(2372)].ToString();
                        string VideoTitle = Fid[(string)LookupText(2388)].ToString();
                        string VideoIntroduction = Fid[(string)LookupText(2402)].ToString();
                        Dictionary<string, object> jsonObject = Fid[(string)LookupText(2416)] as Dictionary<string, object>;
                        Dictionary<string, string> Upper = new Dictionary<string, string>
                        {
                            { (string)LookupText(2362), VideoAid },
                            { (string)LookupText(2372), VideoPic },
                            { (string)LookupText(2388), VideoTitle },
                            { (string)LookupText(2402), VideoIntroduction },
                            { (string)LookupText(2430), jsonObject[(string)LookupText(2430)].ToString() }
                        };
                        if (filter)
                        {
                            if (Convert.ToInt32(VideoIntroduction) == 0)
                            {
                                FidVideoList.Add(Count.ToString(), Upper);
                            }
                        }
                        else FidVideoList.Add(Count.ToString(), Upper);
                        Count++;
                    }

                }
                MediaCount--;
            }
            return FidVideoList;
        }

        /// <summary>
        /// 获取UP视频列表
        /// </summary>
        /// <param name="Mid">B用户ID,默认当前登录B站账号</param>
        /// <returns></returns>
        public static Dictionary<string, Dictionary<string, string>> GetUpVideoList(int Mid = -1)
        {
            //用户ID为-1的时候设置为自己的用户ID
            if (Mid < 0)
            {
                BiliUserInfo UserInfo = new BiliUserInfo();
                Mid = UserInfo.Mid;
            }
            int Length = 0;//视频数量
            string ListUrl = string.Format((string)LookupText(2440), Common.PublicConfig.HttpProt, Mid);
            string Json = Common.NewC.GET_HTTP(ListUrl, Common.PublicConfig.BilibiliCookie, false);
            Dictionary<string, object> Up = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json);
            if (Up[(string)LookupText(2660)].ToString() == (string)LookupText(2676))
            {
                Dictionary<string, object> UpData = Up[(string)LookupText(2042)] as Dictionary<string, object>;
                Length = Convert.ToInt32(UpData[(string)LookupText(2688)]);
            }
            int Count = 1;
            Dictionary<string, Dictionary<string, string>> VideoList = new Dictionary<string, Dictionary<string, string>>();
            while (Length > 0)
            {//发送请求
                string PageUrl = string.Format((string)LookupText(2702), Common.PublicConfig.HttpProt, Mid, Length);
                string PageJson = Common.NewC.GET_HTTP(PageUrl, Common.PublicConfig.BilibiliCookie, false);
                Dictionary<string, object> UpVideo = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(PageJson);
                if (UpVideo[(string)LookupText(2660)].ToString() == (string)LookupText(2676))
                {
                    Dictionary<string, object> UpList = UpVideo[(string)LookupText(2042)] as Dictionary<string, object>;
                    ArrayList UpVideoList = UpList[(string)LookupText(2926)] as ArrayList;

                    foreach (Dictionary<string, object> UpItem in UpVideoList)
                    {
                        string Aid = UpItem[(string)LookupText(2362)].ToString();
                        string Title = UpItem[(string)LookupText(2388)].ToString();
                        string pic = UpItem[(string)LookupText(2940)].ToString();
                        Dictionary<string, string> Upper = new Dictionary<string, string>
                        {
                            { (string)LookupText(2362), Aid },
                            { (string)LookupText(2388), Title },
                            { (string)LookupText(2940), pic }
                        };
                        VideoList.Add(Count.ToString(), Upper);
                        Count++;
                    }
                }
                Length--;
            }
            return VideoList;
        }

        /// <summary>
        /// 通过集数ID获取动漫信息。
        /// </summary>
        /// <param name="EpID">集数ID</param>
        /// <param name="typeCode">传出类型</param>
        /// <returns>动漫ID</returns>
        public static int EpToAnimeID(int EpID, out CheckResult.CheckType typeCode)
        {
            typeCode = CheckResult.CheckType.Av;
            String Url = (string)FormatText(LookupText(2956), Common.PublicConfig.HttpProt, EpID);
            String Html = (string)HttpGet(Url, GetCookie(), false);

            if (StringEquals(Html, string.Empty))
            {
                return -1;
            }

            MatchCollection Matches = (MatchCollection)RegexMatches(Html, LookupText(3042));

            if (GetMatchCount(Matches) == 0)
            {
                Matches = (MatchCollection)RegexMatches(Html, LookupText(3070));
                typeCode = CheckResult.CheckType.FanJu;
            }

            if (GetMatchCount(Matches) == 0)
            {
                Matches = (MatchCollection)RegexMatches(Html, LookupText(3118));
            }

            if (GetMatchCount(Matches) == 0)
            {
                Matches = (MatchCollection)RegexMatches(Html, LookupText(3148));
            }

            if (GetMatchCount(Matches) == 0)
            {
                Matches = (MatchCollection)RegexMatches(Html, LookupText(3178));
            }

            if (GetMatchCount(Matches) == 0)
            {
                return -2;
            }

            return ToInt32Text(GetCaptureValue(GetGroupAt(GetGroups(GetMatchAt(Matches, 0)), 1)));
        }

        private static Dictionary<string, object> GetMediaInfo(int AnimeID, CheckResult.CheckType Anime)
        {
            String Url = String.Format((string)LookupText(3218), AnimeID, Common.PublicConfig.HttpProt);

            String Html = Common.NewC.GET_HTTP(Url, "", false);

            Html = Html.Replace((string)LookupText(3330), String.Empty).Replace((string)LookupText(3372), (string)LookupText(3384));

            return (Dictionary<string, object>)Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Html)[(string)LookupText(3392)];
        }

        private static int GetSeasonIdFromBangumi(int id)
        {
            String Api = (string)FormatText(LookupText(3218), id, Common.PublicConfig.HttpProt);

            String Url = (string)HttpGet(Api, "", false);

            Dictionary<string, object> Obj = (Dictionary<string, object>)Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Url)[(string)LookupText(3392)];

            return ToInt(Obj[(string)LookupText(3408)]);
        }

        private static int GetSeasonIdFromPage(int Av)
        {
            String Api = (string)FormatText(LookupText(3430), Av, Common.PublicConfig.HttpProt);

            String Url = (string)HttpGet(Api, "", false);

            return ToInt32Text(ExtractSubstring(Url, LookupText(3516), LookupText(3536), false, 0));
        }

        /// <summary>
        /// 获取动漫信息
        /// </summary>
        /// <param name="AnimeID">动漫ID</param>
        /// <param name="CRType">类型</param>
        /// <returns>动漫信息</returns>
        public static BiliSP GetAnimeDownString(int AnimeID, CheckResult.CheckType CRType)
        {
            int SpID, MeID;

            if (CRType == CheckResult.CheckType.FanJu)
            {
                MeID = AnimeID;
                SpID = ResolveSeasonId(MeID);
            }
            else
            {
                SpID = AnimeID;
                MeID = ResolveSeasonIdFromPage(SpID);
            }

            Dictionary<string, object> Json = GetMediaInfo(MeID, CRType);

            if (Json == null)
            {
                return null;
            }

            BiliSP siteData = new BiliSP();

            SetSpId(siteData, SpID);
            SetMeId(siteData, MeID);
            SetSpTitle(siteData, Common.NewC.GetDicValue(Json, (string)LookupText(2388)).ToString());
            SetSpCover(siteData, Common.NewC.GetDicValue(Json, (string)LookupText(3544)).ToString());
            SetSpDescription(siteData, ReplaceText(ReplaceText(ReplaceText(Common.NewC.GetDicValue(Json, (string)LookupText(3558)).ToString(), GetNewLine(), ""), LookupText(3578), ""), LookupText(3584), ""));
            SetSpIsFinish(siteData, Json.ContainsKey((string)LookupText(3590)) ? ToInt(Json[(string)LookupText(3590)]) : 0);
            SetSpIsStared(siteData, Json.ContainsKey((string)LookupText(3612)) ? ToInt(Json[(string)LookupText(3612)]) : 0);
            SetSpWeekday(siteData, StringEquals(Common.NewC.GetDicValue(Json, (string)LookupText(3636)).ToString(), "") ? 0 : ToInt(Common.NewC.GetDicValue(Json, (string)LookupText(3636))));
            SetSpCreateTime(siteData, Common.NewC.GetDicValue(Json, (string)LookupText(3654)).ToString());
            SetSpSeason(siteData, !Json.ContainsKey((string)LookupText(3674))
                ? null
                : (Json[(string)LookupText(3674)] != null && AreTypesEqual(Json[(string)LookupText(3674)].GetType(), GetTypeFromHandle(typeof(ArrayList).TypeHandle)))
                    ? (ArrayList)Json[(string)LookupText(3674)]
                    : null);

            if (StringEquals(GetSpTitle(siteData), ""))
            {
                SetSpTitle(siteData, Common.NewC.GetDicValue(Json, (string)LookupText(3692)).ToString());
            }

            SetSpProvinces(siteData, GetProvincesText(GetSpTitle(siteData)));

            siteData = (BiliSP)ParseAnimeSp(siteData);

            return siteData;
        }

        private static int FindEpisodeCid(Dictionary<string, object> Jarray, object Title)
        {
            foreach (Dictionary<string, object> Ep in (ArrayList)Jarray[(string)LookupText(3392)])
            {
                if (Ep[(string)LookupText(4030)].ToString() == (string)Title)
                {
                    return Convert.ToInt32(Ep[(string)LookupText(4136)]);
                }
            }
            return 0;
        }

        private static BiliSP LoadEpisodes(Object siteData)
        {
            String Season = (string)FormatText(LookupText(3722), Common.PublicConfig.HttpProt, GetSpId(siteData));
            String Json = (string)HttpGet(Season, "", false);

            Dictionary<string, object> Dic = (Dictionary<string, object>)Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json)[(string)LookupText(3392)];
            Dic = Dic[(string)LookupText(3844)] as Dictionary<string, object>;

            SetSpEpisodes(siteData, Dic[(string)LookupText(3872)] as ArrayList);

            Season = (string)FormatText(LookupText(3892), Common.PublicConfig.HttpProt, GetSpId(siteData));
            Json = (string)HttpGet(Season, "", false);

            Dictionary<string, object> EpisodeList = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json);

            IEnumerator Enumerator = (IEnumerator)GetArrayListEnumerator(GetSpEpisodes(siteData));

            try
            {
                while (MoveNext(Enumerator))
                {
                    Dictionary<string, object> Episode = GetCurrent(Enumerator) as Dictionary<string, object>;

                    if (!Episode.ContainsKey((string)LookupText(4016)) && Episode.ContainsKey((string)LookupText(2362)))
                    {
                        Episode.Add((string)LookupText(4016), Episode[(string)LookupText(2362)]);
                    }

                    if (!Episode.ContainsKey((string)LookupText(4030)) && Episode.ContainsKey((string)LookupText(4054)))
                    {
                        Episode.Add((string)LookupText(4030), Episode[(string)LookupText(4054)]);
                    }

                    Episode[(string)LookupText(4068)] = FormatText(LookupText(4094), Episode[(string)LookupText(2388)], Episode[(string)LookupText(4112)]);

                    if (Episode.ContainsKey((string)LookupText(4136)) && ToInt64(Episode[(string)LookupText(4136)]) > 0L)
                    {
                        continue;
                    }

                    int CID = FindEpisodeCid(EpisodeList, Episode[(string)LookupText(4030)].ToString());

                    if (Episode.ContainsKey((string)LookupText(4136)))
                    {
                        Episode[(string)LookupText(4136)] = CID;
                    }
                    else
                    {
                        Episode.Add((string)LookupText(4136), CID);
                    }
                }
            }
            finally
            {
                IDisposable Disposable = Enumerator as IDisposable;
                if (Disposable != null) DisposeObject(Disposable);
            }

            return (BiliSP)siteData;
        }

        /// <summary>
        /// 通过动漫的ID获取Av号
        /// </summary>
        /// <param name="movieId">动漫的ID</param>
        /// <returns>取得的Av号</returns>
        public static int GetAvForMovieID(int movieId)
        {
            try
            {
                String phpCode = (string)HttpGet(FormatText(LookupText(4146), Common.PublicConfig.HttpProt, movieId), "", false);
                return ToInt32Text(ExtractSubstring(phpCode, LookupText(4222), LookupText(4236), false, 0));
            }
            catch
            {
                return 0;
            }
        }

        private static string GetSignedPlayUrl(int CID, int Qu, bool IsMp4 = true)
        {
            string AppKey = (string)LookupText(4244);
            string AppSecret = (string)LookupText(4280);

            Dictionary<string, string> Parameter = new Dictionary<string, string>()
                {
                    { (string)LookupText(4348), AppKey },
                    { (string)LookupText(4136), CID.ToString() },
                    { (string)LookupText(4364), (string)LookupText(4378) },
                    { (string)LookupText(4388), (string)LookupText(1282) },
                    { (string)LookupText(4404), (string)LookupText(4430) },
                    { (string)LookupText(4436), "" }
                };

            if (Qu == -1)
            {
                Parameter.Add((string)LookupText(4448), (string)(IsMp4 ? LookupText(4474) : (GetVipStatus(Common.PublicVar.UserInfo) == 1 && Common.PublicConfig._1080P) ? LookupText(4464) : LookupText(4456)));
                Parameter.Add((string)LookupText(4482), (string)(IsMp4 ? LookupText(4474) : (GetVipStatus(Common.PublicVar.UserInfo) == 1 && Common.PublicConfig._1080P) ? LookupText(4464) : LookupText(4456)));
            }
            else
            {
                Parameter.Add((string)LookupText(4448), Qu.ToString());
                Parameter.Add((string)LookupText(4482), Qu.ToString());
            }

            var Sorted = Parameter.OrderBy(k => k.Key);

            StringBuilder Query = new StringBuilder();

            foreach (var k in Sorted)
            {
                AppendText(Query, ConcatFour(k.Key, LookupText(4500), k.Value, LookupText(1232)));
            }

            string Sign = (string)ToLowerText(ComputeMd5Hash(GetUtf8Bytes(GetUtf8Encoding(), ConcatStrings(Substring(Query.ToString(), 0, GetBuilderLength(Query) - 1), AppSecret))));

            return (string)ConcatStringArray(new string[] { Common.PublicConfig.HttpProt, (string)LookupText(4506), (string)Substring(Query.ToString(), 0, GetBuilderLength(Query) - 1), (string)LookupText(4584), Sign });
        }

        private static string GetInterfaceUrl(int Av, int CID, int Quality, bool IsMp4 = true)
        {
            if (Quality == -1)
            {
                Quality = 112;
            }

            return (string)ConcatStrings(Common.PublicConfig.HttpProt, FormatWithArray(LookupText(4600), new object[] { Av, CID, Quality, Quality, ComputeMd5(GetNow().ToShortDateString(), false) }));
        }

        private static string GetInterfaceUrlBackup(int Av, int CID, int Quality, bool IsMp4 = true)
        {
            if (Quality == -1)
            {
                Quality = 112;
            }

            return (string)ConcatStrings(Common.PublicConfig.HttpProt, FormatWithArray(LookupText(4818), new object[] { Av, CID, Quality, Quality, ComputeMd5(GetNow().ToShortDateString(), false) }));
        }

        private static string GetSignedPlayUrlBackup(int CID, int Qu, bool IsMp4 = true)
        {
            string AppKey = (string)LookupText(4244);
            string AppSecret = (string)LookupText(4280);

            Dictionary<string, string> Parameter = new Dictionary<string, string>()
                {
                    { (string)LookupText(4348), AppKey },
                    { (string)LookupText(4136), CID.ToString() },
                    { (string)LookupText(4364), (string)LookupText(4378) },
                    { (string)LookupText(4388), (string)LookupText(1320) },
                    { (string)LookupText(4404), (string)LookupText(4430) },
                    { (string)LookupText(4436), "" }
                };

            if (Qu == -1)
            {
                Parameter.Add((string)LookupText(4448), (string)(IsMp4 ? LookupText(4474) : (GetVipStatus(Common.PublicVar.UserInfo) == 1 && Common.PublicConfig._1080P) ? LookupText(4464) : LookupText(4456)));
                Parameter.Add((string)LookupText(4482), (string)(IsMp4 ? LookupText(4474) : (GetVipStatus(Common.PublicVar.UserInfo) == 1 && Common.PublicConfig._1080P) ? LookupText(4464) : LookupText(4456)));
            }
            else
            {
                Parameter.Add((string)LookupText(4448), Qu.ToString());
                Parameter.Add((string)LookupText(4482), Qu.ToString());
            }

            var Sorted = Parameter.OrderBy(k => k.Key);

            StringBuilder Query = new StringBuilder();

            foreach (var k in Sorted)
            {
                AppendText(Query, ConcatFour(k.Key, LookupText(4500), k.Value, LookupText(1232)));
            }

            string Sign = (string)ToLowerText(ComputeMd5Hash(GetUtf8Bytes(GetUtf8Encoding(), ConcatStrings(Substring(Query.ToString(), 0, GetBuilderLength(Query) - 1), AppSecret))));

            return (string)ConcatStringArray(new string[] { Common.PublicConfig.HttpProt, (string)LookupText(5048), (string)Substring(Query.ToString(), 0, GetBuilderLength(Query) - 1), (string)LookupText(4584), Sign });
        }

        public static string GetDownUrl_Mobile(int Av, int CID, int Qu, bool IsMp4 = true)
        {
            string AppKey = (string)LookupText(5152);
            string AppSecret = (string)LookupText(5188);

            Dictionary<string, string> Parameter = new Dictionary<string, string>()
                {
                    { (string)LookupText(4348), AppKey },
                    { (string)LookupText(4136), CID.ToString() },
                    { (string)LookupText(4364), (string)LookupText(5256) }
                };
            Parameter.Add((string)LookupText(5268), ToUnixTimestamp(GetNow()).ToString());
            Parameter.Add((string)LookupText(5276), (string)LookupText(5292));
            Parameter.Add((string)LookupText(5310), (string)LookupText(2036));
            Parameter.Add((string)LookupText(5326), (string)LookupText(2036));
            Parameter.Add((string)LookupText(5350), (string)LookupText(5292));
            Parameter.Add((string)LookupText(2430), (string)LookupText(2036));
            Parameter.Add((string)LookupText(5370), (string)LookupText(2036));
            Parameter.Add((string)LookupText(5386), (string)LookupText(4348));
            Parameter.Add((string)LookupText(5408), (string)LookupText(2036));
            Parameter.Add((string)LookupText(5422), (string)LookupText(5292));
            Parameter.Add((string)LookupText(5442), (string)LookupText(5456));
            Parameter.Add((string)LookupText(5474), (string)LookupText(2036));
            Parameter.Add((string)LookupText(2362), Av.ToString());

            if (Qu == -1)
            {
                Parameter.Add((string)LookupText(4448), (string)(IsMp4 ? LookupText(4474) : (GetVipStatus(Common.PublicVar.UserInfo) == 1 && Common.PublicConfig._1080P) ? LookupText(4464) : LookupText(4456)));
                Parameter.Add((string)LookupText(5488), (string)(IsMp4 ? LookupText(4474) : (GetVipStatus(Common.PublicVar.UserInfo) == 1 && Common.PublicConfig._1080P) ? LookupText(4464) : LookupText(4456)));
                Parameter.Add((string)LookupText(4482), (string)(IsMp4 ? LookupText(5508) : LookupText(5502)));
            }
            else
            {
                Parameter.Add((string)LookupText(4448), Qu.ToString());
                Parameter.Add((string)LookupText(5488), Qu.ToString());
                Parameter.Add((string)LookupText(4482), Qu.ToString());
            }

            var Sorted = Parameter.OrderBy(k => k.Key);

            StringBuilder Query = new StringBuilder();

            foreach (var k in Sorted)
            {
                AppendText(Query, ConcatFour(k.Key, LookupText(4500), k.Value, LookupText(1232)));
            }

            string Sign = (string)ToLowerText(ComputeMd5(ConcatStrings(Substring(Query.ToString(), 0, GetBuilderLength(Query) - 1), AppSecret), false));

            return (string)ConcatStringArray(new string[] { Common.PublicConfig.HttpProt, (string)LookupText(5514), (string)Substring(Query.ToString(), 0, GetBuilderLength(Query) - 1), (string)LookupText(4584), Sign });
        }

        private static string ToHashText(object Bytes) => ((IEnumerable<byte>)ComputeHash(CreateMd5(), Bytes)).Aggregate(string.Empty, (Text, Value) => string.Concat(Text, Value.ToString("x2")));

        public static int GetAnimeCIDForAv(int Av)
        {
            try
            {
                if (AvCIDs.ContainsKey(Av))
                {
                    return AvCIDs[Av];
                }

                String HotUrl = (string)FormatText(LookupText(414), Common.PublicConfig.HttpProt, Av);

                String Html = (string)HttpGet(HotUrl, GetCookie(), false);

                Html = (string)ReplaceText(Html, LookupText(5746), "");

                String CidText = (string)ExtractSubstring(Html, LookupText(5752), LookupText(5778), false, 0);

                int CID = 0;

                if (!IsNullOrEmptyText(CidText))
                {
                    CID = ToInt32Text(CidText);
                }
                else
                {
                    return 0;
                }

                String Url = (string)FormatString(LookupText(5786), Common.PublicConfig.HttpProt, CID, ToUnixTimestamp(GetNow()));

                String Text = (string)HttpGet(Url, GetCookie(), false);

                Text = (string)ExtractSubstring(Text, LookupText(5984), LookupText(6024), false, 0);

                Dictionary<string, object> Json = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Text);
                Dictionary<string, object> Result = Json[(string)LookupText(3392)] as Dictionary<string, object>;
                ArrayList Episodes = Result[(string)LookupText(3872)] as ArrayList;

                IEnumerator Enumerator = (IEnumerator)GetArrayListEnumerator(Episodes);

                try
                {
                    while (MoveNext(Enumerator))
                    {
                        Dictionary<string, object> Item = (Dictionary<string, object>)GetCurrent(Enumerator);

                        if (StringEquals(Item[(string)LookupText(4016)].ToString(), Av.ToString()))
                        {
                            return ToInt(Item[(string)LookupText(4030)]);
                        }
                    }
                }
                finally
                {
                    IDisposable Disposable = Enumerator as IDisposable;
                    if (Disposable != null) DisposeObject(Disposable);
                }
            }
            catch
            {
            }

            return 0;
        }

        public static int GetAnimeCIDForAnimeIDAndEpisodeID(int AnimeID, int EpisodeID)
        {
            int RetryCount = 0;

            while (true)
            {
                try
                {
                    String Json = (string)HttpGet(FormatText(LookupText(3892), Common.PublicConfig.HttpProt, AnimeID), GetCookie(), false);
                    Dictionary<string, object> Dic = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json);

                    IEnumerator Enumerator = (IEnumerator)GetArrayListEnumerator((ArrayList)Dic[(string)LookupText(3392)]);

                    try
                    {
                        while (MoveNext(Enumerator))
                        {
                            Dictionary<string, object> Episode = (Dictionary<string, object>)GetCurrent(Enumerator);

                            if (StringEquals(Episode[(string)LookupText(4030)].ToString(), EpisodeID.ToString()))
                            {
                                return ToInt(Episode[(string)LookupText(4136)]);
                            }
                        }
                    }
                    finally
                    {
                        IDisposable Disposable = Enumerator as IDisposable;
                        if (Disposable != null) DisposeObject(Disposable);
                    }

                    return 0;
                }
                catch
                {
                    if (!(RetryCount++ < 3))
                    {
                        return 0;
                    }

                    SleepMs(1000);
                }
            }
        }

        static Bilibili()
        {
            InitDependencies();

            BiliBiliAPI = new[]
            {
                (string)LookupText(6032),
                (string)LookupText(6050),
                (string)LookupText(6074),
                (string)LookupText(6094),
                (string)LookupText(6112),
                (string)LookupText(6130),
                (string)LookupText(6158),
                (string)LookupText(6176)
            };

            AvCIDs = new Dictionary<int, int>();

            BiliPlusJsonPattern = (string)LookupText(828);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object text, object value) => ((string)text).Contains((string)value);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LookupText(int index)
        {
            return StringResources.pLdEALGZaayqDKfGaj.O3d2sZLsrI(index);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToUnixTimestamp(DateTime time)
        {
            return Common.NewC.ConvertDateTimeInt(time);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatString(object format, object arg0, object arg1, object arg2)
        {
            return string.Format((string)format, arg0, arg1, arg2);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeMd5(object text, bool flag)
        {
            return Common.NewC.GetMd5((string)text, flag);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object text) => ((string)text).ToLower();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object HttpGet(object url, object cookie, bool flag)
        {
            return Common.NewC.GET_HTTP((string)url, (string)cookie, flag);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePath(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteTextFile(object path, object contents)
        {
            File.WriteAllText((string)path, (string)contents);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object first, object second)
        {
            return (string)first == (string)second;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsBlockedContent(object text)
        {
            return ContainsAnyApi(text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText(object format, object arg0, object arg1)
        {
            return string.Format((string)format, arg0, arg1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCookie()
        {
            return Common.PublicConfig.BilibiliCookie;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ExtractSubstring(object text, object start, object end, bool flag, int index)
        {
            return Common.NewC.GetString((string)text, (string)start, (string)end, flag, index);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartsWithText(object text, object value) => ((string)text).StartsWith((string)value);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object JsonToXml(object json)
        {
            return Common.JsonToDictionary.Json2Xml((string)json);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegexMatches(object input, object pattern, RegexOptions options)
        {
            return Regex.Matches((string)input, (string)pattern, options);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMatchCount(object matches) => ((MatchCollection)matches).Count;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMatchEnumerator(object matches) => ((MatchCollection)matches).GetEnumerator();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrent(object enumerator) => ((IEnumerator)enumerator).Current;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RegexMatches(object input, object pattern)
        {
            return Regex.Matches((string)input, (string)pattern);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatWith(object format, object arg0)
        {
            return string.Format((string)format, arg0);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object enumerator) => ((IEnumerator)enumerator).MoveNext();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLastString(object text, object start, object end, bool flag, int index)
        {
            return Common.NewC.GetLastString((string)text, (string)start, (string)end, flag, index);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMatchAt(object matches, int index) => ((MatchCollection)matches)[index];
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroups(object match) => ((Match)match).Groups;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetGroupAt(object groups, int index) => ((GroupCollection)groups)[index];
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreTypesEqual(Type first, Type second)
        {
            return first == second;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt(object value)
        {
            return Convert.ToInt32(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDownInfoCid(object info, int value) => ((BiliDownInfo)info).CID = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetParseTypeText(int av)
        {
            return ReadParseType(av);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmptyText(object text)
        {
            return string.IsNullOrEmpty((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object RequestHelp(object url, bool needBigVip, object provinces)
        {
            return Common.SocketClient.NeedHelp((string)url, needBigVip, (string)provinces);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMessage(object key)
        {
            return Common.Language.GetMsg((string)key);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StoreParseType(int av, object msg)
        {
            WriteParseType(av, msg);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsMobile(object info, bool value) => ((BiliDownInfo)info).IsMobile = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Set1080P(object info, bool value) => ((BiliDownInfo)info).Is1080P = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCaptureValue(object capture) => ((Capture)capture).Value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TrimText(object text) => ((string)text).Trim();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveStringAt(object list, int index) => ((List<string>)list).RemoveAt(index);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToStringArray(object list) => ((List<string>)list).ToArray();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetGroupCount(object groups) => ((GroupCollection)groups).Count;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt32Text(object text)
        {
            return Convert.ToInt32((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDurlOrder(object durl, int value) => ((DownInfoDurl)durl).Order = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long ToInt64Text(object text)
        {
            return Convert.ToInt64((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDurlLength(object durl, long value) => ((DownInfoDurl)durl).Length = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetFileLength(object url)
        {
            return Common.NewC.GetFileLength((string)url);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDurlSize(object durl, long value) => ((DownInfoDurl)durl).Size = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDurlVideoAndAudio(object durl, bool value) => ((DownInfoDurl)durl).VideoAndAudio = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDurlUrls(object durl, object urls) => ((DownInfoDurl)durl).Urls = (string[])urls;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPinfoQu(object pinfo) => ((BiliPInfo)pinfo).Qu;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPinfoQu(object pinfo, int value) => ((BiliPInfo)pinfo).Qu = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPinfoCids(object pinfo) => ((BiliPInfo)pinfo).Cids;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPinfoAv(object pinfo) => ((BiliPInfo)pinfo).Av;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetPinfoIsMp4(object pinfo) => ((BiliPInfo)pinfo).IsMp4;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPinfoProvinces(object pinfo) => ((BiliPInfo)pinfo).Provinces;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPinfoCid(object pinfo) => ((BiliPInfo)pinfo).Cid;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDurlCount(object durls) => ((List<DownInfoDurl>)durls).Count;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetPinfoAnimeCid(object pinfo) => ((BiliPInfo)pinfo).AnimeCid;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResolveAnimeCid(int Av)
        {
            return GetAnimeCIDForAv(Av);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPinfoAnimeCid(object pinfo, int value) => ((BiliPInfo)pinfo).AnimeCid = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResolveSeasonId(int id)
        {
            return GetSeasonIdFromBangumi(id);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResolveSeasonIdFromPage(int id)
        {
            return GetSeasonIdFromPage(id);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpId(object sp, int value) => ((BiliSP)sp).SpID = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMeId(object sp, int value) => ((BiliSP)sp).MeID = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpTitle(object sp, object value) => ((BiliSP)sp).Title = (string)value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpCover(object sp, object value) => ((BiliSP)sp).Cover = (string)value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpDescription(object sp, object value) => ((BiliSP)sp).Description = (string)value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpIsFinish(object sp, int value) => ((BiliSP)sp).IsFinish = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpIsStared(object sp, int value) => ((BiliSP)sp).IsStared = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpWeekday(object sp, int value) => ((BiliSP)sp).Weekday = value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpCreateTime(object sp, object value) => ((BiliSP)sp).CreateTime = (string)value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpSeason(object sp, object value) => ((BiliSP)sp).Season = (ArrayList)value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpTitle(object sp) => ((BiliSP)sp).Title;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProvincesText(object text)
        {
            return Common.NewC.GetProvinces((string)text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpProvinces(object sp, object value) => ((BiliSP)sp).Provinces = (string)value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ParseAnimeSp(object sp)
        {
            return LoadEpisodes(sp);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSpId(object sp) => ((BiliSP)sp).SpID;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpEpisodes(object sp, object value) => ((BiliSP)sp).Episodes = (ArrayList)value;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpEpisodes(object sp) => ((BiliSP)sp).Episodes;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetArrayListEnumerator(object list) => ((ArrayList)list).GetEnumerator();
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long ToInt64(object value)
        {
            return Convert.ToInt64(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetVipStatus(object userInfo) => ((BiliUserInfo)userInfo).VipStatus;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFour(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendText(object builder, object text) => ((StringBuilder)builder).Append((string)text);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetBuilderLength(object builder) => ((StringBuilder)builder).Length;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Substring(object text, int startIndex, int length) => ((string)text).Substring(startIndex, length);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Bytes(object encoding, object text) => ((Encoding)encoding).GetBytes((string)text);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeMd5Hash(object bytes)
        {
            return ToHashText(bytes);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStringArray(object values)
        {
            return string.Concat((string[])values);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatWithArray(object format, object args)
        {
            return string.Format((string)format, (object[])args);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateMd5()
        {
            return MD5.Create();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ComputeHash(object algorithm, object bytes) => ((HashAlgorithm)algorithm).ComputeHash((byte[])bytes);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepMs(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitDependencies()
        {
            Shared.StartupHook.Warmup();
        }
    }
}
