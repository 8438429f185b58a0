/*
 * Holds the program's shared settings as static members of a struct: folder and executable paths
 * built from the startup folder, update and download URLs, feature switches that other code reads
 * and changes at run time, and a few properties with logic behind them. Static field initializers
 * run in text order, then the static constructor creates the config and temp folders, all before
 * any member is first used. URL fields that append RandomMinute or Random compute that suffix
 * once, when the type initializes, so it stays fixed for the life of the process. The cookie,
 * ffmpeg hash and log properties keep values in private fields, filled from disk, the network or a
 * waiting writer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Holds only static members, so no instance is ever needed; every member is reached as
    /// PublicConfig.Name.
    /// </summary>
    public struct PublicConfig
    {
        /// <summary>
        /// Each path joins a backslash-separated name onto Application.StartupPath, the folder of
        /// the running executable, giving Windows-style absolute paths.
        /// </summary>
        public static readonly string ConfigDir = Application.StartupPath + "\\config";  //保存文件目录
        public static readonly string OrderExeDir = Application.StartupPath + "\\OrderExe"; //保存.exe文件
        public static readonly string UpdateDir = Application.StartupPath + "\\AutoUpdate"; //自动更新目录
        public static readonly string LanguageDir = Application.StartupPath + "\\language"; //语言配置文件夹
        public static readonly string LanguageSaveFile = LanguageDir + "\\config"; //语言保存文件
        public static readonly string LogDir = Application.StartupPath + "\\log";  //存储log文件夹位置
        /// <summary>
        /// Debug and ShowLog are switched on just by a file named debug or showlog existing beside
        /// the executable; the check runs once at type initialization, so adding the file later
        /// only takes effect after a restart.
        /// </summary>
        public static readonly bool Debug = File.Exists(Application.StartupPath + "\\debug");//Debug模式
        public static readonly bool ShowLog = File.Exists(Application.StartupPath + "\\showlog");//是否输出日志数据
        /// <summary>
        /// A major OS version of 6 or above gives "https"; anything lower gives "http".
        /// </summary>
        public static readonly string HttpProt = Environment.OSVersion.Version.Major >= 6 ? "https" : "http";
        /// <summary>
        /// Unlike its neighbours this path is not readonly, so other code can redirect downloads at
        /// run time.
        /// </summary>
        public static string DownloadDir = Application.StartupPath + "\\Downloads"; //保存文件目录
        public static readonly string TempDir = Application.StartupPath + "\\temp"; //保存未开始下载的缓存文件目录
        public static readonly string ImgTempDir = TempDir + "\\img"; //保存图片的目录
        public const string TMP_FILE_EXT = ".tmp"; //临时文件后缀
        public const bool HighQualityAudio = true; //保存的mp3质量

        /// <summary>
        /// RandomMinute is read once here during type initialization, so this URL ends in the
        /// minute the type was first touched and never changes afterwards.
        /// </summary>
        public static readonly string UpdateUrl = "http://transfer.example/update/v" + RandomMinute; //自动更新地址
        public static string UpdateBatFilePath = Application.StartupPath + "\\Auto.bat";  //自动更新执行文件
        public static string DownloadUrlStart = "http://transfer.example"; //下载地址头
        public static readonly string AutoUpInfo = "http://transfer.example/updateinfo.txt?r=" + RandomMinute; //文档说明地址的地址
        public static readonly string FFMPEGFilePath = OrderExeDir + "\\ad_f.exe"; //ffmpeg执行文件
        public static string FFMPEGAutoUpdate = OrderExeDir + "\\ffmpeg.update"; //自动更新下载位置local
        public static string FFMPEGUpdateUrlPath = "https://transfer.example/update/FFMPEG/" + RandomMinute; //更新ffmpeg下载服务器
        public static readonly string UnzipFilePath = Application.StartupPath + "\\Unzip.exe";  //7-ZIP压缩包解压工具
        public static readonly string UnzipUrlPath = "http://transfer.example/update/Unzip/" + RandomMinute; //解压工具下载地址
        /// <summary>
        /// Backing field for FFMPEGFileMD5; an empty string means the value has not been fetched
        /// yet.
        /// </summary>
        static string _ffmpegFileMD5 = string.Empty;
        public static readonly string FFMPEGFileMD5Url = "https://transfer.example/update/FFMPEGMD5/" + RandomMinute; //ffmpeg的MD5值下载地址
        public static readonly string Danmu2AssFilePath = OrderExeDir + "\\danmu2ass.exe";  //弹幕转字幕执行文件
        public static readonly string IronPythonModules = OrderExeDir + "\\IronPython.Modules.dll";  //IronPython.Modules.dll文件
        public static readonly string MicrosoftDynamic = OrderExeDir + "\\Microsoft.Dynamic.dll";          //Microsoft.Dynamic.dll文件
        public static readonly string MicrosoftScriptingAspNet = OrderExeDir + "\\Microsoft.Scripting.AspNet.dll";  //Microsoft.Scripting.AspNet.dll文件
        public static readonly string MicrosoftScripting = OrderExeDir + "\\Microsoft.Scripting.dll";        //Microsoft.Scripting.dll文件
        public static readonly string MicrosoftScriptingMetadata = OrderExeDir + "\\Microsoft.Scripting.Metadata.dll";  //Microsoft.Scripting.Metadata.dll
        public static string MicrosoftScriptingMetadataUrlPath = "http://transfer.example/update/Microsoft.Scripting.Metadata/" + RandomMinute; //MicrosoftScriptingMetadata下载服务器
        public static readonly string BgInfoUrl = "http://transfer.example/update/BGinfo" + RandomMinute; //背景章节信息下载地址
        public static readonly string JoinUsUrl = "http://transfer.example/update/joinus/" + RandomMinute; //加入我们图片下载地址
        public static readonly string AdJsonUrl = "http://transfer.example/update/Ad/" + RandomMinute; //启动广告下载地址
        public static readonly string BgConfigPath = ConfigDir + "\\BGInfo"; //背景章节信息
        public static readonly string BgImagePath = ConfigDir + "\\image"; //背景图片文件
        public static readonly string DIYBgPath = ConfigDir + "\\DIYBg"; //自定义背景图片
        public static readonly string CNZZUrl = "http://c3z.cnzz.com/sta.jsp?id=YOUR_SITE_ID&M=" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(3); //统计地址
        public static readonly double DLength = 5.0;//已下载的文件大小小于5MB的时候会尝试重新下载
        public static readonly string ConfigFilePath = ConfigDir + "\\SettingPath"; //配置文件，记录配置记录（路径等）
        public static readonly string ShowFilepath = Application.StartupPath + "\\showF"; //是否显示文件
        public static bool TaskBlank = true;  //是否为空白新建任务
        public static bool GetBarrage = false;  //是否获取弹幕
        public static readonly string CurlPath = OrderExeDir + "\\curl.exe";//执行程序路径
        public static string CurlMd5 = "C988EB245123D36C027F1DA5CD0F9AB4";        //执行程序MD5
        public static readonly string CurlSSLPath = OrderExeDir + "\\curl.ssl.exe";//执行程序路径
        public static string CurlSSLMd5 = "2DFC1C49A08139FE246CAD9A069BBE53";        //执行程序MD5 curlssl
        public static string CurlDownUrl = "http://transfer.example/dy/Curl/" + RandomMinute; //下载执行程序
        public static string CurlSSLDownUrl = "http://transfer.example/dy/CurlSSl/" + RandomMinute; //下载执行程序
        public static bool CurlDownType = false;//false curl true curl_ssl
        public static bool ForcedEnabled = false; //是否强制开启下载线程数
        public static int MaxTask = 1; //队列最多同时完成任务数
        public static object NowTask_lock = new object();
        public static int NowTask = 0; //当前正在进行的任务数量
        public static int MaxDownThreadNum = 3; //默认单片下载线程数
        public static bool speedMode = true; //是否使用速度模式
        public static float MaxSpeed = 1.5f;//速度限制
        public static int MaxDownloadErrorNum = 60;  //每片最大错误重试次数
        public static float NewMaxSpeed = 0; //取值范围0 - 8192 kb/s,0表示不限制
        public static bool ShowDownTips = true;  //是否显示提示窗口
        public static bool PlayDownedSound = false;  //提示下载完成音乐
        public static string HistoryPath = ConfigDir + "\\History"; //下载记录保存路径
        public static string HistoryListPath = ConfigDir + "\\HistoryList"; //下载记录保存路径
        public static bool MonitorClip = true;  //监控剪贴板
        public static bool MonitorClip_AutoOpen = false;//开启监控剪贴板后打开下载中心
        public static bool LowProfile = false; //低调模式，自动关闭一些窗口（视频下载前的窗口），
        public static string CloseFIPSPath = OrderExeDir + "\\ad_f.exe";  //关闭F执行文件
        public static int CloseFIPSFileLength = 11264; //关闭F执行文件长度
        /// <summary>
        /// Unlike the other URLs this one ends in a fresh System.Random double drawn at type
        /// initialization and formatted with the current culture.
        /// </summary>
        public static string CloseFIPSUrl = "http://transfer.example/update/CloseF/" + new System.Random().NextDouble(); //CloseFIPSUrl下载服务器
        public static string BilibiliCookieFilePath = ConfigDir + "\\Bili.ini"; //b站Cookie配置文件
        /// <summary>
        /// Backing field for BilibiliCookie; an empty string makes the next read try the file.
        /// </summary>
        static string _bilibiliCookie = "";
        public static string BilibiliCookie         //b站Cookie
        {
            // Caches the value first, then writes it AES-encrypted as UTF-8 text; any encryption
            // or write error is swallowed, so the in-memory value still holds for this run even if
            // the file was not updated.
            set
            {
                _bilibiliCookie = value;
                try
                {
                    File.WriteAllText(BilibiliCookieFilePath, Aes.Encrypt_AES(value), System.Text.Encoding.UTF8);
                }
                catch
                {
                }
            }
            // Goes to disk only while the cache is empty; once a non-empty cookie is loaded or
            // set, it is returned without rereading the file. A missing file or failed decrypt
            // leaves the empty string, and the next read tries again.
            get
            {
                try
                {
                    if (_bilibiliCookie == "" && File.Exists(BilibiliCookieFilePath))
                    {
                        _bilibiliCookie = Aes.Decrypt_AES(File.ReadAllText(BilibiliCookieFilePath, System.Text.Encoding.UTF8));
                    }
                }
                catch
                {
                }
                return _bilibiliCookie;
            }
        }
        public static bool BilibiliIsLogin = false;//b站是否登录
        public static string AppID = "YOUR_APP_ID";//AppID
        public static string SK = "YOUR_SECRET_KEY";//SK
        public static string DownInfoPath = ConfigDir + "\\DownInfo";//下载完时生成恢复源数据
        public static string DownInfoPathBak = ConfigDir + "\\DownInfoBak";//下载完时生成恢复源数据 处理死亡
        public static string AudioFormat = ".mp3";//提取视频中音频转换成的格式
        public static string ExtractAudioFilePath = Application.StartupPath + "\\ExtractAudio.exe";//提取视频音频
        public static string ExtractMp4FilePath = Application.StartupPath + "\\ExtractMp4.exe";//提取视频mp4格式
        public static string[] NeedLoginKeys = { "needlogin", "JSON写入文件错误", "错误代码：22003" }; //需要登录的关键字
        public static string RegProtocolConfigPath = ConfigDir + "\\RegProtocol"; //存储是否注册过flv,tsy协议

        /// <summary>
        /// Formats the current local time as twelve digits, year through minute, so every read
        /// within the same minute returns the same text.
        /// </summary>
        public static string RandomMinute //每分钟发生变化
        {
            get
            {
                return DateTime.Now.ToString("yyyyMMddHHmm");
            }
        }

        public static string Random //随机数，URL参数使用
        {
            get
            {
                // NextDouble yields a value in [0,1); the invariant culture fixes the decimal
                // point as a dot, and Substring(2) drops the leading "0.", so for example 0.4817
                // becomes "4817".
                return (PublicVar.Random.NextDouble().ToString(System.Globalization.CultureInfo.InvariantCulture)).Substring(2);
            }
        }

        public static string FFMPEGFileMD5 //ffmpeg的MD5值，为空时从服务器获取
        {
            get
            {
                // A fetched value is kept for later reads; if the request yields an empty string,
                // the next read asks the server again. Assigning through the setter skips the
                // request entirely.
                if (_ffmpegFileMD5 == string.Empty)
                    _ffmpegFileMD5 = NewC.GET_HTTP(FFMPEGFileMD5Url, "", false);
                return _ffmpegFileMD5;
            }
            set
            {
                _ffmpegFileMD5 = value;
            }
        }

        #region 弹出通讯接口
        /// <summary>
        /// Evaluated once, before the static constructor body runs, so it reflects whether the file
        /// existed when the type was first used.
        /// </summary>
        public static bool RegProtocolExists = File.Exists(RegProtocolConfigPath);

        public static List<string> analysisClickList = new List<string>();

        public static string Language = "";           //语言标识   "" = chinese,english,thailand
        public static bool JJ_Get = false;  //是否进行特定变化后获取下载信息地址
        public static string HTTP_UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/44.0.2403.130 Safari/537.36"; //http请求UA
        public static string HTTP_UserAgentMobile = "Mozilla/5.0 (Linux; Android 5.0; vivo Y51L Build/LRX22G; wv) AppleWebkit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/43.0.2357.121 Mobile Safari/537.36"; //http请求UA
        public static string Accept_Language = "zh-CN,zh;q=0.8,zh-TW;q=0.6";  //http请求 Accept-Language
        public static bool FileNameAppendSource = true;//文件名后是否追加来源追加利于管理

        public static string SocketAddress = "127.0.0.1";
        public static int SocketPort = 10010;
        public static bool UseHelpClient = false; //是否使用tcp端口

        public static bool AutoFlvToMp4 = true; //下载结束的时候自动修改为mp4格式
        static string _logData = "";//完成下载记录日志
        static readonly object _logData_lock = new object();
        /// <summary>
        /// Works as a one-slot mailbox between threads: set places one entry and get takes it out
        /// and empties the slot.
        /// </summary>
        public static string LogData    //完成下载的视频文件
        {
            set
            {
                // With ShowLog off, assignments are dropped and reads always return an empty
                // string.
                if (ShowLog)
                {
                    // The lock lets only one writer wait at a time; the reader does not take it,
                    // so it can empty the slot while a writer is waiting. A writer polls every 10
                    // ms until the previous entry is taken, and assigning an empty string leaves
                    // the slot free for the next writer.
                    lock (_logData_lock)
                    {
                        //等待上一条被取走
                        while (_logData != "")
                            System.Threading.Thread.Sleep(10);
                        _logData = value;
                    }
                }
            }
            get
            {
                //取得之后清空
                string data = "";
                if (ShowLog && _logData != "")
                    data = _logData;
                // The slot is cleared on every read, whether or not ShowLog is on.
                _logData = "";
                return data;
            }
        }

        //质量监控自动修复下载队列数据记录
        public static Dictionary<string, string> QA_AutoRepair = new Dictionary<string, string>(){{"windows服务器Socket权限," +
            "防止其他应用程序侦听相同的 TCP", OrderExeDir + "\\918.html"},{"请求的操作不能在使用用户映射区域打开的文件上执行。", OrderExeDir + "\\ad_f.exe"}};

        /// <summary>
        /// Keyed by the same error texts as QA_AutoRepair, with download addresses as values; the
        /// first value holds {0} and {1} placeholders for string.Format. Random is read once here,
        /// so each value keeps the same suffix for the whole run.
        /// </summary>
        public static Dictionary<string, string> QA_AutoRepairDown = new Dictionary<string, string>(){{"windows服务器Socket权限," +
            "防止其他应用程序侦听相同的 TCP","修复 请求的操作不能在使用用户映射区域打开的文件上执行。{0}/1.list-{1}.html" + Random},{"请求的操作不能在使用用户映射区域打开的文件上执行。","http://transfer.example/update/CloseF/" + Random}};

        public static List<string> QA_AutoRepairRestart = new List<string>(){"请求的操作不能在使用用户映射区域打开的文件上执行。"};

        public static bool LiveAutoGetAward = true; //直播自动领取奖励标识
        public static bool LiveAutoSign = true; //直播自动签到标识

        //网络测试检测项目（dnsip)
        public static string[] NetworkTestErrorKey = new string[] { "dnsip", "Sinkhole_HTTP_Detected", "Microsoft DNS Proxy Name Error", "drwatson" };

        #endregion
        public static bool MinWindowAutoHide = true; //是否启用最小化窗口自动隐藏主窗口
        public static bool AllowToShutdownWhenFinished = false; //是否允许下载完成后关机
        public static string WhatAboutShutdownWhenFinished = ""; //关机信息

        public static bool _1080P = true;//默认开启1080P
        public static bool NotShowAD = true;//不显示广告

        /// <summary>
        /// Runs after all field initializers above; Directory.CreateDirectory does nothing for a
        /// folder that already exists, so repeated launches are harmless. Only ConfigDir and
        /// TempDir are created here, not the log, download or image folders.
        /// </summary>
        static PublicConfig()
        {
            Directory.CreateDirectory(ConfigDir);
            Directory.CreateDirectory(TempDir);
        }
    }
}
