using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Runs stubs/server.py (the danmaku and update servers' stand-in) for one test, with its own data.
/// </summary>
sealed class StubServer : IDisposable
{
    readonly Process process;

    public StubServer(string comments = null, string ffmpeg = null)
    {
        var args = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.py") + "\"";
        if (comments != null)
        {
            // Comment data reaches the script through a temporary file named by --data.
            var data = Path.GetTempFileName();
            File.WriteAllText(data, comments);
            args += " --data \"" + data + "\"";
        }
        if (ffmpeg != null)
            args += " --ffmpeg \"" + ffmpeg + "\"";
        process = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardOutput = true });
        // This blocks until the script prints "ready", so no test connects before it is listening.
        Assert.Equal("ready", process.StandardOutput.ReadLine());
    }

    public void Dispose()
    {
        // Killing and then waiting ensures the process has exited before the next test starts its
        // own.
        process.Kill();
        process.WaitForExit();
    }
}
