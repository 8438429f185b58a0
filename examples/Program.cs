using System;
using System.Linq;
using System.Threading;
using Common;
using Common.ffmpeg;

/// <summary>
/// Drives the library's working jobs from the command line, one job a run:
///   ffmpeg                      is OrderExe\ad_f.exe there, with the MD5 that the update server publishes?
///   danmaku CID FILE.xml        save that cid's danmaku and its .ass subtitles beside it
///   mp4 FILE                    write FILE anew as mp4 under its own name
///   merge OUT SEGMENT...        join the segments into OUT
///   merge-av OUT VIDEO AUDIO    join a video and an audio track into OUT
///   unzip ZIP DIR               extract ZIP into DIR
///   cookie [VALUE]              set the sign-in cookie (when given) and read it back
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        switch (args.FirstOrDefault())
        {
            case "ffmpeg":
                Console.WriteLine("ffmpeg ready: " + NewC.FfmpegIsReady());
                return 0;
            case "danmaku":
                Console.WriteLine("danmaku saved: " + Helper.DownloadXmlFile(args[2], int.Parse(args[1])));
                return 0;
            case "mp4":
                var format = new FormatMp4(args[1]);
                format.Start();
                while (!format.isComplete) Thread.Sleep(100);
                Console.WriteLine(format.isError ? "error: " + format.errStr : "written anew: " + args[1]);
                return format.isError ? 1 : 0;
            case "merge":
            case "merge-av":
                var merge = new MergeVideo(args.Skip(2).ToList(), args[1], args[0] == "merge-av");
                merge.Start();
                while (!merge.isExit && !merge.isError) Thread.Sleep(100);
                Console.WriteLine(merge.isError ? "error: " + merge.errStr : "merged into: " + args[1]);
                return merge.isError ? 1 : 0;
            case "unzip":
                NewC.Unzip(args[1], args[2]);
                Console.WriteLine("extracted into: " + args[2]);
                return 0;
            case "cookie":
                if (args.Length > 1) PublicConfig.BilibiliCookie = args[1];
                Console.WriteLine("signed in: " + new Dal.bi.User().IsLogin + ", cookie: " + PublicConfig.BilibiliCookie);
                return 0;
            default:
                Console.WriteLine("usage: Example.exe ffmpeg | danmaku CID FILE.xml | mp4 FILE | merge OUT SEGMENT... | merge-av OUT VIDEO AUDIO | unzip ZIP DIR | cookie [VALUE]");
                return 2;
        }
    }
}
