/*
 * Converts a video to MP4 in place by running FFmpeg on a background thread. The constructor first
 * renames the source to a temporary name, so FFmpeg can read that copy and write its result under
 * the original path. Start must then be called to run the conversion. While FFmpeg runs, a second
 * background thread reads its error stream and parses the duration and time lines into progress
 * and progressStr. Callers poll isComplete and isError: on success Finish removes the temporary
 * file, and on failure the temporary file is moved back to the original name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Common.ffmpeg
{
    public class FormatMp4
    {
        /// <summary>
        /// 是否转换完成
        /// </summary>
        public bool isComplete = false;
        /// <summary>
        /// 进程是否退出
        /// </summary>
        public bool isExit = false;
        /// <summary>
        /// 是否转换出错
        /// </summary>
        public bool isError = false;
        /// <summary>
        /// 错误消息
        /// </summary>
        public string errStr = "";
        /// <summary>
        /// 转换进度提示
        /// </summary>
        public string progressStr = "";
        /// <summary>
        /// 转换进度
        /// </summary>
        public float progress = 0;

        List<string> args = new List<string>();
        /// <summary>
        /// The renamed source that FFmpeg reads; it is deleted on success and moved back to
        /// outputFilePath on failure.
        /// </summary>
        string inputFilePath = "";
        /// <summary>
        /// The caller's original path, which receives FFmpeg's output.
        /// </summary>
        string outputFilePath = "";
        string exeFilePath = PublicConfig.FFMPEGFilePath;
        /// <summary>
        /// Total length in seconds, taken from FFmpeg's duration line; progress divides by it.
        /// </summary>
        long totalsec = 0;//总时间   
        /// <summary>
        /// Shared by ToMp4, which starts and waits on it, and by the reader thread, which reads its
        /// error stream.
        /// </summary>
        Process process = new Process();//ffmpeg进程

        /// <summary>
        /// 构造和实例化FormatMp4
        /// </summary>
        /// <param name="_fromFilePath">原视频路径</param>
        public FormatMp4(string _fromFilePath)
        {
            string _toFilePath = _fromFilePath + PublicConfig.TMP_FILE_EXT;//临时文件名

            // A leftover temporary file is removed first, because File.Move throws if its target
            // already exists.
            if (File.Exists(_toFilePath))
            {
                File.Delete(_toFilePath);
            }

            File.Move(_fromFilePath, _toFilePath);

            inputFilePath = _toFilePath;
            outputFilePath = _fromFilePath;
        }
        private string getArgsStr(List<string> args)
        {
            var sb = new StringBuilder();
            foreach (var arg in args)
            {
                sb.Append(" " + arg + " ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 开始异步转换
        /// </summary>
        public void Start()
        {
            Thread thread = new Thread(ToMp4);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 转换为MP4
        /// </summary>
        private void ToMp4()
        {
            NewC.CheckDownloadDir(outputFilePath);

            try
            {
                ProcessStartInfo start = process.StartInfo;

                ///设置要启动的应用程序
                start.FileName = exeFilePath;

                // 写入参数
                // -y lets FFmpeg overwrite the output path without prompting.
                start.Arguments = string.Format("-i \"{0}\" -y \"{1}\"", inputFilePath, outputFilePath);


                // 3-3-8.拿到参数，执行 ffmpeg.exe 把raw视频转换为mp4格式的视频,[设置不显示ffmpeg的cmd窗口]
                start.UseShellExecute = false;
                start.CreateNoWindow = true;
                start.RedirectStandardError = true;
                // Redirecting standard error lets the reader thread see FFmpeg's progress output,
                // which FFmpeg writes there.
                process.Start();

                //性能提高多线程
                Thread thread = new Thread(ReadProcessStandardError);
                thread.IsBackground = true;
                // The reader starts only after process.Start, since StandardError is available
                // only once the process is running.
                thread.Start();

                process.WaitForExit();
                int exitCode = process.ExitCode;
                // After Close the reader's reads fail and are swallowed by its catch, so it keeps
                // looping until isComplete is set.
                process.Close();
                if (exitCode != 0)
                    throw new Exception(string.Format("ffmpeg exit code {0}", exitCode));
                Finish();
            }
            catch (System.Exception ex)
            {
                // A failed or partial output is dropped and the moved original is restored under
                // its own name. Both flags are set so callers polling isComplete stop waiting, and
                // isError tells them it failed.
                if (File.Exists(inputFilePath))
                {
                    // No existence check is needed here, because File.Delete does nothing when the
                    // path is absent.
                    File.Delete(outputFilePath);
                    File.Move(inputFilePath, outputFilePath);
                }
                this.isComplete = this.isError = true;
                this.errStr = ex.Message;
            }
        }

        private void ReadProcessStandardError()
        {
            while (!isComplete)
            {
                try
                {
                    string s = process.StandardError.ReadLine();
                    s = s.ToLower();
                    // Group 2 holds the bare timestamp, for example 00:01:30.00 from a line such
                    // as "duration: 00:01:30.00, start: 0.000000".
                    MatchCollection match = Regex.Matches(s, "(duration: ((\\d*):(\\d*):(\\d*).(\\d*)))");
                    if (match.Count > 0)
                    {
                        totalsec = strToTime(match[0].Groups[2].Value);
                    }

                    long currentsec = 0;
                    match = Regex.Matches(s, "(time=((\\d*):(\\d*):(\\d*).(\\d*)))");
                    if (match.Count > 0)
                    {
                        currentsec = strToTime(match[0].Groups[2].Value);
                        // Example: totalsec 90 and time=00:00:45.00 give 45 / 90 * 100 = 50, shown
                        // as progress=50 in progressStr.
                        progress = (float)currentsec / totalsec * 100;

                        progressStr = string.Format("totalsec={1} currentsec={0} progress={2}", currentsec, totalsec, progress.ToString("0.#"));

                        if (match[0].ToString().Contains("duration"))
                        {
                            Finish();
                        }
                    }
                }
                catch
                {

                }
                Thread.Sleep(10);
            }
        }

        private void Finish()
        {
            // Finish can be reached from both ToMp4 and the reader thread, so a second call
            // returns without touching any files.
            if (isComplete)
            {
                return;
            }

            // If no output file exists, the temporary file is renamed back so the original path
            // still holds the video.
            if (!File.Exists(outputFilePath))
            {
                File.Move(inputFilePath, outputFilePath);
            }

            if (File.Exists(inputFilePath))
            {
                File.Delete(inputFilePath);
            }

            isComplete = true;
            // isExit is set only here and not on the error path, so callers should also watch
            // isComplete.
            isExit = true;
        }

        private long strToTime(string d)
        {
            // A fixed date is prepended so that a bare time such as 00:01:30.50 parses as a
            // DateTime; that date's own seconds are taken off again, leaving the time in seconds.
            d = "2001/1/1 " + d;//容错
            DateTime dt = Convert.ToDateTime(d);
            return NewC.ConvertDateTimeInt(dt.AddHours(8)) - NewC.ConvertDateTimeInt(dt.Date.AddHours(8));
        }
    }
}
