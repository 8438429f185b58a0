using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Common;
using Common.ffmpeg;
using Xunit;

public class FfmpegTests
{
    static string Run(string file, string args)
    {
        // Standard output is read fully before WaitForExit, so a full pipe cannot stall the child.
        var process = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    static string Make(string name, string inputs, int seconds = 1)
    {
        var path = Path.Combine(NewCTests.NewDir(), name);
        // -y overwrites and -t caps the length at the given seconds. ffmpeg must be on PATH.
        Run("ffmpeg", "-v error -y " + inputs + " -t " + seconds + " \"" + path + "\"");
        return path;
    }

    const string Video = "-f lavfi -i testsrc=size=64x48:rate=10 -f mp4";
    const string Audio = "-f lavfi -i sine -f mp4";

    /// <summary>ffprobe's word on a file: its format, duration and the type of each stream.</summary>
    static (string format, double duration, string streams) Probe(string path)
    {
        // With nw=1:nk=1 every value is a bare line: stream types first, then format_name and
        // duration. That is why the last two lines are taken from the end.
        var lines = Run("ffprobe", "-v error -show_entries format=format_name,duration:stream=codec_type -of default=nw=1:nk=1 \"" + path + "\"")
            .Split('\n').Where(l => l != "").ToList();
        // ffprobe writes a dot decimal, hence InvariantCulture.
        return (lines[lines.Count - 2], double.Parse(lines[lines.Count - 1], CultureInfo.InvariantCulture), string.Join(",", lines.Take(lines.Count - 2)));
    }

    static void WaitFor(Func<bool> done)
    {
        // Waits at most 600 × 100 ms = 60 s. The final assert makes a timeout fail the test.
        for (var i = 0; i < 600 && !done(); i++)
            Thread.Sleep(100);
        Assert.True(done());
    }

    [Fact]
    public void FfmpegIsReadyWhenThePublishedMd5IsThatOfTheFile()
    {
        var ffmpeg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OrderExe", "ad_f.exe");
        using (new StubServer(ffmpeg: ffmpeg))
        {
            // Cleared before each call, so both blocks start from the same empty value.
            PublicConfig.FFMPEGFileMD5 = string.Empty;
            Assert.True(NewC.FfmpegIsReady());
        }
        // Publishing another file's MD5 must make the check fail.
        using (new StubServer(ffmpeg: Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.py")))
        {
            PublicConfig.FFMPEGFileMD5 = string.Empty;
            Assert.False(NewC.FfmpegIsReady());
        }
    }

    [Fact]
    public void FormatMp4WritesTheFileAnewUnderItsOwnName()
    {
        // Long enough for the converter to report its progress while it runs.
        var path = Make("video.mp4", "-f lavfi -i testsrc=size=320x240:rate=25 -f flv", 60);
        Assert.Equal("flv", Probe(path).format);

        var format = new FormatMp4(path);
        format.Start();
        WaitFor(() => format.isComplete);

        Assert.False(format.isError);
        Assert.Contains("mp4", Probe(path).format);
        Assert.False(File.Exists(path + PublicConfig.TMP_FILE_EXT));
        Assert.StartsWith("totalsec=60 ", format.progressStr);
        Assert.InRange(format.progress, 1, 100);
    }

    [Fact]
    public void FormatMp4KeepsTheFileWhenTheConversionFails()
    {
        var path = Path.Combine(NewCTests.NewDir(), "video.mp4");
        File.WriteAllText(path, "not a video");
        var ffmpeg = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OrderExe", "ad_f.exe");
        // Runs twice: once with bad input, once with ad_f.exe renamed away. Both runs must keep
        // the original and leave no temp file.
        foreach (var converterMissing in new[] { false, true })
        {
            if (converterMissing) File.Move(ffmpeg, ffmpeg + ".off");
            try
            {
                var format = new FormatMp4(path);
                format.Start();
                WaitFor(() => format.isComplete);
                Assert.True(format.isError);
            }
            finally
            {
                // Restores the converter even when an assertion throws, so later tests still find
                // it.
                if (converterMissing) File.Move(ffmpeg + ".off", ffmpeg);
            }
            Assert.Equal("not a video", File.ReadAllText(path));
            Assert.False(File.Exists(path + PublicConfig.TMP_FILE_EXT));
        }
    }

    [Fact]
    public void MergeVideoJoinsSegmentsThroughAConcatList()
    {
        var segments = new List<string> { Make("1.mp4", Video), Make("2.mp4", Video) };
        var output = Path.Combine(Path.GetDirectoryName(segments[0]), "out.mp4");

        var merge = new MergeVideo(segments, output);
        merge.Start();
        WaitFor(() => merge.isExit || merge.isError);

        // Two 1 s segments give about 2.0 s, compared to one decimal place.
        Assert.Equal(2.0, Probe(output).duration, 1);
        // Inputs are deleted after a successful merge.
        Assert.All(segments, s => Assert.False(File.Exists(s)));
    }

    [Fact]
    public void MergeVideoJoinsAVideoAndAnAudioTrack()
    {
        var tracks = new List<string> { Make("video.mp4", Video), Make("audio.mp4", Audio) };
        var output = Path.Combine(Path.GetDirectoryName(tracks[0]), "out.mp4");

        var merge = new MergeVideo(tracks, output, true);
        merge.Start();
        WaitFor(() => merge.isExit || merge.isError);

        Assert.Equal("video,audio", Probe(output).streams);
        Assert.All(tracks, s => Assert.False(File.Exists(s)));
    }

    [Fact]
    public void MergeVideoKeepsTheSegmentsWhenFfmpegWritesNothing()
    {
        var segment = Path.Combine(NewCTests.NewDir(), "1.mp4");
        File.WriteAllText(segment, "not a video");

        // The input is not a video, so ffmpeg writes nothing and the segment must survive.
        var merge = new MergeVideo(new List<string> { segment }, segment + ".out.mp4");
        merge.Start();
        WaitFor(() => merge.isExit || merge.isError);

        Assert.True(merge.isError);
        Assert.True(File.Exists(segment));
    }
}
