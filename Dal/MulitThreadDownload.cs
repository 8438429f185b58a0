/*
 * Downloads one file over HTTP by splitting its byte range across several threads, and reports
 * status through public fields. Start launches a background thread that resets a per-second byte
 * counter, and a coordinator thread that resolves working links and learns the file size. The
 * coordinator then checks for a finished file and for disk space, and starts one DownFileTask
 * thread per part. Each part is fetched in chunks by GetDownAll into its own chunk files, which
 * are merged into a part file. When the last part reports to ThreadComplete, the parts are merged
 * into savePath and isComplete and isExit are set. allDownloadSize is shared by all threads and
 * changed with Interlocked, and isPause doubles as the stop signal every worker checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mode;
using System.Net;
using System.IO;
using System.Threading;
using Common;
namespace Dal
{
    /// <summary>
    /// 多线程下载类
    /// </summary>
    public class MulitThreadDownload
    {
        /// <summary>
        /// 下载暂停
        /// </summary>
        public bool isPause = false;
        /// <summary>
        /// 合并文件
        /// </summary>
        public bool isMerge = false;
        /// <summary>
        /// 下载是否发生了错误
        /// </summary>
        public bool isError = false;
        /// <summary>
        /// 是否已下载完成
        /// </summary>
        public bool isComplete = false;
        /// <summary>
        /// 关闭下载
        /// </summary>
        public bool isExit = false;
        /// <summary>
        /// 当前下载的大小
        /// </summary>
        public long allDownloadSize = 0;
        /// <summary>
        /// 下载文件总大小
        /// </summary>
        public long fileSize = 0;
        /// <summary>
        /// 文件下载分区编号
        /// </summary>
        public readonly int partIndex = 0;

        /// <summary>
        /// 进度参数
        /// </summary>
        public float Progress
        {
            get
            {
                float progress;
                // Gives a percentage from 0 to 100, for example 25 MB downloaded of 100 MB gives
                // 25. Both zero guards keep a not-yet-known size from producing a division result.
                if (allDownloadSize == 0)
                {
                    progress = 0;
                }
                else if (fileSize == 0)
                {
                    progress = 0;
                }
                else
                {
                    progress = (float)allDownloadSize / fileSize * 100;
                }
                return progress;
            }
        }
        /// <summary>
        /// 错误提示消息
        /// </summary>
        public string errorMsg = "";
        /// <summary>
        /// 为单文件生产link
        /// 用以log输出
        /// 指向的是日志文件夹下当前下载文件的文本文档
        /// </summary>
        private readonly string linkUrl;
        /// <summary>
        /// 额外提示信息，比如：正在下载，正在合并……
        /// </summary>
        public string moreMsg = "";
        /// <summary>
        /// 随机数数据
        /// </summary>
        readonly Random ran = new Random();
        /// <summary>
        /// 哔哩哔哩下载配置信息
        /// </summary>
        readonly JJDownInfo devDownInfo = new JJDownInfo();
        /// <summary>
        /// 保存下载文件的路径
        /// </summary>
        readonly string savePath;
        /// <summary>
        /// 分段临时文件列表
        /// </summary>
        readonly List<string> tempDown = new List<string>();
        /// <summary>
        /// 工作线程
        /// </summary>
        readonly List<Thread> threads = new List<Thread>();
        /// <summary>
        /// 最近一次获取到的有效下载链接
        /// </summary>
        List<string> urls = new List<string>();
        /// <summary>
        /// 文件文件下载最大并发数
        /// </summary>
        readonly int maxThread = 0;
        /// <summary>
        /// 已完成的下载线程数
        /// </summary>
        int syncThread = 0;
        /// <summary>
        /// 同步锁
        /// </summary>
        readonly object downLocker = new object();
        /// <summary>
        /// 监测下载速度
        /// </summary>
        long linkDownSize = 0;
        /// <summary>
        /// 是否手机用户（手机用户URL不同）
        /// </summary>
        bool isMoblie = false;
        /// <summary>
        /// IO文件流列表
        /// </summary>
        readonly List<FileStream> streams = new List<FileStream>();
        /// <summary>
        /// 过滤URL的委托实例
        /// </summary>
        static SystemDelegateFilterUrl filterUrl;
        /// <summary>
        /// 代理过滤URL的绑定函数
        /// </summary>
        /// <param name="tempUrl">输入临时的视频分段链接</param>
        /// <param name="downUrls">获取有效的视频分段链接</param>
        public delegate void SystemDelegateFilterUrl(List<string> tempUrl, List<string> downUrls);
        /// <summary>
        /// 多线程下载类构造函数
        /// </summary>
        /// <param name="_savePath">文件下载保存路径</param>
        /// <param name="DInfo">下载解析配置信息</param>
        /// <param name="_partIndex">文件需下载的分区</param>
        public MulitThreadDownload(string _savePath, JJDownInfo DInfo, int _partIndex = 0)
        {
            // The log file is named after the saved file plus ".txt" in the log directory, so a
            // save path ending in a.flv logs to a.flv.txt.
            linkUrl = PublicConfig.LogDir + @"\" + new FileInfo(_savePath).Name + @".txt";
            devDownInfo = DInfo;
            savePath = _savePath;
            partIndex = _partIndex;
            // maxThread is both the number of parts the file is split into and the count
            // ThreadComplete waits for before the final merge, so it must be at least 1.
            maxThread = PublicConfig.MaxDownThreadNum;//设定最大线程下载数目
            // 设置HTTP连接的最大值为1024
            System.Net.ServicePointManager.DefaultConnectionLimit = 1024;
        }
        /// <summary>
        /// 日志输出
        /// </summary>
        /// <param name="o">日志参数</param>
        private void OutT(string o)
        {
            try
            {
                // Each call appends one timestamped line; any failure is swallowed so logging can
                // never interrupt a download.
                File.AppendAllText(linkUrl, $"{DateTime.Now}==>{o}{Environment.NewLine}");
            }
            catch { }
        }
        /// <summary>
        /// 开启下载线程
        /// </summary>
        public void Start()
        {
            //分离线程，避免下载线程崩溃后服务线程崩溃
            OutT($@"Start Download：{savePath}");
            // The counter-reset thread starts first, so the per-second window used by the throttle
            // in GetDownAll exists before any data arrives. Both threads are background threads
            // and do not keep the process alive.
            Thread dispose = new Thread(DisposeDown)
            {
                IsBackground = true,
            };
            dispose.Start();
            Thread start = new Thread(GetDownloadAllThread)
            {
                IsBackground = true,
            };
            start.Start();
        }
        /// <summary>
        /// 关闭文件相关操作
        /// </summary>
        private void FileClose()
        {
            // Closes every tracked chunk stream and then aborts every worker thread. An error on
            // one item is swallowed so the rest are still handled, and isExit is set in finally
            // whatever happens.
            try
            {
                //关闭流
                foreach (var item in streams)
                {
                    try
                    {
                        item.Close();
                    }
                    catch
                    {
                    }
                }
                //关闭线程
                foreach (var item in threads)
                {
                    try
                    {
                        item.Abort();
                    }
                    catch
                    {
                    }
                }
            }
            catch { }
            finally
            {
                isExit = true;
            }
        }
        /// <summary>
        /// 过滤出有效的url链接
        /// 查询哔哩哔哩的回复情况
        /// </summary>
        /// <param name="tempUrl">筛选的临时地址</param>
        /// <param name="downUrls">获取的有效下载地址</param>
        private void FilterDownUrl(List<string> tempUrl, List<string> downUrls)
        {
            // Probes each candidate in order with a GET whose timeouts are 10 seconds, so the
            // output keeps the caller's ordering. A link that throws or times out is dropped
            // without a log entry.
            foreach (string url in tempUrl)
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    //设置超时时间为10s
                    request.Timeout = 10 * 1000;
                    request.ReadWriteTimeout = 10 * 1000;
                    // Mobile links get the mobile user agent and no referer, while desktop links
                    // also send a referer page built from the Av id.
                    if (isMoblie)
                    {
                        request.UserAgent = PublicConfig.HTTP_UserAgentMobile;
                    }
                    else
                    {
                        request.UserAgent = PublicConfig.HTTP_UserAgent;
                        request.Referer = string.Format(PublicString.BilibiliVideoUrl, (devDownInfo.Pinfo.Av));
                    }
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    // The first link that answers sets the file size when no size is known yet;
                    // every later link must report the same length to be kept.
                    if (fileSize == 0) fileSize = response.ContentLength;
                    if (response.ContentLength == fileSize) downUrls.Add(url);
                    // The request is aborted after the headers are read, so the probe does not
                    // download the body.
                    request.Abort();
                    response.Close();
                }
                catch { }
            }
        }
        /// <summary>
        /// 线程过滤url操作
        /// 从这里获取最新得的视频分段URL地址
        /// </summary>
        private List<string> GetRightDownUrl()
        {
            // Repeats until at least one link passes FilterDownUrl, and returns that list. If an
            // exception escapes, it returns the last stored list, which may be empty.
            try
            {
                // warnCount is not reset between passes of the outer loop, so fetches are capped
                // at ten for the whole call. On a later pass downInfo stays null, and the
                // resulting exception sends control to the catch, which returns this.urls.
                int warnCount = 0;
                BiliDownInfo downInfo = null;
                List<string> allUrls = null;
                List<string> start = null;
                while (true)
                {
                    downInfo = null;
                    //尝试10次获取下载URL地址
                    while ((downInfo == null || downInfo.Durls.Count == 0) && warnCount++ < 10)
                    {
                        //获取url下载地址
                        downInfo = Bilibili.GetDownInfo(devDownInfo.Pinfo, devDownInfo.Have1080P && devDownInfo.Is1080P);
                        // isMoblie is taken from the latest fetch and decides the headers used by
                        // both FilterDownUrl and GetDownAll.
                        isMoblie = downInfo.IsMobile;
                        // For Flv, when several entries exist and the first carries both video and
                        // audio, only the last entry is kept. partIndex then indexes this
                        // single-entry list.
                        if (devDownInfo.Type == DownType.Flv && downInfo.Durls.Count > 1 && downInfo.Durls[0].VideoAndAudio)
                        {
                            DownInfoDurl download = downInfo.Durls[downInfo.Durls.Count - 1];
                            downInfo.Durls = new List<DownInfoDurl>();
                            downInfo.Durls.Add(download);
                        }
                        // Waits one second before retrying when the fetch returned no entries.
                        if (downInfo.Durls.Count == 0) Thread.Sleep(1000);
                    }
                    allUrls = new List<string>();
                    start = new List<string>();

                    var backups = new List<string>();
                    //将回源地址放到最后进行地址地址访问
                    foreach (string s in downInfo.Durls[partIndex].Urls)
                    {
                        // Hosts containing "mcdn" go to the end of the list. Order matters because
                        // GetDownAll always tries url[0] first; for example [mcdn host, other
                        // host] becomes [other host, mcdn host].
                        if (new Uri(s).Host.ToLower().Contains("mcdn"))
                            backups.Add(s);
                        else
                            allUrls.Add(s);
                    }
                    foreach (var item in backups)
                    {
                        allUrls.Add(item);
                    }

                    //开始代理过滤url，返回结果到start中
                    filterUrl = new SystemDelegateFilterUrl(FilterDownUrl);
                    // filterUrl is a static field shared by all instances; it is assigned and
                    // invoked synchronously here.
                    filterUrl(allUrls, start);
                    //过滤结果中没有一个url能成功访问时，使用上一次的有效地址
                    if (start.Count == 0)
                    {
                        start = this.urls;
                    }
                    else
                        this.urls = start;
                    //只有当start.count大于0时，该方法才会退出
                    if (start.Count > 0) break;
                    // Reached only when neither the new probe nor the stored list produced a link,
                    // and it waits five seconds before fetching again.
                    Thread.Sleep(5000);
                }
                // start[0] exists here because the loop breaks only when start is non-empty.
                System.Diagnostics.Debug.WriteLine("Get Right Durl Success：" + start[0]);
                return start;
            }
            catch
            {
                // Callers treat an empty list as failure: GetDownAll returns false, and
                // GetDownloadAllThread reports that no valid link was found.
                return this.urls;
            }
        }
        /// <summary>
        /// 下载一个分段文件：按配置的块大小分块下载，完成后合并
        /// </summary>
        /// <param name="obj">传递参数信息：分段文件路径与下载范围</param>
        private void DownFileTask(object obj)
        {
            //分段文件保存路径
            var childPath = (obj as object[])[0] as string;
            //分段文件空间
            long[] process = (obj as object[])[1] as long[];
            //当前分段所需下载的大小
            long needDown = process[1] - process[0];
            //剩余需下载的大小
            long leftDown = needDown;
            //每块的大小
            long chunkLength = (long)(PublicConfig.DLength * 1024 * 1024);
            // Chunk file paths are collected in byte order, which is the order MergeFile
            // concatenates them into the part file.
            List<string> child = new List<string>();//保存块文件路径
            while (leftDown > 0)
            {
                //需暂停则退出
                if (isPause)
                {
                    FileClose();
                    return;
                }
                // Trace for part range 0–9,999,999 with DLength 4 (chunkLength 4,194,304): chunks
                // 0–4,194,303, then 4,194,304–8,388,607, then 8,388,608–9,999,999. leftDown goes
                // negative after the third chunk, which ends the loop.
                long chunkEnd = needDown - leftDown + chunkLength + process[0] - 1;
                // The last chunk of a part runs to the part's inclusive end offset.
                if (leftDown <= chunkLength)
                {
                    chunkEnd = process[1];
                }
                long[] downs = new long[] { needDown - leftDown + process[0], chunkEnd };
                leftDown -= chunkLength;
                // The chunk name is the part path with any ".tmp" removed, followed by _start_end.
                // A rerun therefore finds a finished chunk under the same name, and GetDownAll
                // skips it when its length matches.
                string chunkPath = string.Format("{0}_{1}_{2}", childPath.Replace(".tmp", ""), downs[0], downs[1]);
                child.Add(chunkPath);
                // Each chunk gets a freshly probed link list, so a link that went bad during
                // earlier chunks is dropped.
                if (!GetDownAll(GetRightDownUrl(), chunkPath, downs))
                {
                    errorMsg = "分段下载失败";
                    // A failure after a pause request is not reported as an error. Setting isPause
                    // afterwards makes every other part thread stop at its next check.
                    if (!isPause)
                    {
                        isError = true;
                    }
                    FileClose();
                    isPause = true;
                    OutT(childPath + "下载失败！");
                    return;
                }
            }
            // Only a part whose chunks all succeeded is merged and counted toward the final merge.
            MergeFile(childPath, child);
            ThreadComplete();
        }
        /// <summary>
        /// 单线程下载文件方式
        /// </summary>
        /// <param name="url">有效的下载链接</param>
        /// <param name="path">本地保存路径</param>
        /// <param name="down">下载的数据范围</param>
        /// <returns>下载是否成功</returns>
        private bool GetDownAll(List<string> url, string path, long[] down)
        {
            try
            {
                // The target directory is prepared before anything else, including the empty-link
                // check.
                NewC.CheckDownloadDir(path);
                if (url.Count == 0)
                {
                    OutT("当前下载链接为空！！！");
                    return false;
                }
                if (this.isPause) return false;
                //当前需要下载的大小
                long needDown = down[1] - down[0];
                //当前已经下载的大小
                long nowDown = 0;
                int errorCount = 0;
                while (nowDown < needDown)
                {
                    //扣除上次失败时累计的下载大小
                    Interlocked.Add(ref allDownloadSize, -nowDown);
                    nowDown = 0;
                    //检测文件是否存完整了
                    FileInfo info = new FileInfo(path);
                    // Ranges are inclusive, so a complete chunk holds needDown + 1 bytes; for
                    // example, range 0–4,194,303 holds 4,194,304 bytes.
                    if (info.Exists && info.Length == needDown + 1)
                    {
                        Interlocked.Add(ref allDownloadSize, info.Length);
                        OutT(path + "已存在");
                        return true;
                    }
                    // FileMode.Create truncates any partial chunk. The stream is registered under
                    // a lock so FileClose can close it from another thread.
                    FileStream stream = new FileStream(path, FileMode.Create);
                    lock (streams) streams.Add(stream);
                    RestSharp.RestClient client = new RestSharp.RestClient(url[0])
                    {
                        ReadWriteTimeout = 15000,
                        Timeout = 15000,
                    };
                    RestSharp.RestRequest request = new RestSharp.RestRequest(RestSharp.Method.GET);
                    //必须添加cookie信息，否则会出现请求400
                    request.AddHeader("Cookie", PublicConfig.BilibiliCookie);
                    if (isMoblie)
                    {
                        client.UserAgent = PublicConfig.HTTP_UserAgentMobile;
                    }
                    else
                    {
                        client.UserAgent = PublicConfig.HTTP_UserAgent;
                        request.AddHeader("Referer", string.Format(PublicString.BilibiliVideoUrl, (devDownInfo.Pinfo.Av)));
                    }
                    // The Range header uses the same inclusive start and end offsets as the chunk
                    // plan.
                    request.AddHeader("Range", string.Format("bytes={0}-{1}", down[0], down[1]));
                    request.ResponseWriter = (stm) =>
                    {
                        // The body is copied in 10,240-byte reads until the stream returns 0 or a
                        // pause is requested.
                        int size = 10240;
                        byte[] bytes = new byte[size];
                        int count = stm.Read(bytes, 0, size);
                        while (count > 0)
                        {
                            if (isPause) return;
                            //PublicConfig.NewMaxSpeed代表下载速度控制
                            if (PublicConfig.NewMaxSpeed > 0)
                            {
                                // Global limit: waits while the shared counter is above
                                // NewMaxSpeed MiB. For example, NewMaxSpeed 2 blocks above
                                // 2,097,152 bytes.
                                while (PublicVar.DownLength > PublicConfig.NewMaxSpeed * 1024 * 1024)
                                {
                                    Thread.Sleep(100);
                                }
                                PublicVar.DownLength += count; //全局变量，累计下载后文件长度
                            }
                            // Limit for this instance: once 358,400 bytes are counted in the
                            // current window, every part thread waits until DisposeDown zeroes
                            // linkDownSize. A thread can overshoot by up to one buffer.
                            while (linkDownSize > 358400)
                            {
                                Thread.Sleep(100);
                            }
                            try
                            {
                                stream.Write(bytes, 0, count);//写入文件
                                // Only bytes that reached the file are counted.
                                Interlocked.Add(ref allDownloadSize, count); //当前下载大小
                                Interlocked.Add(ref linkDownSize, count);
                                nowDown += count; //当前已下载的大小
                            }
                            catch { }
                            count = stm.Read(bytes, 0, size);
                        }
                    };
                    client.Execute(request);
                    stream.Close();
                    if (isPause) return false;
                    // Either the full inclusive length or one byte less is accepted as complete.
                    if (nowDown == needDown + 1 || nowDown == needDown)
                    {
                        OutT(path + "下载完毕。。");
                        return true;
                    }
                    // Post-increment means MaxDownloadErrorNum + 1 failed attempts are allowed;
                    // with a limit of 3, the fourth failure returns false.
                    if (errorCount++ >= PublicConfig.MaxDownloadErrorNum)
                    {
                        OutT($"保存文件路径（{path}），>{PublicConfig.MaxDownloadErrorNum}次代理下载不成功，本次下载停止");
                        return false;
                    }
                    // Moves the failing link to the end so the next attempt starts with another
                    // one. The list may be the same object stored in urls, so the rotation also
                    // changes the fallback list.
                    string lastUrl = url[0];
                    url.Remove(lastUrl);
                    url.Add(lastUrl);
                    Thread.Sleep(6000);
                }
                OutT($"保存文件路径（{path}），下载该文件代理链接错误次数>{errorCount}次，大于错误下载限制{PublicConfig.MaxDownloadErrorNum}次，本次下载停止");
                //每当重试5次时，就重新获取下载链接
                if (errorCount % 5 == 0)
                {
                    //保持一个有效的地址
                    url = GetRightDownUrl();
                    OutT($@"尝试获取新的下载链接");
                }
            }
            catch
            {
            }
            // Any exception inside the attempts ends here as a failed chunk.
            return false;
        }
        /// <summary>
        /// 下载文件的总调度中心
        /// </summary>
        private void GetDownloadAllThread()
        {
            // Reset so FilterDownUrl takes the size from the first link that answers.
            fileSize = 0;
            //获取有效下载链接，同时得到文件总大小
            List<string> downUrls = GetRightDownUrl();
            StringBuilder sb = new StringBuilder();
            foreach (string item in downUrls)
            {
                sb.Append(item + Environment.NewLine);
            }
            OutT("下载链接：" + sb.ToString());
            FileInfo info = new FileInfo(savePath);
            //文件已存在且大小一致，无需下载
            if (info.Exists && info.Length == fileSize)
            {
                allDownloadSize = fileSize;
                Thread.Sleep(1100);
                isComplete = true;
                isExit = true;
                OutT("已存在完整文件，无需下载");
                return;
            }
            if (downUrls.Count == 0)
            {
                errorMsg = "未获取到有效的下载链接";
                isError = true;
                FileClose();
                isPause = true;
                OutT("未获取到有效的下载链接");
                return;
            }
            //磁盘空间不足
            if (NewC.GetHardDiskFreeSpace(savePath) < fileSize)
            {
                errorMsg = Language.GetMsg("DiskSpaceNotEnough");
                isError = true;
                FileClose();
                OutT(errorMsg);
                isPause = true;
                return;
            }
            OutT(string.Format("开始下载，线程数：{0}", maxThread));
            string tempPath = NewC.GetTempFilePath(devDownInfo.Pinfo);
            //一个文件分为几个片段
            for (int index = 0; index < maxThread; index++)
            {
                var url = $@"{tempPath}{index}";
                // tempDown keeps part paths in byte order, which ThreadComplete later passes to
                // MergeFile.
                tempDown.Add(url);
                // Trace with fileSize 10,000,003 and maxThread 4: chunkLength 2,500,000 and min 3,
                // giving parts 0–2,499,999, 2,500,000–4,999,999, 5,000,000–7,499,999 and
                // 7,500,000–10,000,003.
                long chunkLength = fileSize / maxThread;
                long min = fileSize % maxThread;
                var process = new List<long> { index * chunkLength };
                if (maxThread - 1 == index) //最后一块包含余数
                    process.Add(index * chunkLength + chunkLength + min);
                else
                    process.Add(index * chunkLength + chunkLength - 1);
                var range = new long[] { process[0], process[1] };
                OutT($@"Attemp：{range[0]}-{range[1]}");
                Thread child = new Thread(DownFileTask)
                {
                    IsBackground = true,
                };
                threads.Add(child);
                child.Start(new object[] { url, range });
                // Part threads are started one second apart.
                Thread.Sleep(1000);
            }
        }
        /// <summary>
        /// 每秒重置下载速度统计
        /// </summary>
        private void DisposeDown()
        {
            // Zeroes linkDownSize once a second, which defines the window for the throttle in
            // GetDownAll. It stops only on global exit or completion.
            while (!PublicVar.IsExit && !isComplete)
            {
                try
                {
                    Thread.Sleep(1000);
                    linkDownSize = 0;
                }
                catch { }
            }
        }
        /// <summary>
        /// 分段下载线程完成，全部完成后合并文件
        /// </summary>
        private void ThreadComplete()
        {
            OutT("分段下载线程完成");
            lock (downLocker)
            {
                // The lock lets exactly one thread see the count reach maxThread, so the final
                // merge runs once.
                if (++syncThread == maxThread)
                {
                    MergeFile(savePath, tempDown);
                    isComplete = true;
                    isExit = true;
                    OutT("全部分段下载完成");
                }
            }
        }
        /// <summary>
        /// 分段文件合并到一个视频文件中
        /// </summary>
        /// <param name="path">最终合并得到的文件路径</param>
        /// <param name="files">分段文件链接列表</param>
        private void MergeFile(string path, List<string> files)
        {
            // Concatenates the files in list order. A source that cannot be opened is retried
            // every second until PublicVar.IsExit, and each copied source is deleted unless Debug
            // is on.
            moreMsg = "合并文件...";
            //激活文件状态操作区域重新释放
            NewC.CheckDownloadDir(path);
            FileInfo info = new FileInfo(path);
            if (!info.Directory.Exists) info.Directory.Create();
            // FileMode.Create truncates any existing destination before the copy.
            Stream outPut = new FileStream(path, FileMode.Create);
            using (BinaryWriter destFile = new BinaryWriter(outPut))
            {
                int done = 0;
                int all = files.Count;
                foreach (var file in files)
                {
                    moreMsg = $"合并文件 {++done}/{all}";
                    while (!PublicVar.IsExit)
                    {
                        try
                        {
                            using (Stream open = new FileStream(file, FileMode.Open))
                            {
                                using (BinaryReader readFile = new BinaryReader(open))
                                {
                                    // Copies in blocks of up to 102,400 bytes; for a 250,000-byte
                                    // file, readLength goes 250,000, then 147,600, then 45,200,
                                    // and the last ReadBytes returns the remaining 45,200.
                                    int length = open.Length < 102400 ? (int)open.Length : 102400;
                                    long readLength = open.Length;
                                    while (readLength > 0)
                                    {
                                        destFile.Write(readFile.ReadBytes(length));
                                        readLength -= length;
                                    }
                                    readFile.Close();
                                }
                                open.Close();
                            }
                            try
                            {
                                if (!PublicConfig.Debug) File.Delete(file);
                            }
                            catch (Exception e1)
                            {
                                OutT("删除文件失败：" + e1.Message.ToString() + "，文件地址：" + file);
                            }
                            // Leaves the retry loop only after a successful copy.
                            break;
                        }
                        catch (Exception e)
                        {
                            // Forces collection and finalization chances, so an unreferenced
                            // stream still holding the file can release it before the next try.
                            System.GC.Collect();
                            System.GC.Collect();
                            Thread.Sleep(1000);
                            OutT("文件处于使用状态：" + e.Message.ToString() + "，文件地址：" + file);
                        }
                    }
                }
                destFile.Close();
                OutT(path + "文件合并成功。。");
            }
        }
    }
}
