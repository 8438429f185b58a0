/*
 * Static helpers for a video-download client, grouped loosely by task: HTTP GET/POST with cookie
 * strings, text extraction between two markers, MD5/SHA1 hashing, Triple DES string encryption,
 * resumable file download, file and path naming, size and time formatting, image conversion
 * between GDI+ and WPF, and registry and process tweaks. The public GET_HTTP and POST_HTTP wrap
 * the private Go and POSTGo and turn exceptions into an empty or error string. The string
 * Encrypt/Decrypt overloads all funnel into the byte-array pair, which derive the key from MD5.
 * DownFile calls CheckDownloadDir first. GetFilePath builds on GetFileName and FormatFileName.
 * GetFileLength shares the static FileLengthCache across calls.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Mode;
using RestSharp;

#endregion

namespace Common
{
    public static class NewC
    {
        /// <summary>
        /// Key text for the Encrypt/Decrypt overloads that take no key. It becomes bytes through
        /// Encoding.Default and is then hashed with MD5 to form the Triple DES key.
        /// </summary>
        private const string ArgumentKey = "YOUR_ENCRYPTION_KEY";

        /// <summary>
        /// Content lengths remembered by GetFileLength, keyed by the URL's LocalPath only. Two URLs
        /// with the same path but a different host or query share one entry.
        /// </summary>
        private static Dictionary<string, long> FileLengthCache = new Dictionary<string, long>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GET_HTTP(string url, string cookie = "", bool retError = false)
        {
            DateTime now = DateTime.Now;
            try
            {
                return Go(url, cookie);
            }
            catch (Exception ex)
            {
                var exMsg = ex.ToString();
                if (retError)
                    return "获取网络数据失败！" + exMsg;
                return string.Empty;
            }
            finally
            {
                if (PublicConfig.Debug)
                {
                    Debug.WriteLine("GET_HTTP [" + url + "] 耗时：" +
                                    (DateTime.Now - now).TotalSeconds + "秒！");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string POST_HTTP(string url, string PostData, string Cookie, bool retError)
        {
            try
            {
                return POSTGo(url, PostData, Cookie);
            }
            catch (Exception ex)
            {
                var exMsg = ex.ToString();
                if (retError)
                    return "获取网络数据失败！" + exMsg;
                return string.Empty;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string Go(string url, string cookie)
        {
            RestClient client;
            Uri uri;
            RestRequest request;
            client = new RestClient(url);
            client.UserAgent = PublicConfig.HTTP_UserAgent;
            client.ReadWriteTimeout = 15000;
            client.Timeout = 15000;
            uri = new Uri(url);
            request = new RestRequest(Method.GET);
            request.AddHeader("X-Requested-With", "XMLHttpRequest");
            request.AddHeader("Host", uri.Authority);
            // Each entry is split only at its first '=', so "b=x=y" gives name "b" and value
            // "x=y". An entry with no '=' (including the single empty entry from an empty cookie
            // string) throws on item[1], and the empty catch skips it.
            foreach (var items in cookie.Split(new[] {';'}))
            {
                try
                {
                    var item = items.Split(new[] {'='}, 2);
                    // Names containing a comma are skipped rather than sent.
                    if (!item[0].Contains(","))
                    {
                        request.AddCookie(item[0].Trim(), item[1].Trim());
                    }
                }
                catch
                {
                }
            }
            var result = client.Execute(request).Content;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string POSTGo(string url, string postData, string cookie)
        {
            RestClient client;
            RestRequest request;
            client = new RestClient(url);
            request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddHeader("X-Requested-With", "XMLHttpRequest");
            foreach (var items in cookie.Split(new[] {';'}))
            {
                try
                {
                    var item = items.Split(new[] {'='}, 2);
                    request.AddCookie(item[0].Trim(), item[1].Trim());
                }
                catch
                {
                }
            }
            request.AddParameter("application/x-www-form-urlencoded", postData, ParameterType.RequestBody);
            var result = client.Execute(request).Content;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string shuju, string tou, string wei, bool pd, int weiyi = 0)
        {
            try
            {
                // An empty start marker becomes the newline prepended below, so extraction starts
                // at the beginning. An empty end marker becomes the appended CR, so it runs to the
                // first CR or the end.
                if (tou == string.Empty)
                    tou = "\n";
                if (wei == string.Empty)
                    wei = "\r";
                shuju = "\n" + shuju + "\r";
                string str = shuju.Substring(shuju.IndexOf(tou), shuju.Length - shuju.IndexOf(tou));
                // The cut ends at the end marker's last character plus weiyi. For example, weiyi
                // -1 drops the marker's final character, and a positive weiyi keeps that many
                // characters beyond it.
                str = str.Substring(0, str.IndexOf(wei) + weiyi + wei.Length);
                if (pd == false)
                {
                    // The longer marker is removed first, so a shorter marker that occurs inside
                    // the longer one does not break its removal.
                    if (tou.Length < wei.Length)
                        str = str.Replace(wei, "").Replace(tou, "").Trim();
                    else
                        str = str.Replace(tou, "").Replace(wei, "").Trim();
                }
                return str.Replace("\r", "").Replace("\n", "");
            }
            catch
            {
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLastString(string shuju, string tou, string wei, bool pd, int weiyi)
        {
            try
            {
                if (tou == string.Empty)
                    tou = "\n";
                if (wei == string.Empty)
                    wei = "\r";
                shuju = "\n" + shuju + "\r";
                string str = shuju.Substring(shuju.LastIndexOf(tou), shuju.Length - shuju.LastIndexOf(tou));
                str = str.Substring(0, str.IndexOf(wei) + weiyi + wei.Length);
                if (pd == false)
                {
                    if (tou.Length < wei.Length)
                        str = str.Replace(wei, "").Replace(tou, "").Trim();
                    else
                        str = str.Replace(tou, "").Replace(wei, "").Trim();
                }
                return str.Replace("\r", "").Replace("\n", "");
            }
            catch
            {
                return "";
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConvertDateTimeInt(DateTime time)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = time.Subtract(startTime);
            return (int) toNow.TotalSeconds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetTime(string timeStamp)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return startTime.Add(new TimeSpan(long.Parse(timeStamp + "0000")));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetVer(string FilePath)
        {
            try
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(FilePath);
                var version = versionInfo.FileMajorPart + "." + versionInfo.FileMinorPart;
                return Convert.ToInt32(version.Replace(".", ""));
            }
            catch
            {
                return int.MaxValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMD5HashFromFile(string fileName, bool retError = false)
        {
            try
            {
                var file = new FileStream(fileName, FileMode.Open);
                MD5 md5 = new MD5CryptoServiceProvider();
                var retVal = md5.ComputeHash(file);
                file.Close();
                var sb = new StringBuilder();
                foreach (var t in retVal)
                {
                    sb.Append(t.ToString("x2"));
                }
                return sb.ToString();
            }
            catch when (!retError)
            {
                return string.Empty;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string MD5HashString(string value)
        {
            byte[] bytes = Encoding.GetEncoding("GBK").GetBytes(value);
            MD5 provider = new MD5CryptoServiceProvider();
            byte[] buffer2 = provider.ComputeHash(bytes);
            return buffer2.Aggregate(string.Empty, (current, b) => current + b.ToString("x2"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string strTr(int id)
        {
            return (string)PublicStaticDefine.Lib.dLZ1jsAQY6(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMd5(string str, bool code)
        {
            return code ? MD5HashString(str).ToUpper().Substring(8, 16) : MD5HashString(str).ToUpper();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void KillProcess(string Name)
        {
            var processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                try
                {
                    if (processes[i].ProcessName.ToLower().Contains(Name.ToLower()))
                    {
                        processes[i].Kill();
                    }
                }
                catch
                {
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLog(int Av, double P, int Type, string Data)
        {
            // Retries every second until the write succeeds. The loop ends without writing only
            // once PublicVar.IsExit becomes true, so a persistently failing path blocks the caller
            // until exit.
            while (!PublicVar.IsExit)
            {
                try
                {
                    var dir = Application.StartupPath + @"\Log";
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    var path = dir + string.Format(@"\av{0} type{1} P{2}.txt", Av, Type, P);
                    File.AppendAllText(path, string.Format("{0}{1}{0}{2}", Environment.NewLine, DateTime.Now, Data));
                }
                catch
                {
                    Thread.Sleep(1000);
                    continue;
                }
                break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DownFile(string url, string filePath, int maxError = 0, int errorSleepTime = 0)
        {
            var error = 0;
            CheckDownloadDir(filePath);
            while (true)
            {
                try
                {
                    var oReq = (HttpWebRequest) WebRequest.Create(url);
                    oReq.Method = "GET";
                    oReq.Headers.Set("Accept-Language", PublicConfig.Accept_Language);
                    oReq.UserAgent = PublicConfig.HTTP_UserAgent;
                    oReq.Referer = url;
                    oReq.CookieContainer = new CookieContainer();
                    oReq.ReadWriteTimeout = 120000;
                    // Requests a byte range starting at the partial file's length, so an
                    // interrupted download continues where it stopped.
                    if (File.Exists(filePath + ".tmp"))
                        oReq.AddRange(new FileInfo(filePath + ".tmp").Length);
                    using (var mResponse = (HttpWebResponse) oReq.GetResponse())
                    {
                        using (var output = new FileStream(filePath + ".tmp",
                            mResponse.StatusCode == HttpStatusCode.PartialContent ? FileMode.Append : FileMode.Create))
                        {
                            using (var responseStream = mResponse.GetResponseStream())
                            {
                                var nbytes = new byte[10240];
                                var nReadSize = responseStream.Read(nbytes, 0, nbytes.Length);
                                while (nReadSize > 0)
                                {
                                    output.Write(nbytes, 0, nReadSize);
                                    nReadSize = responseStream.Read(nbytes, 0, nbytes.Length);
                                }
                            }
                        }
                        oReq.Abort();
                    }
                    File.Copy(filePath + ".tmp", filePath, true);
                    File.Delete(filePath + ".tmp");
                    break;
                }
                catch
                {
                    error++;
                    Thread.Sleep(errorSleepTime);
                }
                // The counter is checked after each failure, so maxError 0 allows one attempt and
                // maxError 2 allows three. errorSleepTime milliseconds pass between attempts.
                if (error > maxError)
                {
                    break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToGB2312(string str)
        {
            var reg = new Regex(@"&#x([0-9a-f]{2})([0-9a-f]{2});", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var mc = reg.Matches(str);
            var y = new byte[2];
            foreach (Match z in mc)
            {
                y[0] = (byte) int.Parse(z.Groups[2].Value, NumberStyles.HexNumber);
                y[1] = (byte) int.Parse(z.Groups[1].Value, NumberStyles.HexNumber);
                str = str.Replace(z.ToString(), Encoding.Unicode.GetString(y));
            }
            // Any remaining "&#" is simply removed, so a decimal reference such as "&#65;" is left
            // as "65;".
            return str.Replace("&#", string.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Get302Url(string Url)
        {
            try
            {
                var oReq = (HttpWebRequest) WebRequest.Create(Url);
                oReq.Referer = Url;
                oReq.AllowAutoRedirect = false;
                var mResponse = oReq.GetResponse();
                try
                {
                    return mResponse.Headers["Location"] ?? string.Empty;
                }
                finally
                {
                    if (mResponse != null)
                        mResponse.Dispose();
                }
            }
            catch
            {
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] MakeMD5(byte[] original)
        {
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            return hashmd5.ComputeHash(original);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Encrypt(byte[] original, byte[] key)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            des.Key = MakeMD5(key);

            des.Mode = CipherMode.ECB;
            return des.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Decrypt(byte[] encrypted, byte[] key)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            des.Key = MakeMD5(key);
            des.Mode = CipherMode.ECB;
            return des.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Encrypt(byte[] original)
        {
            var key = Encoding.Default.GetBytes(ArgumentKey);
            return Encrypt(original,
                key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Decrypt(byte[] encrypted)
        {
            var key = Encoding.Default.GetBytes(ArgumentKey);
            return Decrypt(encrypted,
                key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Encrypt(string original)
        {
            try
            {
                return Encrypt(original, ArgumentKey);
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decrypt(string original)
        {
            return Decrypt(original, ArgumentKey, Encoding.Default);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decrypt(string original, string key)
        {
            return Decrypt(original, key, Encoding.Default);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decrypt(string original, Encoding encoding)
        {
            return Decrypt(original, ArgumentKey, encoding);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Encrypt(string original, string key)
        {
            try
            {
                var source = Encoding.Default.GetBytes(original);
                var key_ = Encoding.Default.GetBytes(key);
                return Convert.ToBase64String(Encrypt(source, key_));
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Decrypt(string encrypted, string key, Encoding encoding)
        {
            try
            {
                var source = Convert.FromBase64String(encrypted);
                var key_ = Encoding.Default.GetBytes(key);
                return encoding.GetString(Decrypt(source, key_));
            }
            catch
            {
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatSize(double len)
        {
            var sizes = new[] {"B", "KB", "MB", "GB"};
            int order = 0;
            while (len >= 1024 && order + 1 < sizes.Length)
            {
                order++;
                len = len/1024;
            }

            return string.Format("{0:0.##} {1}", len, sizes[order]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatFileName(string Name)
        {
            var array = new[]
            {
                ".flv", ".mp4", ".mp3", ".flv", ".mp4", ".mhtm", ".avi", ".wmv", ".mpg", ".mpeg", ".3gp", ".mov",
                ".ram", ".m4v", ".hlv"
            };
            Name =
                array.Aggregate(Name, (current, c) => current.Replace(c, ""));
            return HttpUtility.HtmlDecode(Name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFilePath(double P, string Name, string PName, int Av, string Extension, string dirPath = "")
        {
            // A part name containing '?' is discarded entirely.
            if (Regex.IsMatch(PName, @"\?"))
            {
                PName = "";
            }
            if (Name != null && Name.Length > 50)
            {
                Name = Name.Substring(0, 50);
            }
            // When the directory path already contains the title, the title is dropped so it is
            // not repeated in the file name.
            if (dirPath != null && dirPath.Contains(Name))
            {
                Name = "";
            }
            Name = FormatFileName(Name);
            if (PName.Length > 40)
            {
                PName = PName.Substring(0, 40);
            }
            return string.Format(@"{0}\{1} [{2} {3}]{4}",
                string.IsNullOrEmpty(dirPath) ? PublicConfig.DownloadDir : dirPath,
                GetFileName(P, Name, PName), Av, P, Extension);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetFileLength(string Url)
        {
            try
            {
                Uri uri = new Uri(Url);
                // The loop body runs at most once. It either finds a cached entry or fetches and
                // stores one, then breaks.
                while (true)
                {
                    if (FileLengthCache.ContainsKey(uri.LocalPath))
                        break;
                    HttpWebRequest oReq = (HttpWebRequest) WebRequest.Create(Url);
                    oReq.Referer = "upos-hz-mirrorks3.acgvideo.com";
                    oReq.Headers.Add("Accept-Language", PublicConfig.Accept_Language);
                    oReq.UserAgent = PublicConfig.HTTP_UserAgent;
                    oReq.Timeout = 5000;
                    oReq.ReadWriteTimeout = 5000;
                    var mResponse = oReq.GetResponse();
                    long fileSize = mResponse.ContentLength;
                    oReq.Abort();
                    mResponse.Close();
                    FileLengthCache.Add(uri.LocalPath, fileSize);
                    break;
                }
                return FileLengthCache[uri.LocalPath];
            }
            catch
            {
                return 0L;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RegProtocol()
        {
            try
            {
                var BiliKey = Registry.ClassesRoot.CreateSubKey("BiliDan");
                RegistryKey ShellKey = null;
                RegistryKey OpenKey = null;
                RegistryKey UrlKey = null;
                if (BiliKey != null)
                {
                    ShellKey = BiliKey.CreateSubKey("Shell");
                }
                if (ShellKey != null)
                {
                    OpenKey = ShellKey.CreateSubKey("Open");
                }
                if (OpenKey != null)
                {
                    UrlKey = OpenKey.CreateSubKey("Command");
                }
                BiliKey.SetValue("URL Protocol", "");
                var exePath = Application.ExecutablePath;
                if (UrlKey == null)
                    return true;
                UrlKey.SetValue("", "\"" + exePath + "\"" + @" ""%1""");
                return true;
            }
            catch
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FfmpegIsReady()
        {
            string ffmpegMD5 = GetMD5HashFromFile(PublicConfig.FFMPEGFilePath, false).ToUpper();
            if (!File.Exists(PublicConfig.FFMPEGFilePath))
                return false;
            if (ffmpegMD5 == string.Empty)
                return true;
            return ffmpegMD5 == PublicConfig.FFMPEGFileMD5.ToUpper();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetDirLength(string dirPath)
        {
            return GetFileSize.GetDirectorySpace(dirPath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatFileSize(long fileSize)
        {
            if (fileSize < 0)
            {
                throw new ArgumentOutOfRangeException("fileSize");
            }
            else if (fileSize >= 1024*1024*1024)
            {
                return string.Format("{0} G", (fileSize/(double) (1024*1024*1024)));
            }
            else if (fileSize >= 1024*1024)
            {
                return string.Format("{0} MB", (fileSize/(double) (1024*1024)));
            }
            else if (fileSize >= 1024)
            {
                return string.Format("{0} KB", (fileSize/(double) (1024)));
            }
            else
            {
                return string.Format("{0} Bytes", fileSize);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Get_Rand_Int(int Start_Int, int End_Int)
        {
            Random r = new Random(Guid.NewGuid().GetHashCode());
            return r.Next(Start_Int, End_Int); //获取随机数    
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFileName(BiliPInfo Info)
        {
            string PString;
            if (!Info.Name.Contains(Info.PName))
            {
                PString = Info.Name + "_" + Info.PName;
            }
            else if (Info.Name.StartsWith(Info.P + "_"))
            {
                PString = Info.Name;
            }
            else
            {
                PString = string.Format("{0}_{1}", Info.P, Info.Name);
            }
            return PString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFileName(double P, string Name, string PName)
        {
            string PString;
            if (!Name.Contains(PName))
            {
                if (Name == "")
                    PString = FormatFileName(PName) ?? "";
                else
                    PString = FormatFileName(Name) + "_" + FormatFileName(PName);
            }
            else if (Name.StartsWith(P + "_"))
            {
                PString = FormatFileName(Name);
            }
            else
            {
                PString = string.Format("{0}_{1}", P, FormatFileName(Name));
            }
            return PString;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTempFilePath(BiliPInfo Pinfo)
        {
            return string.Format(@"{0}\{1}\{2}_{3}.{4}", PublicConfig.TempDir, Pinfo.Av, Pinfo.P, Pinfo.Cid,
                Pinfo.Type.ToString().ToLower());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetProvinces(string name)
        {
            string provinces = "";
            if (name.Contains("内蒙古"))
            {
                provinces = PinYinConverter.Get("neimenggu");
            }
            else if (name.Contains("新疆"))
            {
                provinces = PinYinConverter.Get("xinjiang");
            }
            else if (name.Contains("西藏"))
            {
                provinces = PinYinConverter.Get("xizang");
            }
            else if (name.Contains("宁夏"))
            {
                provinces = PinYinConverter.Get("ningxia");
            }
            return provinces;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageBrush ImageFileToImageBrush(string filePath,
            Stretch Stretch = Stretch.UniformToFill)
        {
            // CacheOption.OnLoad decodes the whole image during EndInit, so the stream can be
            // closed by the using block without the file staying locked. Freeze makes the image
            // immutable and usable from other threads.
            using (var stream = new FileStream(filePath, FileMode.Open))
            {
                // Create the image element.
                var bitmapImage = new BitmapImage();

                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = stream;
                bitmapImage.EndInit();
                bitmapImage.Freeze();

                var imageBrush = new ImageBrush();
                imageBrush.ImageSource = bitmapImage;
                imageBrush.Stretch = Stretch;
                return imageBrush;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetDicValue(Dictionary<string, object> dic, string key)
        {
            return dic.ContainsKey(key) ? dic[key] : string.Empty;
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource ChangeBitmapToImageSource(Bitmap bitmap)
        {
            try
            {
                var hBitmap = bitmap.GetHbitmap();
                var wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                    hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hBitmap);
                return wpfBitmap;
            }
            catch
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource ChangeBitmapToImageSource(string filePath, bool delFile = true)
        {
            var bitmap = Image.FromFile(filePath) as Bitmap;
            var hBitmap = bitmap.GetHbitmap();
            var wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            bitmap.Dispose();
            if (delFile)
            {
                try
                {
                    File.Delete(filePath);
                }
                catch
                {
                }
            }
            return wpfBitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWinXPSystem()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatSecondToHHmmss(int second)
        {
            TimeSpan ts = new TimeSpan(0, 0, second);
            string t = string.Empty;
            if (ts.Hours > 0)
            {
                t = string.Format("{0:00}:{1:00}:{2:00}",
                    ts.Hours, ts.Minutes, ts.Seconds);
            }
            else if (ts.Hours == 0)
            {
                if (ts.Minutes > 0)
                {
                    t = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
                }
                else if (ts.Minutes == 0)
                {
                    t = string.Format("{0}", ts.Seconds);
                }
            }
            return t;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap GetBytesImage(string Url, bool CutEllipse = false)
        {
            try
            {
                var client = new RestClient(Url);
                client.UserAgent = PublicConfig.HTTP_UserAgent;
                client.ReadWriteTimeout = 15000;
                client.Timeout = 15000;
                var request = new RestRequest(Method.GET);
                // The Host header is a fixed value regardless of Url.
                request.AddHeader("Host", "upos-hz-mirrorks3.acgvideo.com");
                var resp = client.Execute(request);
                var responseBytes = resp.RawBytes;
                if (responseBytes == null)
                    return new Bitmap(0, 0);
                MemoryStream ms = new MemoryStream(responseBytes);
                Image image = Image.FromStream(ms);
                if (CutEllipse)
                {
                    Size size = new Size(image.Width, image.Height);
                    Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);

                    Bitmap bmp = new Bitmap(size.Width, size.Height);
                    using (Graphics gra = Graphics.FromImage(bmp))
                    using (TextureBrush tb = new TextureBrush(image, System.Drawing.Drawing2D.WrapMode.Clamp, rect))
                    {
                        // The target bitmap has the source's size, so both scale factors are 1.
                        // The texture is drawn one-to-one inside the ellipse, and pixels outside
                        // the ellipse stay transparent.
                        tb.ScaleTransform((float) bmp.Width/rect.Width, (float) bmp.Height/rect.Height);
                        gra.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //消除锯齿
                        gra.FillEllipse(tb, new Rectangle(Point.Empty, size));
                    }
                    return bmp;
                }
                // The returned Bitmap keeps reading from ms, so ms must stay undisposed while the
                // bitmap is in use.
                return new Bitmap(ms);
            }
            catch
            {
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFileImage(string Url, bool CutEllipse = false)
        {
            var client = new RestClient(Url);
            client.UserAgent = PublicConfig.HTTP_UserAgent;
            client.ReadWriteTimeout = 15000;
            client.Timeout = 15000;
            var Temp_FilePath =
                PublicConfig.TempDir + @"\" + PublicConfig.Random;
            var request = new RestRequest(Method.GET);
            var resp = client.Execute(request);
            var responseBytes = resp.RawBytes;
            if (responseBytes == null)
                return null;
            MemoryStream ms = new MemoryStream(responseBytes);
            //responseBytes就是图片的数据

            var image1 = Image.FromStream(ms);
            var size = new Size(image1.Width, image1.Height);
            var rect = new Rectangle(0, 0, image1.Width, image1.Height);

            if (CutEllipse)
            {
                var bmp = new Bitmap(size.Width, size.Height);
                using (var gra = Graphics.FromImage(bmp))
                using (var tb = new TextureBrush(image1, System.Drawing.Drawing2D.WrapMode.Clamp, rect))
                {
                    tb.ScaleTransform((float) bmp.Width/rect.Width, (float) bmp.Height/rect.Height);
                    gra.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //消除锯齿
                    gra.FillEllipse(tb, new Rectangle(Point.Empty, size));
                }
                // The ellipse version is saved as PNG so the transparent corners survive. The
                // plain version is saved in its original format.
                using (var file = File.Create(Temp_FilePath)) bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                return Temp_FilePath;
            }
            using (var file = File.Create(Temp_FilePath)) image1.Save(file, image1.RawFormat);
            return Temp_FilePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetHardDiskSpace(string str_HardDiskName)
        {
            long totalSize;
            if (str_HardDiskName.Length > 1)
                str_HardDiskName = str_HardDiskName.Substring(0, 1);
            totalSize = int.MaxValue;
            str_HardDiskName = str_HardDiskName.ToUpper() + @":\";
            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    totalSize = drive.TotalSize;
                }
            }
            return totalSize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            long freeSpace;
            if (str_HardDiskName.Length > 1)
                str_HardDiskName = str_HardDiskName.Substring(0, 1);
            freeSpace = int.MaxValue;
            str_HardDiskName = str_HardDiskName.ToUpper() + @":\";
            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    freeSpace = drive.TotalFreeSpace;
                }
            }
            return freeSpace;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckDownloadDir(string filePath)
        {
            try
            {
                var fi = new FileInfo(filePath);
                if (!fi.Directory.Exists)
                {
                    fi.Directory.Create();
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetIEVer()
        {
            try
            {
                var processName = Process.GetCurrentProcess().ProcessName + ".exe";
                var softwareRegisterCU = Registry.CurrentUser;
                var software =
                    softwareRegisterCU.CreateSubKey(@"Software\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION",
                        RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (software == null) return;
                try
                {
                    software.SetValue(processName, 9999);
                    software.Close();
                }
                catch (Exception ex)
                {
                    Console.Write(ex.Message);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetBase64FromImage(Bitmap bmp)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    ms.Position = 0;
                    var bytes = new byte[ms.Length];
                    ms.Read(bytes, 0, (int) ms.Length);
                    return Convert.ToBase64String(bytes);
                }
            }
            catch (Exception)
            {
                throw new Exception("字符不是Bitmap格式");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Unzip(string zipPath, string toPath)
        {
            try
            {
                var p = new Process();
                p.StartInfo.FileName = PublicConfig.UnzipFilePath;
                p.StartInfo.Arguments = "\"" + zipPath + "\" \"" + toPath + "\"";
                p.Start();
                p.WaitForExit();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 用sha1校验
        /// </summary>
        /// <param name="pathName">需要校验的文件路径名称</param>
        /// <returns>sha1校验值</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSHA1Hash(string pathName)
        {
            string hashSHA1 = "";
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            byte[] bytes_sha1_out;
            try
            {
                // Double quotes are stripped from the path, so a quoted path still opens. The
                // read-only open with ReadWrite sharing lets a file that another process is
                // writing still be hashed.
                FileStream get_file = new FileStream(pathName.Replace("\"", ""), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                bytes_sha1_out = sha1.ComputeHash(get_file);
                get_file.Close();
                // BitConverter gives uppercase pairs such as "AB-CD". Removing the dashes leaves
                // 40 uppercase hex characters. On failure the method returns "".
                hashSHA1 = BitConverter.ToString(bytes_sha1_out);
                hashSHA1 = hashSHA1.Replace("-", "");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return hashSHA1;
        }

    }
}
