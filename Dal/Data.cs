/*
 * Builds a BiliVideo record, meaning its metadata and its list of downloadable parts, from either
 * a JSON view response or a video page's HTML. ParseData fills the record through small helpers
 * that cast object arguments to BiliVideo, BiliVideoView or string. It gets its marker strings,
 * regex patterns and fixed messages from LookupText. The part list comes from BuildPartsFromView
 * or BuildPartsFromHtml; the HTML builder falls through several extraction strategies and ends in
 * GetCid, which may fetch more pages and follow a redirect. GetUpImage fills in the uploader
 * avatar from the Mid that ParseData extracted, and FormatCID can swap a CID for one resolved from
 * two ids.
 */
using Mode;
using Mode.Bilibili;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;


namespace Dal
{
    /// <summary>
    /// A static class with no fields; every method works only on its arguments and on the static
    /// settings read from Common.PublicConfig.
    /// </summary>
    public static class Data
    {
        /// <summary>
        /// 解析电影页信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BiliVideo ParseData(string HtmlCode, int Av, bool ApiData = false)
        {
            // Av is stored first so that the part builders can copy VideoInfo.Av into each part
            // they create.
            var VideoInfo = new BiliVideo();
            SetAv(VideoInfo, Av);
            // The extra page is fetched for every call, even when ApiData is true, because
            // GraphVersion comes only from that page. A nonempty GraphVersion later stops the part
            // list from being built in either branch below.
            string PageCode = (string)HttpGet(ConcatObjects(LookupText(6250), Av), GetBilibiliCookie(), false);
            SetGraphVersion(VideoInfo, ExtractText(PageCode, LookupText(6354), LookupText(822), false, 0));

            // When ApiData is true, HtmlCode is expected to be JSON shaped like BiliVideoView;
            // otherwise it is treated as page HTML and read with text markers and regexes.
            if (ApiData)
            {
                VideoInfo.DownLoadData = new List<BiliPInfo>();
                // The JSON is deserialized before the marker checks below, which test the raw text
                // rather than this object.
                BiliVideoView BiliVideoViewInfo = Common.JsonToDictionary.JsonToObject<BiliVideoView>(HtmlCode);

                // On this marker, the title becomes one of two fixed texts, chosen by whether a
                // cookie is configured. The record is returned with only Av, GraphVersion, the
                // title and an empty part list set.
                if (ContainsText(HtmlCode, LookupText(6130)))
                {
                    SetTitle(VideoInfo, AreEqual(GetBilibiliCookie(), "") ? LookupText(6444) : LookupText(6390));
                    return VideoInfo;
                }
                // Either of these two markers gives a third fixed title, with the same early
                // return and the same empty part list.
                if (ContainsText(HtmlCode, LookupText(6112)) || ContainsText(HtmlCode, LookupText(6498)))
                {
                    SetTitle(VideoInfo, LookupText(6516));
                    return VideoInfo;
                }

                // The view title is HTML-decoded here and decoded again after cleanup, so doubly
                // encoded entities are resolved one level each time.
                SetTitle(VideoInfo, HtmlDecode(GetViewTitle(BiliVideoViewInfo)));
                // FormatFileName runs before the HTML decode in the try below, so entities decoded
                // there can still put characters back into the title that FormatFileName would
                // have altered.
                SetTitle(VideoInfo, FormatFileName(GetTitle(VideoInfo)));
                // Every match of the LookupText(6546) pattern is removed. The same pattern is
                // stripped from the description here and from the title, description and uploader
                // sign in the HTML branch.
                SetTitle(VideoInfo, RegexReplace(GetTitle(VideoInfo), LookupText(6546), ""));
                // If decoding throws, the title keeps its value from the previous step.
                try
                {
                    SetTitle(VideoInfo, HtmlDecode(GetTitle(VideoInfo)));
                }
                catch
                {
                }
                SetDescription(VideoInfo, HtmlDecode(GetVideoViewDescription(BiliVideoViewInfo)));
                SetDescription(VideoInfo, RegexReplace(GetDescription(VideoInfo), LookupText(6546), ""));
                // The author name is HTML-decoded, while the face URL is stored exactly as
                // received.
                SetUp(VideoInfo, HtmlDecode(GetAuthor(BiliVideoViewInfo)));
                SetUpImage(VideoInfo, GetFace(BiliVideoViewInfo));
                // AddTime and LastUpdateTime both get the current local time as a Unix integer.
                // The HTML branch sets BilibiliTime instead of AddTime.
                SetAddTime(VideoInfo, ToUnixTime(GetNow()));
                SetLastUpdateTime(VideoInfo, ToUnixTime(GetNow()));
                // Pic is converted with ToString(), so it must be non-null here or the call throws
                // out of ParseData.
                SetImg(VideoInfo, GetPic(BiliVideoViewInfo).ToString());
                SetSubSort(VideoInfo, GetTypeName(BiliVideoViewInfo));
                // The top-level sort is derived from the sub-sort name through the fixed table in
                // GetSortName. A name that is not listed gets the default text.
                SetSort(VideoInfo, GetSortName(GetSubSort(VideoInfo)));

                // When GraphVersion is nonempty DownLoadData stays the empty list set above,
                // and no parts are returned.
                if (AreEqual(GetGraphVersion(VideoInfo), ""))
                    VideoInfo.DownLoadData = BuildPartsFromView(BiliVideoViewInfo, VideoInfo);
                return VideoInfo;
            }

            // Each key in Common.PublicConfig.NeedLoginKeys is searched for in the page. The loop
            // stops at the first key found.
            bool NeedLogin = false;
            foreach (string Key in Common.PublicConfig.NeedLoginKeys)
            {
                if (ContainsText(HtmlCode, Key))
                {
                    NeedLogin = true;
                    break;
                }
            }
            if (NeedLogin)
            {
                // Uses the same two-way choice of title as the API branch: one text when no cookie
                // is set, the other when one is set.
                SetTitle(VideoInfo, AreEqual(GetBilibiliCookie(), "") ? LookupText(6444) : LookupText(6390));
                VideoInfo.DownLoadData = new List<BiliPInfo>();
                return VideoInfo;
            }
            // A page that begins with this marker is treated as an error response. The whole page
            // text becomes the exception message and goes to the caller.
            if (StartsWithText(HtmlCode, LookupText(7684)))
                throw new Exception(HtmlCode);

            // If the first start marker yields an empty title, a second start marker is tried with
            // the same end marker.
            SetTitle(VideoInfo, ExtractText(HtmlCode, LookupText(7710), LookupText(7728), false, 0));
            if (AreEqual(GetTitle(VideoInfo), ""))
                SetTitle(VideoInfo, ExtractText(HtmlCode, LookupText(7748), LookupText(7728), false, 0));
            // The title is then cut at one of two end markers. If it contains LookupText(7808), it
            // is cut there; otherwise it is cut at LookupText(7814).
            if (ContainsText(GetTitle(VideoInfo), LookupText(7808)))
                SetTitle(VideoInfo, ExtractText(GetTitle(VideoInfo), "", LookupText(7808), false, 0));
            else
                SetTitle(VideoInfo, ExtractText(GetTitle(VideoInfo), "", LookupText(7814), false, 0));
            // Three literal replacements are applied in sequence, then surrounding whitespace is
            // trimmed.
            SetTitle(VideoInfo, TrimText(ReplaceText(ReplaceText(ReplaceText(GetTitle(VideoInfo), LookupText(7820), LookupText(7826)), LookupText(7832), LookupText(7838)), LookupText(7844), LookupText(7850))));
            SetTitle(VideoInfo, RegexReplace(GetTitle(VideoInfo), LookupText(6546), ""));
            try
            {
                // Here decoding runs before FormatFileName, the reverse of the API branch, so
                // characters produced by decoding still pass through FormatFileName.
                SetTitle(VideoInfo, HtmlDecode(GetTitle(VideoInfo)));
            }
            catch
            {
            }
            SetTitle(VideoInfo, FormatFileName(GetTitle(VideoInfo)));

            // The description, the uploader sign and the uploader name each come from a pair of
            // page markers. The description and the name share the same end marker.
            SetDescription(VideoInfo, ExtractText(HtmlCode, LookupText(7856), LookupText(7916), false, 0));
            SetDescription(VideoInfo, RegexReplace(GetDescription(VideoInfo), LookupText(6546), ""));
            SetUpSign(VideoInfo, ExtractText(HtmlCode, LookupText(7926), LookupText(7980), false, 0));
            SetUpSign(VideoInfo, RegexReplace(GetUpSign(VideoInfo), LookupText(6546), ""));
            SetKey(VideoInfo, ExtractText(HtmlCode, LookupText(7996), LookupText(8050), false, 0));
            SetUp(VideoInfo, ExtractText(HtmlCode, LookupText(8110), LookupText(7916), false, 0));
            try
            {
                // If extraction throws, Mid keeps whatever value it had before this call.
                SetMid(VideoInfo, ExtractText(HtmlCode, LookupText(8160), LookupText(822), false, 0));
            }
            catch
            {
            }
            // An uploader name containing this marker is cleared, and the empty name is then
            // replaced by the default text below.
            if (ContainsText(GetUp(VideoInfo), LookupText(8176)))
                SetUp(VideoInfo, "");
            // Covers both a name that was never found and one cleared just above. Either way the
            // uploader name becomes LookupText(8200).
            if (AreEqual(GetUp(VideoInfo), string.Empty))
                SetUp(VideoInfo, LookupText(8200));

            try
            {
                // Convert.ToInt64 turns a null string into 0, so the fallback to the current time
                // runs only when the extracted text is non-numeric or too large for a long.
                SetBilibiliTime(VideoInfo, ToInt64(ExtractText(HtmlCode, LookupText(8208), LookupText(822), false, 0)));
            }
            catch
            {
                SetBilibiliTime(VideoInfo, ToUnixTime(GetNow()));
            }
            SetLastUpdateTime(VideoInfo, ToUnixTime(GetNow()));

            // Sort and SubSort read group 1 of the second and third matches. With only two
            // matches, Sort is set and the failed index for SubSort leaves it unchanged. With
            // fewer than two, neither is set.
            var SortMatches = (MatchCollection)Matches(HtmlCode, LookupText(8228));
            try
            {
                SetSort(VideoInfo, GetGroup(GetGroups(GetMatch(SortMatches, 1)), 1).ToString());
                SetSubSort(VideoInfo, GetGroup(GetGroups(GetMatch(SortMatches, 2)), 1).ToString());
            }
            catch
            {
            }

            try
            {
                // Convert.ToInt32 turns a null Mid into 0, which skips the avatar fetch.
                // GetUpImage catches its own failures, so this catch is reached only when Mid is
                // non-numeric or too large for an int, and it clears both the sign and the avatar.
                if (ToInt(GetMid(VideoInfo)) > 0)
                    GetUpImage(ref VideoInfo);
            }
            catch
            {
                SetUpSign(VideoInfo, "");
                SetUpImage(VideoInfo, "");
            }

            // The cover image is the text between two markers, with one literal substitution
            // applied.
            SetImg(VideoInfo, ReplaceText(ExtractText(HtmlCode, LookupText(8298), LookupText(8080), false, 0), LookupText(8088), LookupText(8314)));

            if (AreEqual(GetGraphVersion(VideoInfo), ""))
                VideoInfo.DownLoadData = BuildPartsFromHtml(HtmlCode, VideoInfo);
            return VideoInfo;
        }

