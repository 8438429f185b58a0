/*
 * Converts a source file with the ffmpeg executable on a background thread, while a second thread
 * reads the process's standard error to track the source duration and the current position as a
 * percentage. Callers construct it, call Start, then poll isComplete, isError, errStr, progress
 * and progressStr. When the conversion process exits, the saved file is probed for its own
 * duration, and the result counts as an error only if that duration is under 70 percent of the
 * source duration.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;

namespace Common.ffmpeg
{
    public class GenMp3File
    {
        public bool isComplete;
        public bool isError;
        public string errStr;
        public string progressStr;
        public float progress;
        string fromFilePath;
        string saveFilePath;
        string ffmegfilepath;
        /// <summary>
        /// Source duration in seconds. The reader thread writes it from the duration line, and Run
        /// reads it when judging the output. It stays 0 if no such line is seen.
        /// </summary>
        private Int64 tempTimeSecs;
        /// <summary>
        /// Shared by Run, which starts and closes it, and renderTimeFunc, which reads its
        /// redirected standard error.
        /// </summary>
        Process p = new Process();

        public GenMp3File(string _fromFilePath, string _saveFilePath)
        {
            this.fromFilePath = _fromFilePath;
            this.errStr = "";
            this.progressStr = "";
            this.ffmegfilepath = PublicConfig.FFMPEGFilePath;
            this.saveFilePath = _saveFilePath;
        }

        /// <summary>
        /// Returns at once; results reach the caller only through the public fields.
        /// </summary>
        public void Start() { 
            Thread t=new Thread(Run);
            t.IsBackground = true;
            t.Start();
        }

        void Run()
        {

            NewC.CheckDownloadDir(this.saveFilePath);

            try
            {
                p.StartInfo.FileName = ffmegfilepath;
                p.StartInfo.Arguments = String.Format(Language.GetMsg(20143), fromFilePath, saveFilePath);
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                // ffmpeg writes its duration and time= progress to standard error, which is why
                // that stream is redirected and parsed by renderTimeFunc.
                p.StartInfo.RedirectStandardError = true;
                p.Start();


                // The reader thread is started only after p.Start, because it reads
                // p.StandardError.
                Thread reader = new Thread(renderTimeFunc);
                reader.IsBackground = true;
                reader.Start();

                p.WaitForExit();
                // GetMp3FileSecsByOffsecs probes the output file with a process of its own.
                p.Close();

                long currentTimeSecs;
                // This also counts as success when either duration is unknown (0).
                if (GetSecsByTimeStr(out currentTimeSecs))
                {
                    this.progress = 100;
                    this.isComplete = true;
                }
                else
                {
                    // The message template has two placeholders, which are replaced by the source
                    // duration and the probed output duration.
                    this.errStr = Language.GetMsg(NewC.strTr(49884)).Replace(NewC.strTr(91534), tempTimeSecs.ToString()).Replace(NewC.strTr(91558), currentTimeSecs.ToString());
                    this.isError = true;
                    this.isComplete = true;
                }
                
            }
            catch (Exception ex)
            {
                // isComplete is set here as well, so pollers stop waiting after an exception.
                this.isError = true;
                this.isComplete = true;
                this.errStr = ex.Message;
            }
        }

        void renderTimeFunc()
        {
            // Runs until Run sets isComplete. The loop then stops, since the caller polls
            // isComplete, progress and progressStr.
            while (!isComplete)
            {
                // A null line at the end of the stream or an unparsable time throws here and is
                // swallowed, so the loop keeps polling until isComplete.
                try
                {
                    string strline = p.StandardError.ReadLine();
                    // Lower-casing lets the pattern match ffmpeg's capitalised duration line.
                    // Group 1 is hh:mm:ss without fractional seconds, since \d* stops at the dot.
                    MatchCollection mc = Regex.Matches(strline.ToLower(), "duration.*?((\\d*):(\\d*):(\\d*))");

                    if (mc.Count > 0)
                    {
                        tempTimeSecs = GetSecsByTimeStr(mc[0].Groups[1].Captures[0].Value);
                    }

                    mc = Regex.Matches(strline.ToLower(), "time=((\\d*):(\\d*):(\\d*))");
                    Int64 CurrentTime;
                    if (mc.Count > 0)
                    {
                        CurrentTime = GetSecsByTimeStr(mc[0].Groups[1].Captures[0].Value);
                        // Example: a source duration of 00:03:20 gives 200. A line with
                        // time=00:01:40 gives 100, so progress is 50.
                        progress = (float)CurrentTime / tempTimeSecs * 100;
                        this.progressStr = String.Format(NewC.strTr(91396), CurrentTime, tempTimeSecs, progress.ToString("0.00"));
                    }
                }
                catch
                {
                }
                Thread.Sleep(10);

            }
        }

        /// <summary>
        /// Returns false only when both durations are known and the output is under 70 percent of
        /// the source. With a 200 s source, a 120 s output gives 60 and fails, while 150 s gives 75
        /// and passes.
        /// </summary>
        private bool GetSecsByTimeStr(out Int64 CurrentTime)
        {
            CurrentTime = GetMp3FileSecsByOffsecs();
            if (tempTimeSecs > 0)
            {
                if (CurrentTime > 0)
                {
                    if (((float)CurrentTime / tempTimeSecs) * 100 < 70)
                    {
                        return false;
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Reads the saved file's duration from standard error once the process exits. Returns 0
        /// when no duration line appears or anything throws.
        /// </summary>
        Int64 GetMp3FileSecsByOffsecs()
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = ffmegfilepath;
                p.StartInfo.Arguments = String.Format(Language.GetMsg(20151), saveFilePath);
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardError = true;
                p.Start();
                p.WaitForExit();
                string strline = p.StandardError.ReadToEnd();
                p.Close();

                MatchCollection mc = Regex.Matches(strline.ToLower(), "duration.*?((\\d*):(\\d*):(\\d*))");
                if (mc.Count > 0)
                {
                    return GetSecsByTimeStr(mc[0].Groups[1].Captures[0].Value);
                }
            }
            catch { return 0; }
            return 0;
        }
        /// <summary>
        /// Turns hh:mm:ss into total seconds; for example, 00:03:20 gives 200.
        /// </summary>
        Int64 GetSecsByTimeStr(string time)
        {
            // A date is prefixed so that Convert.ToDateTime can parse a string holding only a
            // time; that date's own seconds are taken off again, leaving the time in seconds.
            time = "2015-01-01 " + time;
            DateTime interval = Convert.ToDateTime(time);
            return NewC.ConvertDateTimeInt(interval.AddHours(8)) - NewC.ConvertDateTimeInt(interval.Date.AddHours(8));
        }
    }
}
