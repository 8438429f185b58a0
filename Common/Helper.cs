/*
 * Downloads a video's comment XML by its numeric id, saves it as UTF-8 at the given path, then
 * runs an external converter on that file to make an ASS subtitle file.
 */
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Common
{
    public static class Helper
    {
        #region 下载弹幕XML文件
        /// <summary>
        /// 下载弹幕XML文件
        /// </summary>
        /// <param name="saveFilePath">保存本地文件路径</param>
        /// <param name="cid">CID</param>
        /// <returns>true:成功;false:失败</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DownloadXmlFile(string saveFilePath, int cid)
        {
            try
            {
                // The scheme comes from PublicConfig.HttpProt and the id becomes the file name.
                string RealDownloadXmlpath = string.Format("{0}://comment.bilibili.com/{1}.xml", PublicConfig.HttpProt, cid);
                //下载xml
                string txt = NewC.GET_HTTP(RealDownloadXmlpath, "", false);//获取xml文件
                File.WriteAllText(saveFilePath, txt, Encoding.UTF8);//保存xml

                // GetAss catches its own exceptions, so a failed conversion still yields true;
                // only download or write errors return false.
                GetAss(saveFilePath);

                return true;
            }
            catch { return false; }
        }
        #endregion

        #region 弹幕转ass
        /// <summary>
        /// 弹幕转ass
        /// </summary>
        /// <param name="XmlPath">本地xml弹幕的路径</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetAss(string XmlPath)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = PublicConfig.Danmu2AssFilePath;//文件名
                // Quoting keeps paths with spaces as one argument; filter.txt is relative, so it
                // resolves against the working directory the child inherits.
                process.StartInfo.Arguments = "\"" + XmlPath + "\"" + " --pos-lock 1" + " --filter-config filter.txt";
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();//启动转换程序
                // Blocks the caller with no timeout until the converter exits.
                process.WaitForExit();//等待转换完成
                process.Close();
            }
            catch { }
        }
        #endregion
    }
}
