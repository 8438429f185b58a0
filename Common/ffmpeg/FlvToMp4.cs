/*
 * Converts a source file by running an external converter process and tracks its progress, with
 * the work done off the caller's thread. Start launches Run on a background thread. Run starts the
 * process and a second thread running ReadOutput, and the two share proc, isComplete and
 * totalMilliseconds. ReadOutput parses standard error into a duration and an elapsed time to
 * update progress and progressStr. On success EXIT deletes the source file, and callers poll the
 * public flags to learn the outcome.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Common.ffmpeg
{
    public class FlvToMp4
    {
        /// <summary>
        /// Public status polled by callers: isComplete ends the reader loop, isExit is set at the
        /// end of EXIT, and isError with errStr reports a failure caught in Run.
        /// </summary>
        public bool isComplete = false;
        public bool isExit = false;
        public bool isError = false;
        public string errStr = "";
        public string progressStr = "";
        public float progress = 0.0f;
        private List<string> ffmpeg_args_copyto = new List<string>();
        private string fromFilePath = "";
        private string toFilePath = "";
        private string ffmpeg_appname = PublicConfig.FFMPEGFilePath;
        /// <summary>
        /// Stays 0 until a duration line is matched, and is the divisor for progress.
        /// </summary>
        private long totalMilliseconds = 0;
        private System.Diagnostics.Process proc = new System.Diagnostics.Process();

        /// <summary>
        /// FileInfo is used only for the extension length; for a path with no extension that length
        /// is 0, so the suffix is simply appended.
        /// </summary>
        public FlvToMp4(string _fromFilePath)
        {
            fromFilePath = _fromFilePath;
            // The output path is the source path with its extension cut from the end and a new
            // suffix appended.
            this.toFilePath = _fromFilePath.Remove(_fromFilePath.Length - new System.IO.FileInfo(_fromFilePath).Extension.Length) + GetString(91618);
        }

        private static string GetString(int id)
        {
            return (string)PublicStaticDefine.Lib.dLZ1jsAQY6(id);
        }

        /// <summary>
        /// Wraps each item between the same two strings and joins them in list order.
        /// </summary>
        private string GetArgs(List<string> args)
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (string text in args)
            {
                stringBuilder.Append(GetString(91158) + text + GetString(91174));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns at once; as a background thread, the worker does not keep the application alive.
        /// </summary>
        public void Start()
        {
            System.Threading.Thread thread = new System.Threading.Thread(this.Run);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run()
        {
            NewC.CheckDownloadDir(toFilePath);
            try
            {
                proc.StartInfo.FileName = ffmpeg_appname;
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.CreateNoWindow = true;
                // Standard error carries the lines ReadOutput parses, and reading it concurrently
                // keeps the pipe drained while WaitForExit blocks.
                proc.StartInfo.RedirectStandardError = true;
                proc.StartInfo.Arguments = string.Format(GetString(91630), fromFilePath, toFilePath);
                proc.Start();
                var reader = new System.Threading.Thread(this.ReadOutput);
                reader.IsBackground = true;
                reader.Start();
                proc.WaitForExit();
                int exitCode = proc.ExitCode;
                proc.Close();
                if (exitCode != 0)
                    throw new Exception(string.Format("ffmpeg exit code {0}", exitCode));
                // Reached only with exit code 0; if ReadOutput already called EXIT, the isComplete
                // check makes this call return immediately.
                EXIT();
            }
            catch (Exception ex)
            {
                // On failure, an error exit of the converter included, isComplete stops the reader
                // loop, but isExit stays false and the source file is kept.
                this.isError = true;
                this.isComplete = true;
                errStr = ex.Message;
            }
        }

        private void ReadOutput()
        {
            while (!isComplete)
            {
                // Any exception here is swallowed, including the one from calling ToLower on a
                // null line once the stream ends, and the loop retries after 10 ms until
                // isComplete is set.
                try
                {
                    string line = proc.StandardError.ReadLine();
                    MatchCollection matches = Regex.Matches(line.ToLower(), GetString(91270));
                    if (matches.Count > 0)
                    {
                        totalMilliseconds = Convert_mms_to_datetimeInt(matches[0].Groups[1].Value);
                    }
                    matches = Regex.Matches(line.ToLower(), GetString(91330));
                    if (matches.Count > 0)
                    {
                        long elapsed = Convert_mms_to_datetimeInt(matches[0].Groups[2].Value);
                        // For example, an elapsed time of 30000 against a total of 120000 gives
                        // 25.
                        progress = ((float)elapsed / totalMilliseconds) * 100f;
                        progressStr = string.Format(GetString(91396), elapsed, totalMilliseconds, progress.ToString(GetString(91424)));
                        // When the matched text contains this marker, the reader thread itself
                        // finishes the job through EXIT.
                        if (matches[0].ToString().Contains(GetString(91434)))
                        {
                            EXIT();
                        }
                    }
                }
                catch
                {
                }
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Prepends a fixed string to the time text, parses it with Convert.ToDateTime, adds 8
        /// hours and converts it through NewC.ConvertDateTimeInt. Text that fails to parse throws,
        /// and ReadOutput swallows that exception.
        /// </summary>
        private long Convert_mms_to_datetimeInt(string time)
        {
            DateTime dateTime = Convert.ToDateTime(GetString(91468) + time);
            return NewC.ConvertDateTimeInt(dateTime.AddHours(8.0));
        }

        /// <summary>
        /// Can be called from either Run or ReadOutput. isExit is set even when the loop ends
        /// through PublicVar.IsExit without having deleted the file.
        /// </summary>
        private void EXIT()
        {
            if (isComplete)
            {
                return;
            }
            isComplete = true;
            // Retries the delete every 100 ms until it succeeds, since the file can stay locked for
            // a moment after the converter exits. The loop stops early only when PublicVar.IsExit
            // is set.
            while (!PublicVar.IsExit)
            {
                try
                {
                    System.IO.File.Delete(fromFilePath);
                    break;
                }
                catch
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            isExit = true;
        }
    }
}
