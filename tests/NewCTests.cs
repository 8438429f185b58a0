using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using Common;
using Microsoft.Win32;
using Mode;
using Xunit;

public class NewCTests
{
    internal static string NewDir()
    {
        // A fresh folder per call keeps tests from sharing files.
        var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void TextBetweenMarkers()
    {
        Assert.Equal("c", NewC.GetString("a<b>c</b>d<b>e</b>", "<b>", "</b>", false));
        Assert.Equal("<b>c</b>", NewC.GetString("a<b>c</b>d", "<b>", "</b>", true));
        // An empty start marker means the text is taken from its beginning.
        Assert.Equal("a", NewC.GetString("a;b", "", ";", false));
        Assert.Equal("e", NewC.GetLastString("a<b>c</b>d<b>e</b>", "<b>", "</b>", false, 0));
        // A missing marker yields "" rather than an exception.
        Assert.Equal("", NewC.GetString("a<b>c", "<i>", "</b>", false));
        Assert.Equal("", NewC.GetLastString("a<b>c", "<i>", "</b>", false, 0));
    }

    [Fact]
    public void SizesAndTimes()
    {
        Assert.Equal("1.5 KB", NewC.FormatSize(1536));
        // GB is the largest unit: 5 TB prints as 5120 GB.
        Assert.Equal("5120 GB", NewC.FormatSize(5L * 1024 * 1024 * 1024 * 1024));
        Assert.Equal("512 Bytes", NewC.FormatFileSize(512));
        // 5 * 512 * 1024 = 2621440 bytes, which is 2.5 MB.
        Assert.Equal("2.5 MB", NewC.FormatFileSize(5 * 512 * 1024));
        Assert.Throws<ArgumentOutOfRangeException>(() => NewC.FormatFileSize(-1));
        // 3725 s = 1 h 2 min 5 s. Leading zero parts are dropped, and bare seconds get no padding.
        Assert.Equal("01:02:05", NewC.FormatSecondToHHmmss(3725));
        Assert.Equal("02:05", NewC.FormatSecondToHHmmss(125));
        Assert.Equal("5", NewC.FormatSecondToHHmmss(5));

        // GetTime takes milliseconds while ConvertDateTimeInt returns seconds, both in local time.
        var time = DateTimeOffset.FromUnixTimeSeconds(1700000000).LocalDateTime;
        Assert.Equal(1700000000, NewC.ConvertDateTimeInt(time));
        Assert.Equal(time, NewC.GetTime("1700000000000"));
    }

    [Fact]
    public void FileNamesAndPaths()
    {
        // The ".flv" and ".mp4" extensions are removed and "&amp;" is decoded.
        Assert.Equal("a&b", NewC.FormatFileName("a.flv&amp;b.mp4"));
        Assert.Equal("Title_part", NewC.GetFileName(1, "Title", "part"));
        Assert.Equal("part", NewC.GetFileName(1, "", "part"));
        // For page 2 the "2_" prefix is added once, even when the name already carries it.
        Assert.Equal("2_Title part", NewC.GetFileName(2, "2_Title part", "part"));
        Assert.Equal("2_Title part", NewC.GetFileName(2, "Title part", "part"));
        var info = new BiliPInfo { Av = 100, Cid = 5, P = 2, Name = "Title", PName = "part", Type = DownType.Flv };
        Assert.Equal("Title_part", NewC.GetFileName(info));
        // An extension already in the name is not doubled, and "\" joins the folder even after
        // "/d".
        Assert.Equal(@"/d\Title_part [100 2].mp4", NewC.GetFilePath(2, "Title.mp4", "part", 100, ".mp4", "/d"));
        // With a '?' in the part name, the result falls back to the numbered form "2_Title".
        Assert.Equal(@"/d\2_Title [100 2].mp4", NewC.GetFilePath(2, "Title", "part?", 100, ".mp4", "/d"));
        // The layout is TempDir\av\P_cid plus the extension: 100\2_5.flv.
        Assert.Equal(PublicConfig.TempDir + @"\100\2_5.flv", NewC.GetTempFilePath(info));
    }

    [Fact]
    public void TextConversionsAndLookUps()
    {
        Assert.Equal("中文", NewC.ToGB2312("&#x4e2d;&#x6587;"));
        Assert.Equal("新疆", NewC.GetProvinces("新疆之旅"));
        Assert.Equal("内蒙古", NewC.GetProvinces("内蒙古草原"));
        Assert.Equal("", NewC.GetProvinces("北京"));
        var dic = new Dictionary<string, object> { { "a", 1 } };
        Assert.Equal(1, NewC.GetDicValue(dic, "a"));
        // A missing key gives "" instead of throwing.
        Assert.Equal("", NewC.GetDicValue(dic, "b"));
    }

    [Fact]
    public void HashesAndCiphers()
    {
        // Digests by md5sum and sha1sum; the cipher text by openssl des-ede (ECB) with the MD5 of the key.
        Assert.Equal("BCCE109775E8E1972E9F5FCDA3E12895", NewC.GetMd5("中文", false));
        // The short form is the 16 middle hex digits of the full digest, starting at the ninth
        // character.
        Assert.Equal("75E8E1972E9F5FCD", NewC.GetMd5("中文", true));
        Assert.Equal("8ce4b16b22b58894aa86c421e8759df3", BitConverter.ToString(NewC.MakeMD5(Encoding.ASCII.GetBytes("k"))).Replace("-", "").ToLower());
        Assert.Equal("iQPqThWsFy0=", NewC.Encrypt("hello", "k"));
        Assert.Equal("hello", NewC.Decrypt("iQPqThWsFy0=", "k"));
        // A wrong key gives "" instead of throwing.
        Assert.Equal("", NewC.Decrypt("iQPqThWsFy0=", "wrong key"));

        // The overloads without a key are checked only by round trip.
        Assert.Equal("你好", NewC.Decrypt(NewC.Encrypt("你好")));
        Assert.Equal("你好", NewC.Decrypt(NewC.Encrypt("你好"), Encoding.Default));
        Assert.Equal("你好", NewC.Decrypt(NewC.Encrypt("你好", "k"), "k", Encoding.Default));
        var bytes = new byte[] { 1, 2, 3, 250 };
        Assert.Equal(bytes, NewC.Decrypt(NewC.Encrypt(bytes)));
        Assert.Equal(bytes, NewC.Decrypt(NewC.Encrypt(bytes, new byte[] { 9 }), new byte[] { 9 }));

        var file = Path.Combine(NewDir(), "f.txt");
        File.WriteAllText(file, "hello");
        Assert.Equal("5d41402abc4b2a76b9719d911017c592", NewC.GetMD5HashFromFile(file));
        Assert.Equal("AAF4C61DDCC5E8A2DABEDE0F3B482CD9AEA9434D", NewC.GetSHA1Hash(file));
        Assert.Equal("", NewC.GetMD5HashFromFile(file + ".missing"));
        Assert.Equal("", NewC.GetSHA1Hash(file + ".missing"));
    }

    [Fact]
    public void LogsFoldersAndSizes()
    {
        NewC.SetLog(100, 2, 1, "line one");
        // The argument order is av, P, type, while the file name reads av, type, P.
        Assert.EndsWith("line one", File.ReadAllText(Path.Combine(Application.StartupPath, "Log", "av100 type1 P2.txt")));

        var dir = Path.Combine(NewDir(), "a", "b");
        // Given a file path, it creates the file's folder, missing parents included.
        NewC.CheckDownloadDir(Path.Combine(dir, "f.flv"));
        Assert.True(Directory.Exists(dir));
        File.WriteAllBytes(Path.Combine(dir, "f.flv"), new byte[300]);
        File.WriteAllBytes(Path.Combine(dir, "..", "g.flv"), new byte[45]);
        // Files in subfolders count too: 300 + 45 = 345.
        Assert.Equal(345, NewC.GetDirLength(Path.Combine(dir, "..")));
    }

    [Fact]
    public void RegistryAndVersion()
    {
        Assert.True(NewC.RegProtocol());
        using (var command = Registry.ClassesRoot.OpenSubKey(@"BiliDan\Shell\Open\Command"))
            Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", command.GetValue(""));
        var emulationKey = @"Software\Microsoft\Internet Explorer\MAIN\FeatureControl\FEATURE_BROWSER_EMULATION";
        // Deleting first proves that SetIEVer writes the value; false means no exception when the
        // key is absent.
        Registry.CurrentUser.DeleteSubKeyTree(emulationKey, false);
        NewC.SetIEVer();
        using (var emulation = Registry.CurrentUser.OpenSubKey(emulationKey))
            Assert.Equal(9999, emulation.GetValue(Process.GetCurrentProcess().ProcessName + ".exe"));

        // tests/Tests.csproj gives this assembly version 1.2.
        Assert.Equal(12, NewC.GetVer(typeof(NewCTests).Assembly.Location));
        // A file that cannot be read gives int.MaxValue.
        Assert.Equal(int.MaxValue, NewC.GetVer("no such file"));
    }

    [Fact]
    public void UnzipExtractsIntoTheFolder()
    {
        var source = NewDir();
        File.WriteAllText(Path.Combine(source, "a.txt"), "zipped");
        var zip = Path.Combine(NewDir(), "f.zip");
        ZipFile.CreateFromDirectory(source, zip);

        var target = NewDir();
        NewC.Unzip(zip, target);
        Assert.Equal("zipped", File.ReadAllText(Path.Combine(target, "a.txt")));
    }

    [Fact]
    public void KillProcessEndsTheProcessOfThatName()
    {
        // A unique name ensures only this process matches, and the upper-case call checks that the
        // match ignores case.
        var name = "kill" + Guid.NewGuid().ToString("N").Substring(0, 10);
        var file = Path.Combine(NewDir(), name);
        File.Copy("/bin/sleep", file);
        Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
        var process = Process.Start(file, "60");

        NewC.KillProcess(name.ToUpper());
        Assert.True(process.WaitForExit(10000));
    }

    [Fact]
    public void RemoveShortCutDeletesTheDesktopShortcut()
    {
        var desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        Directory.CreateDirectory(desktop);
        File.WriteAllText(Path.Combine(desktop, "Test.lnk"), "");

        new Desktop().RemoveShortCut();
        Assert.False(File.Exists(Path.Combine(desktop, "Test.lnk")));
        // A second call with no shortcut present must not throw.
        new Desktop().RemoveShortCut();
    }
}