        /// <summary>
        /// Maps a sub-sort name to a top-level sort name. Groups are checked in order with exact
        /// ordinal equality, the first group containing the name wins, and a name in no group gets
        /// LookupText(7676).
        /// </summary>
        private static object GetSortName(object SubSort)
        {
            if (MatchesAny(SubSort, 6570, 6588, 6606, 6622, 6638, 6650, 6670, 6690)) return LookupText(7578);
            if (MatchesAny(SubSort, 6698, 6710, 6722, 6730, 6742, 6754, 6762)) return LookupText(7586);
            if (MatchesAny(SubSort, 6780, 6788, 6800, 6830, 6860, 6886, 6894, 6908, 6920, 6942)) return LookupText(7594);
            if (MatchesAny(SubSort, 6954, 6972, 6980, 6994)) return LookupText(7602);
            if (MatchesAny(SubSort, 7006, 7018, 7030, 7042, 7054, 7062, 7076, 7090, 7104)) return LookupText(7610);
            if (MatchesAny(SubSort, 7114, 7124, 7140, 7156, 7172, 7188, 7196, 7204, 7212)) return LookupText(7618);
            if (MatchesAny(SubSort, 7220, 7228, 7236, 7246, 7256, 7264, 7272)) return LookupText(7626);
            if (MatchesAny(SubSort, 7280, 7288, 7296, 7306)) return LookupText(7634);
            if (MatchesAny(SubSort, 7324, 7338, 7352, 7364, 7376, 7400)) return LookupText(7642);
            if (MatchesAny(SubSort, 7412, 7424, 7436, 7448, 7460, 7468, 7480)) return LookupText(7650);
            if (MatchesAny(SubSort, 7488, 7500, 7512, 7526, 7540)) return LookupText(7658);
            if (MatchesAny(SubSort, 7554, 7562, 7570)) return LookupText(7668);
            return LookupText(7676);
        }

