/*
 * Calls a remote HTTP service for one content id: GetMp3Url sends a signed, timestamped GET and
 * maps the JSON reply into a ReturnData, and AnalysisClick posts a click record on a new thread.
 * Every format string, JSON key and path comes from GetStringById.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common;
using System.Runtime.CompilerServices;

namespace Dal
{
    public static class Mp3Api
    {
        /// <summary>
        /// 获取MP3相关信息
        /// </summary>
        /// <param name="Cid"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Mode.ReturnData GetMp3Url(int Cid)
        {
            string sign = string.Empty, url = string.Empty, responseContent = string.Empty;
            Dictionary<string, object> dic = null;
            try
            {
                long t = NewC.ConvertDateTimeInt(DateTime.Now);
                // The same t goes into the signed text and the URL, and the signature also covers
                // AppID, Cid and the secret PublicConfig.SK.
                sign = NewC.GetMd5(string.Format(GetStringById(9578), PublicConfig.AppID, Cid, t, PublicConfig.SK), false);
                url = string.Format(GetStringById(9606), PublicConfig.HttpProt, PublicConfig.AppID, Cid, t, sign);
                responseContent = NewC.GET_HTTP(url, "", false);
                dic = JsonToDictionary.JsonToObject<Dictionary<string, object>>(responseContent);
                Mode.ReturnData result = new Mode.ReturnData();
                // A failed request, null reply, missing key or non-numeric code throws here or
                // above and ends in the catch.
                result.Code = Convert.ToInt32(dic[GetStringById(2024)]);
                result.Msg = dic[GetStringById(9758)].ToString();
                result.Data = dic[GetStringById(9768)].ToString();
                return result;
            }
            catch
            {
                // Callers cannot tell which step failed; they only get Code 0 with empty Msg and
                // Data.
                Mode.ReturnData result = new Mode.ReturnData();
                result.Code = 0;
                result.Msg = string.Empty;
                result.Data = string.Empty;
                return result;
            }
        }
        /// <summary>
        /// 统计点击数据
        /// </summary>
        /// <param name="CID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AnalysisClick(int CID, int Type = 0)
        {
            // The caller returns at once; cid and type travel boxed in an object array.
            new Thread(SendClickStat).Start(new object[] { CID, Type });
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SendClickStat(object state)
        {
            bool exist = false;
            // Index 0 must be the cid and index 1 the type, matching the array built in
            // AnalysisClick.
            int cid = (int)((object[])state)[0];
            int type = (int)((object[])state)[1];
            string key = string.Format(GetStringById(9778), cid, type);
            // The key joins cid and type, so each pair is posted at most once while
            // analysisClickList keeps it; the check and the add run under one lock.
            lock (PublicConfig.analysisClickList)
            {
                exist = PublicConfig.analysisClickList.Contains(key);//是否该用户已经请求过访问统计
                if (!exist)
                {
                    PublicConfig.analysisClickList.Add(key);
                }
                else
                {
                    return;
                }
            }
            // The POST runs outside the lock, and the key is already recorded, so a failed POST is
            // not repeated by later calls.
            string url = PublicConfig.HttpProt + GetStringById(9796);
            NewC.POST_HTTP(url, string.Format(GetStringById(9878), cid, type), "", false);//无返回数据
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetStringById(int id)
        {
            return (string)StringResources.pLdEALGZaayqDKfGaj.O3d2sZLsrI(id);
        }
    }
}
