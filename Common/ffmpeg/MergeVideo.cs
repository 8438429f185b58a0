/*
 * Merges media with an external ffmpeg process, either joining a list of files through a generated
 * concat list or muxing separate video and audio inputs into one file. The caller builds the
 * object, calls Start, then polls the public status fields. A background worker runs ffmpeg into a
 * temporary file beside the target, while a second thread reads ffmpeg's stderr to update progress
 * and detect the end. readOutput, reached from either thread, moves the temporary file onto the
 * target and deletes the source files unless PublicConfig.Debug is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Common.ffmpeg
{
    public class MergeVideo
    {
        /// <summary>
        /// Status fields that the worker threads write and the caller polls; isExit is set only
        /// after the output has been moved into place.
        /// </summary>
        public bool isComplete = false;
        public bool isExit = false;
        public bool isError = false;
        public string errStr = "";
        public string progressStr = "";
        public float progress = 0;
        /// <summary>
        /// Input paths to merge; the list also serves as the lock object in readOutput.
        /// </summary>
        readonly List<string> _files;
        /// <summary>
        /// In concat mode this holds the path of the generated list file that ffmpeg reads with -i.
        /// </summary>
        readonly string tempFile;
        readonly string _saveFilePath;
        /// <summary>
        /// Temporary output in the target's directory with a random name but the target's
        /// extension, so ffmpeg picks the same container format from it.
        /// </summary>
        readonly string _saveTempFilePath;
        readonly bool _videoAndAudio;
        /// <summary>
        /// Total input size in KB, the denominator for the progress percentage.
        /// </summary>
        readonly string ffmpegPath = PublicConfig.FFMPEGFilePath;
        /// <summary>
        /// 所有文件总大小
        /// </summary>
        long _length = 0;
        /// <summary>
        /// One process shared by the worker thread, which starts and waits on it, and the monitor
        /// thread, which reads its redirected stderr.
        /// </summary>
        Process process;
        /// <summary>
        /// 按文件保存
        /// </summary>
        /// <param name="_fromFilePath">源文件</param>
        /// <param name="_saveFilePath">保存的文件地址</param>
        /// <param name="_length">文件大小（KB）</param>
        public MergeVideo(string _fromFilePath, string _saveFilePath, long _length)
        {
            tempFile = _fromFilePath;
            errStr = "";
            this._length = _length;
            progress = 0;
            progressStr = "";
            _files = new List<string>();
            this._saveFilePath = _saveFilePath;
            // This constructor leaves _files empty, so readOutput deletes no source files after
            // the move.
            _saveTempFilePath = Path.GetDirectoryName(_saveFilePath) + "/" + PublicConfig.Random + Path.GetExtension(_saveFilePath);
            process = new Process();
        }
        /// <summary>
        /// 按目录保存
        /// </summary>
        /// <param name="_files"></param>
        /// <param name="_saveFilePath"></param>
        /// <param name="_videoAndAudio">是否视频和音频文件</param>
        public MergeVideo(List<string> _files, string _saveFilePath, bool _videoAndAudio = false)
        {
            errStr = "";
            progressStr = "";
            progress = 0;
            this._files = new List<string>();
            tempFile = string.Empty;
            ffmpegPath = PublicConfig.FFMPEGFilePath;
            _length = 0;
            process = new Process();

            this._videoAndAudio = _videoAndAudio;
            this._saveFilePath = _saveFilePath;
            this._files = _files;
            this._saveTempFilePath = Path.GetDirectoryName(_saveFilePath) + "/" + PublicConfig.Random + Path.GetExtension(_saveFilePath);
            if (!_videoAndAudio)
            {
                // Only concat mode writes a list file; the video-and-audio mode passes each input
                // to ffmpeg directly.
                var _saveDirTemp = PublicConfig.TempDir + "/" + PublicConfig.Random + ".ms";
                tempFile = _saveDirTemp;
                NewC.CheckDownloadDir(_saveDirTemp);
                File.WriteAllText(_saveDirTemp, convertFiles(_files));
            }

            foreach (var file in _files)
            {
                _length += new FileInfo(file).Length;
            }
            // Byte total converted to KB so it matches the kB size in ffmpeg's progress lines; for
            // example, inputs of 1,048,576 and 524,288 bytes give 1,572,864 / 1024 = 1536.
            _length = _length / 1024;
        }
        /// <summary>
        /// 从List文件转换字符串
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        private string convertFiles(List<string> files)
        {
            var sText = new StringBuilder();
            foreach (var s in files)
            {
                // Builds ffmpeg concat-list lines; a single quote inside a path is written as '\''
                // (close quote, escaped quote, reopen), so it's.mp4 becomes file 'it'\''s.mp4'.
                sText.Append("file '" + ("" + s).Replace("'", "'\\''") + "'" + Environment.NewLine);
            }
            return sText.ToString();
        }
        /// <summary>
        /// 为命令行参数加引号
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string quoteArg(string s)
        {
            // Wraps the argument in double quotes and backslash-escapes any embedded double quote,
            // so paths with spaces stay one argument.
            return "\"" + ("" + s).Replace("\"", "\\\"") + "\"";
        }
        /// <summary>
        /// 开始执行
        /// </summary>
        public void Start()
        {
            // Background threads, so a merge still running does not keep the application alive on
            // exit.
            if (_videoAndAudio)
            {
                Thread thread = new Thread(startVideoAudio);
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                Thread thread = new Thread(startFFMPEG);
                thread.IsBackground = true;
                thread.Start();
            }
        }
        /// <summary>
        /// 开始合并
        /// </summary>
        void startVideoAudio()
        {
            var i = 0;
            while (true)
            {
                NewC.CheckDownloadDir(_saveFilePath);
                var s = "";
                foreach (var ss in this._files)
                {
                    // Each input gets its own -i, in list order.
                    s += " -i " + quoteArg(ss);
                }
                // Copies the video stream unchanged and encodes the audio to AAC.
                s += " -c:v copy -c:a aac -strict experimental " + quoteArg(this._saveTempFilePath);
                try
                {
                    process.StartInfo.FileName = ffmpegPath;
                    process.StartInfo.Arguments = s;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.Start();
                    Thread thread = new Thread(checkComplete);
                    thread.IsBackground = true;
                    thread.Start();
                    process.WaitForExit();
                    process.Close();
                    // An empty output triggers a rerun, up to five more times (i counts 0 to 5).
                    // If ffmpeg created no file at all, reading Length throws and the catch
                    // reports the error.
                    if (new FileInfo(_saveTempFilePath).Length == 0 && i < 5)
                    {
                        i++;
                        continue;
                    }
                    readOutput();
                }
                catch (Exception ex)
                {

                    // Marking the merge complete as well as failed lets the monitor loop stop and
                    // tells the caller it is finished.
                    this.isComplete = this.isError = true;
                    this.errStr = ex.Message;
                }
                break;
            }
        }

        /// <summary>
        /// 开始文件合并
        /// </summary>
        void startFFMPEG()
        {
            NewC.CheckDownloadDir(_saveFilePath);
            try
            {
                process.StartInfo.FileName = ffmpegPath;
                // -safe 0 lets the concat demuxer accept absolute paths in the list file.
                process.StartInfo.Arguments = "-f concat -safe 0 -i " + quoteArg(tempFile) + " " + quoteArg(this._saveTempFilePath);
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardError = true;
                process.Start();
                Thread thread = new Thread(checkComplete);
                thread.IsBackground = true;
                thread.Start();
                process.WaitForExit();
                process.Close();
                // Called after exit in case the monitor thread never saw a final line; the lock in
                // readOutput makes a second call return at once.
                readOutput();
            }
            catch (Exception ex)
            {
                this.isComplete = this.isError = true;
                errStr = ex.Message;
            }
        }
        /// <summary>
        /// 合并完成后移动临时文件并删除源文件
        /// </summary>
        void readOutput()
        {
            // Both the monitor thread and the worker thread reach this method. The flag, checked
            // and set under a lock, makes whichever call comes second return without moving
            // anything.
            lock (_files)
            {
                if (isComplete)
                    return;
                isComplete = true;
            }
            // Retries once a second until the move succeeds, for example while the output is still
            // held open. With no output to move at all, the merge has failed.
            while (true)
            {
                try
                {
                    // Removed first because File.Move throws when the destination already exists.
                    if (File.Exists(_saveFilePath)) File.Delete(_saveFilePath);
                    File.Move(_saveTempFilePath, _saveFilePath);
                    foreach (var ss in _files)
                    {
                        // Sources are kept in debug mode so a merge can be inspected afterwards.
                        if (!PublicConfig.Debug)
                            File.Delete(ss);
                    }
                    isExit = true;
                    break;
                }
                catch (Exception e)
                {
                    if (PublicConfig.Debug)
                    {
                        MessageBox.Show(e.ToString());
                    }
                    if (!File.Exists(_saveTempFilePath))
                    {
                        isError = true;
                        errStr = e.Message;
                        break;
                    }
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// 检测合并是否成功
        /// </summary>
        void checkComplete()
        {
            while (!isComplete)
            {
                try
                {
                    // At end of stream ReadLine returns null and ToLower throws inside the try;
                    // the empty catch absorbs it, and the loop keeps polling every 10 ms until
                    // isComplete is set.
                    string outString = process.StandardError.ReadLine();
                    // Captures the size figure (kB) and timestamp from ffmpeg's progress lines,
                    // such as "size=     768kb time=00:00:05.00".
                    MatchCollection matches = Regex.Matches(outString.ToLower(), "size=\\s*(\\d+).*time=\\s*(\\d+:\\d+:\\d+\\.\\d+)");
                    if (matches.Count == 0)
                    {
                        // ffmpeg prints a qavg: summary when encoding ends, which is taken as
                        // completion.
                        matches = Regex.Matches(outString.ToLower(), "qavg:");
                        if (matches.Count > 0)
                        {
                            readOutput();
                        }
                    }
                    if (matches.Count > 0)
                    {
                        long size = Convert.ToInt64(matches[0].Groups[1].Value);
                        // Example: size 768 with _length 1536 gives 768 / 1536 × 100 = 50; the
                        // clamp below caps overshoot caused by container overhead.
                        progress = (float)size / _length * 100;
                        if (progress > 100)
                        {
                            progress = 100;
                        }
                        progressStr = string.Format("当前进度字节:{0}/{1} 大小:{2}MB", size, _length, progress.ToString("0.00"));
                        Debug.WriteLine(progressStr);
                        if (matches[0].ToString().Contains("frame="))
                        {
                            readOutput();
                        }
                    }
                }
                catch
                {
                }
                Thread.Sleep(10);
            }
        }
    }
}