        /// <summary>
        /// Looks up each key's text on every call and returns true at the first one equal to Text.
        /// An empty key list returns false.
        /// </summary>
        private static bool MatchesAny(object Text, params int[] Keys)
        {
            foreach (int Key in Keys)
            {
                if (AreEqual(Text, LookupText(Key)))
                    return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object GetValueOrEmpty(Dictionary<string, object> Values, object Key)
        {
            // A missing key yields string.Empty instead of a KeyNotFoundException. Key must be a
            // string, or the cast throws.
            return Values.ContainsKey((string)Key) ? Values[(string)Key] : string.Empty;
        }





        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<BiliPInfo> BuildPartsFromView(object View, BiliVideo VideoInfo)
        {
            // View.List is enumerated as key/value pairs, and only the values are used. Parts
            // follow that collection's order.
            var Parts = new List<BiliPInfo>();
            foreach (var Video in ((BiliVideoView)View).List)
            {
                var Item = Video.Value;
                // Convert.ToInt32 throws on a non-numeric CID, and nothing here catches it, so the
                // exception leaves ParseData. PName formats the page number and the part title
                // with the LookupText(4094) format.
                Parts.Add(new BiliPInfo
                {
                    Av = VideoInfo.Av,
                    Cid = Convert.ToInt32(Item.CID),
                    PName = string.Format((string)LookupText(4094), Item.Page, Item.Part),
                    Name = VideoInfo.Title,
                    Provinces = Common.NewC.GetProvinces(VideoInfo.Title),
                    P = Item.Page
                });
            }
            return Parts;
        }




        /// <summary>
        /// Tries part sources in a fixed order: typed pages from the embedded state, then a
        /// dictionary list from the same JSON, then three page regexes, then a single GetCid over
        /// the whole page. The first source that produces parts returns them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<BiliPInfo> BuildPartsFromHtml(object Html, BiliVideo VideoInfo)
        {
            var Parts = new List<BiliPInfo>();
            // The closing text from LookupText(8384) is appended to whatever is extracted, so an
            // extraction that finds nothing leaves exactly that text; the check below tests for
            // this to tell "no initial state in the page" apart from a real JSON body.
            var BilibiliHtmlInitialState = string.Concat(Common.NewC.GetString(((string)Html), (string)LookupText(8320), (string)LookupText(8374), false, 0), (string)LookupText(8384));
            BiliHtmlInitialState __INITIAL_STATE__ = null;
            if (BilibiliHtmlInitialState != (string)LookupText(8384)) __INITIAL_STATE__ = Common.JsonToDictionary.JsonToObject<BiliHtmlInitialState>(BilibiliHtmlInitialState);

            MatchCollection mc;
            // When that check skipped deserialization, __INITIAL_STATE__ is still null here, and
            // the parts come from the page's regex and CID fallbacks below.
            if (__INITIAL_STATE__ != null && __INITIAL_STATE__.VideoData != null)
            {
                // One part per page entry. PName joins the page number, the LookupText(8390)
                // separator and the part title, and P comes straight from the page number.
                foreach (BiliHtmlInitialState.BiliHtmlInitialState_VideoData_PagesItem Pitem in __INITIAL_STATE__.VideoData.Pages)
                {
                    Parts.Add(new BiliPInfo
                    {
                        Av = VideoInfo.Av,
                        Cid = Convert.ToInt32(Pitem.CID),
                        PName = Pitem.Page + (string)LookupText(8390) + Pitem.Part.ToString(),
                        Name = VideoInfo.Title,
                        Provinces = Common.NewC.GetProvinces(VideoInfo.Title),
                        P = Pitem.Page
                    });
                }
                return Parts;
            }

            if (__INITIAL_STATE__ != null)
            {
                // Reached when the state parsed but had no VideoData. The same JSON text is parsed
                // again as a plain dictionary.
                var State = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(BilibiliHtmlInitialState);
                // A missing key makes the indexer throw. A value that is not an ArrayList becomes
                // null and makes the foreach throw. Neither is caught in this method.
                var SourceList = State[(string)LookupText(8396)] as ArrayList;

                foreach (Dictionary<string, object> SourceItem in SourceList)
                {
                    Parts.Add(new BiliPInfo
                    {
                        Av = VideoInfo.Av,
                        Cid = System.Convert.ToInt32(SourceItem[(string)LookupText(4136)]),
                        PName = string.Concat(SourceItem[(string)LookupText(8412)],
                         LookupText(8390), SourceItem[(string)LookupText(4068)]),
                        Name = VideoInfo.Title,
                        Provinces = Common.NewC.GetProvinces(VideoInfo.Title),
                        P = Convert.ToInt32(SourceItem[(string)LookupText(8412)])
                    });
                }
                // Parts found in the dictionary list are the answer; the page's regexes are
                // read only when it holds none.
                if (Parts.Count > 0)
                {
                    return Parts;
                }
            }
            // First regex: group 1 is the HTML-decoded part name and group 2 the CID. P numbers
            // the matches from 1, so three matches give P values 1, 2 and 3.
            mc = Regex.Matches((string)Html, (string)LookupText(8424));
            if (mc.Count > 0)
            {
                for (int i = 0; i < mc.Count; i++)
                {
                    Parts.Add(new BiliPInfo
                    {
                        Av = VideoInfo.Av,
                        Cid = System.Convert.ToInt32(mc[i].Groups[2].Value),
                        PName = HttpUtility.HtmlDecode(mc[i].Groups[1].Value),
                        Name = VideoInfo.Title,
                        Provinces = Common.NewC.GetProvinces(VideoInfo.Title),
                        P = Convert.ToDouble(i + 1)
                    });
                }
                return Parts;
            }
            // Second regex: group 3 is the CID and group 2 the name. The name goes through
            // ToGB2312, is formatted with its 1-based index, and is then decoded.
            mc = Regex.Matches((string)Html, (string)LookupText(8570));
            if (mc.Count > 0)
            {
                for (int i = 0; i < mc.Count; i++)
                {
                    Parts.Add(new BiliPInfo
                    {
                        Av = VideoInfo.Av,
                        Cid = System.Convert.ToInt32(mc[i].Groups[3].Value),
                        PName = HttpUtility.HtmlDecode(string.Format((string)LookupText(4094), i + 1, Common.NewC.ToGB2312(mc[i].Groups[2].Value))),
                        Name = VideoInfo.Title,
                        Provinces = Common.NewC.GetProvinces(VideoInfo.Title),
                        P = Convert.ToDouble(i + 1)
                    });
                }
                return Parts;
            }
            mc = Regex.Matches((string)Html, (string)LookupText(8660));
            // With no matches for the third regex, the whole page is handed to GetCid. This yields
            // exactly one part with P = 1 and whatever name GetCid found, possibly empty.
            if (mc.Count == 0)
            {
                int CID = GetCid(Html, VideoInfo.Av, out var PartName);
                Parts.Add(new BiliPInfo { Av = VideoInfo.Av, Cid = CID, PName = PartName, Name = VideoInfo.Title, Provinces = Common.NewC.GetProvinces(VideoInfo.Title), P = 1 });
                return Parts;
            }
            for (int i = 0; i < mc.Count; i++)
            {
                // Each match's group 1 is appended to a fixed prefix and resolved through GetCid.
                // A failed lookup still adds the part with Cid 0. Group 2 is used as the name only
                // when GetCid returned no name.
                int CID = GetCid(string.Concat((string)LookupText(8736), mc[i].Groups[1].Value), VideoInfo.Av, out var PartName);
                Parts.Add(new BiliPInfo { Av = VideoInfo.Av, Cid = CID, PName = PartName == "" ? Common.NewC.ToGB2312(mc[i].Groups[2].Value) : PartName, Name = VideoInfo.Title, Provinces = Common.NewC.GetProvinces(VideoInfo.Title), P = i + 1 });
            }
            return Parts;

        }

        /// <summary>
        /// 取视频信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetCid(object Source, int Av, out string PartName)
        {
            // Tries each way of finding the CID in turn and stops at the first positive or nonzero
            // result. Only the final redirect route sets PartName, and 0 means every route failed.
            int Cid = 0;
            PartName = "";
            try
            {
                try
                {
                    // First a direct parse from the source text; ExtractText or Convert.ToInt32
                    // throwing on a missing or non-numeric value only leaves Cid at 0 and moves on
                    // to the next strategy.
                    Cid = ToInt(ExtractText(Source, LookupText(8786), "", false, 0));
                }
                catch { }
                if (Cid > 0)
                {
                    return Cid;
                }
                // A source that starts with this marker is fetched with the configured cookie. The
                // response text replaces Source for the searches below.
                if (StartsWithText(Source, LookupText(8800)))
                {
                    Source = HttpGet(Source, GetBilibiliCookie(), false);
                }
                // The text is lowercased before searching, so these markers match only in
                // lowercase. TryParse leaves Cid at 0 on failure, which lets the next pair be
                // tried.
                int.TryParse((string)ExtractText(ToLowerText(Source), LookupText(8812), LookupText(1232), false, 0), out Cid);
                if (Cid == 0)
                    int.TryParse((string)ExtractText(ToLowerText(Source), LookupText(8824), LookupText(822), false, 0), out Cid);
                if (Cid == 0)
                    int.TryParse((string)ExtractText(ToLowerText(Source), LookupText(8840), LookupText(4236), false, 0), out Cid);
                if (Cid == 0)
                {
                    // The lookup URL is formatted from the protocol prefix and the Av number. An
                    // empty redirect target skips this route and returns 0.
                    string RedirectUrl = (string)Get302Url(FormatString(LookupText(8854), Common.PublicConfig.HttpProt, Av));
                    if (IsNotEqual(RedirectUrl, ""))
                    {
                        // The id is the text after the LookupText(8928) marker, up to the end of
                        // the redirect URL. It is used both in the GET URL and in the POST body.
                        var RedirectId = (string)ExtractText(RedirectUrl, LookupText(8928), "", false, 0);
                        var Json = (string)HttpGet(ConcatFour(Common.PublicConfig.HttpProt, LookupText(8934), RedirectId, LookupText(9018)), "", false);
                        var Result = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json);
                        // Nested casts through three dictionary levels; any missing key or wrong
                        // type throws, and the outer catch then returns Cid, which is still 0, with
                        // PartName left empty.
                        PartName = ((Dictionary<string, object>)((Dictionary<string, object>)Result[(string)LookupText(3392)])[(string)LookupText(9032)])[(string)LookupText(9064)].ToString();
                        PartName = (string)HtmlDecode(PartName);
                        // The POST is sent without a cookie, unlike the page fetch above,
                        // which passes the Bilibili cookie.
                        Json = (string)PostHttp(ConcatTwo(Common.PublicConfig.HttpProt, LookupText(9086)), ConcatTwo(LookupText(9174), RedirectId), "", false);
                        Result = Common.JsonToDictionary.JsonToObject<Dictionary<string, object>>(Json);
                        // Convert.ToInt32 on the object accepts either a JSON number or a numeric
                        // string.
                        Cid = ToInt32(((Dictionary<string, object>)Result[(string)LookupText(3392)])[(string)LookupText(4136)]);
                    }
                }
            }
            catch { }
            return Cid;
        }

        /// <summary>
        /// 取视频信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetUpImage(ref BiliVideo VideoInfo)
        {
            // VideoInfo is passed by ref but never reassigned; only its UpImage field changes. Any
            // failure in the request, the JSON or a missing Data object leaves UpImage unchanged.
            string htmlCode = string.Empty;
            try
            {
                using (var wc = new WebClient())
                {
                    // UTF-8 is set on the client before the request so that the response text is
                    // decoded as UTF-8.
                    wc.Encoding = Encoding.UTF8;
                    SetHeader(GetHeaders(wc), LookupText(9200), Common.PublicConfig.Accept_Language);
                    SetHeader(GetHeaders(wc), LookupText(9234), LookupText(9262));
                    SetHeader(GetHeaders(wc), LookupText(9362), LookupText(9380));
                    // Sends the form body, made of a fixed prefix followed by Mid, using the
                    // method text from LookupText(9536). The three headers set above go with it.
                    htmlCode = (string)UploadString(wc, ConcatTwo(Common.PublicConfig.HttpProt, LookupText(9450)), LookupText(9536), ConcatTwo(LookupText(9548), GetMid(VideoInfo)));

                    var upInfo = Common.JsonToDictionary.JsonToObject<Mode.Bilibili.BiliUpInfo>(htmlCode);
                    // A null Data makes the cast yield null and the Face read throw. The catch
                    // below absorbs that.
                    SetUpImage(VideoInfo, GetUpFace(GetData(upInfo)));
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The helpers from here down cast their object arguments to the expected type. Passing
        /// anything else throws InvalidCastException.
        /// </summary>
        internal static void SetAv(object Video, int Value) => ((Mode.BiliVideo)Video).Av = Value;



        /// <summary>
        /// Returns the text stored under Index. The markers, patterns, dictionary keys and fixed
        /// messages used above all come through here.
        /// </summary>
        internal static object LookupText(int Index)
        {
            return StringResources.pLdEALGZaayqDKfGaj.O3d2sZLsrI(Index);
        }

        internal static object ConcatObjects(object First, object Second)
        {
            return string.Concat(First, Second);
        }

        internal static object GetBilibiliCookie()
        {
            return Common.PublicConfig.BilibiliCookie;
        }

        internal static object HttpGet(object Url, object Cookie, bool Option)
        {
            return Common.NewC.GET_HTTP((string)Url, (string)Cookie, Option);
        }

        /// <summary>
        /// Every call in this class passes false and 0 for the last two arguments.
        /// </summary>
        internal static object ExtractText(object Text, object Start, object End, bool Option, int Index)
        {
            return Common.NewC.GetString((string)Text, (string)Start, (string)End, Option, Index);
        }

        internal static void SetGraphVersion(object Video, object Value) => ((Mode.BiliVideo)Video).GraphVersion = (string)Value;
        internal static bool ContainsText(object Text, object Value) => ((string)Text).Contains((string)Value);

        /// <summary>
        /// Plain string equality after casting. Null equals only null, and a non-string argument
        /// throws.
        /// </summary>
        internal static bool AreEqual(object First, object Second)
        {
            return (string)First == (string)Second;
        }

        internal static void SetTitle(object Video, object Value) => ((Mode.BiliVideo)Video).Title = (string)Value;
        internal static object GetViewTitle(object View) => ((Mode.Bilibili.BiliVideoView)View).Title;

        internal static object HtmlDecode(object Text)
        {
            return HttpUtility.HtmlDecode((string)Text);
        }

        internal static object GetTitle(object Video) => ((Mode.BiliVideo)Video).Title;

        internal static object FormatFileName(object Text)
        {
            return Common.NewC.FormatFileName((string)Text);
        }

        internal static object RegexReplace(object Text, object Pattern, object Replacement)
        {
            return Regex.Replace((string)Text, (string)Pattern, (string)Replacement);
        }

        internal static object GetVideoViewDescription(object View) => ((Mode.Bilibili.BiliVideoView)View).Description;
        internal static void SetDescription(object Video, object Value) => ((Mode.BiliVideo)Video).Description = (string)Value;
        internal static object GetDescription(object Video) => ((Mode.BiliVideo)Video).Description;

        internal static object GetAuthor(object View) => ((Mode.Bilibili.BiliVideoView)View).Author;

        internal static void SetUp(object Video, object Value) => ((Mode.BiliVideo)Video).Up = (string)Value;
        internal static object GetFace(object View) => ((Mode.Bilibili.BiliVideoView)View).Face;

        internal static void SetUpImage(object Video, object Value) => ((Mode.BiliVideo)Video).UpImage = (string)Value;
        /// <summary>
        /// Local time rather than UTC is what ToUnixTime converts.
        /// </summary>
        internal static System.DateTime GetNow()
        {
            return System.DateTime.Now;
        }

        internal static int ToUnixTime(System.DateTime Time)
        {
            return Common.NewC.ConvertDateTimeInt(Time);
        }

        internal static void SetAddTime(object Video, int Value) => ((Mode.BiliVideo)Video).AddTime = Value;
        internal static void SetLastUpdateTime(object Video, int Value) => ((Mode.BiliVideo)Video).LastUpdateTime = Value;

        internal static object GetPic(object View) => ((Mode.Bilibili.BiliVideoView)View).Pic;

        internal static void SetImg(object Video, object Value) => ((Mode.BiliVideo)Video).Img = (string)Value;
        internal static object GetTypeName(object View) => ((Mode.Bilibili.BiliVideoView)View).TypeName;
        internal static void SetSubSort(object Video, object Value) => ((Mode.BiliVideo)Video).SubSort = (string)Value;
        internal static object GetSubSort(object Video) => ((Mode.BiliVideo)Video).SubSort;

        internal static void SetSort(object Video, object Value) => ((Mode.BiliVideo)Video).Sort = (string)Value;
        internal static object GetGraphVersion(object Video) => ((Mode.BiliVideo)Video).GraphVersion;
        internal static bool StartsWithText(object Text, object Value) => ((string)Text).StartsWith((string)Value);
        internal static object ReplaceText(object Text, object OldValue, object NewValue) => ((string)Text).Replace((string)OldValue, (string)NewValue);
        internal static object TrimText(object Text) => ((string)Text).Trim();
        internal static void SetUpSign(object Video, object Value) => ((Mode.BiliVideo)Video).UpSign = (string)Value;
        internal static object GetUpSign(object Video) => ((Mode.BiliVideo)Video).UpSign;


        internal static void SetKey(object Video, object Value) => ((Mode.BiliVideo)Video).Key = (string)Value;
        internal static void SetMid(object Video, object Value) => ((Mode.BiliVideo)Video).Mid = (string)Value;
        internal static object GetUp(object Video) => ((Mode.BiliVideo)Video).Up;

        internal static long ToInt64(object Text)
        {
            return Convert.ToInt64((string)Text);
        }

        internal static void SetBilibiliTime(object Video, long Value) => ((Mode.BiliVideo)Video).BilibiliTime = Value;
        internal static object Matches(object Text, object Pattern)
        {
            return Regex.Matches((string)Text, (string)Pattern);
        }

        internal static object GetMatch(object Collection, int Index) => ((System.Text.RegularExpressions.MatchCollection)Collection)[Index];
        internal static object GetGroups(object Match) => ((System.Text.RegularExpressions.Match)Match).Groups;
        internal static object GetGroup(object Groups, int Index) => ((System.Text.RegularExpressions.GroupCollection)Groups)[Index];
        internal static object GetMid(object Video) => ((Mode.BiliVideo)Video).Mid;

        /// <summary>
        /// Like ToInt64, a null string gives 0 rather than an exception, while non-numeric text
        /// throws FormatException.
        /// </summary>
        internal static int ToInt(object Text)
        {
            return Convert.ToInt32((string)Text);
        }

        internal static object ToLowerText(object Text)
        {
            return ((string)Text).ToLower();
        }

        internal static object FormatString(object Format, object First, object Second)
        {
            return string.Format((string)Format, First, Second);
        }

        internal static object Get302Url(object Url)
        {
            return Common.NewC.Get302Url((string)Url);
        }

        internal static bool IsNotEqual(object First, object Second)
        {
            return (string)First != (string)Second;
        }

        /// <summary>
        /// Each argument is cast to string. Null pieces are concatenated as empty.
        /// </summary>
        internal static object ConcatFour(object First, object Second, object Third, object Fourth)
        {
            return string.Concat((string)First, (string)Second, (string)Third, (string)Fourth);
        }

        internal static object ConcatTwo(object First, object Second)
        {
            return string.Concat((string)First, (string)Second);
        }

        internal static object PostHttp(object Url, object PostData, object Cookie, bool Option)
        {
            return Common.NewC.POST_HTTP((string)Url, (string)PostData, (string)Cookie, Option);
        }

        internal static int ToInt32(object Value)
        {
            return Convert.ToInt32(Value);
        }

        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        internal static void SetEncoding(object Client, object Value) => ((System.Net.WebClient)Client).Encoding = (System.Text.Encoding)Value;
        internal static object GetHeaders(object Client) => ((System.Net.WebClient)Client).Headers;

        /// <summary>
        /// Set replaces any existing value for the header name instead of appending a second value.
        /// </summary>
        internal static void SetHeader(object Headers, object Name, object Value) => ((System.Collections.Specialized.NameValueCollection)Headers).Set((string)Name, (string)Value);
        internal static object UploadString(object Client, object Url, object Method, object Body) => ((System.Net.WebClient)Client).UploadString((string)Url, (string)Method, (string)Body);
        internal static object GetData(object UpInfo) => ((Mode.Bilibili.BiliUpInfo)UpInfo).Data;
        internal static object GetUpFace(object UpData) => ((Mode.Bilibili.BiliUpInfo.BiliUpInfo_Data)UpData).Face;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int FormatCID(int Cid, BiliVideo VideoInfo, Dictionary<string, object> Temp)
        {
            // The incoming CID is kept as the last fallback. If the resolver returns 0, the first
            // part's CID is used, and only then the original. For example, with Cid 5, a resolver
            // result of 0 and no parts, the method returns 5. DownLoadData must be non-null
            // whenever the resolver returns 0.
            var OriginalCid = Cid;
            if (Temp.ContainsKey((string)LookupText(9560)) && Temp.ContainsKey((string)LookupText(4030)))
            {
                Cid = Bilibili.GetAnimeCIDForAnimeIDAndEpisodeID(Convert.ToInt32(Temp[(string)LookupText(9560)]), Convert.ToInt32(Temp[(string)LookupText(4030)]));
                if (Cid == 0 && VideoInfo.DownLoadData.Count > 0) { Cid = VideoInfo.DownLoadData[0].Cid; }

                if (Cid == 0) Cid = OriginalCid;
                return Cid;
            }
            // When either key is missing, the CID is returned unchanged.
            return Cid;
        }
    }


}
