using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Mode;
using Xunit;

public class LocalStateTests
{
    /// <summary>Runs read in a new AppDomain, as the program's next run would, and returns what it stored.</summary>
    static object NextRun(CrossAppDomainDelegate read)
    {
        // The same setup information lets the new domain find the same base directory and
        // configuration files.
        var run = AppDomain.CreateDomain("next run", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            run.DoCallBack(read);
            return run.GetData("result");
        }
        finally
        {
            // Unloading in finally frees the domain even when read throws.
            AppDomain.Unload(run);
        }
    }

    /// <summary>
    /// Values cross domains through SetData/GetData, so they must be serializable, hence the arrays
    /// and joined strings.
    /// </summary>
    static void ReadCookie() => AppDomain.CurrentDomain.SetData("result", PublicConfig.BilibiliCookie);
    static void ReadTasks() => AppDomain.CurrentDomain.SetData("result", DownListInfo.DownListInfoList.Select(o => o.Pinfo.Cid + ":" + o.Type).ToArray());
    static void ReadHistory() => AppDomain.CurrentDomain.SetData("result",
        string.Join(",", PublicVar.HistroyList) + "|" + string.Join(",", PublicVar.Histroy.Select(o => o.Key + "=" + o.Value)));

    [Fact]
    public void SignInCookieIsKeptEncrypted()
    {
        PublicConfig.BilibiliCookie = "SESSDATA=abc; bili_jct=x1";
        // The file on disk must not hold the cookie in plain text.
        Assert.DoesNotContain("SESSDATA", File.ReadAllText(PublicConfig.BilibiliCookieFilePath));
        Assert.Equal("SESSDATA=abc; bili_jct=x1", NextRun(ReadCookie));

        var user = new Dal.bi.User();
        Assert.True(user.IsLogin);
        Assert.Equal("SESSDATA=abc; bili_jct=x1", PublicConfig.BilibiliCookie);

        PublicConfig.BilibiliCookie = "";
        Assert.False(new Dal.bi.User().IsLogin);
    }

    static JJDownInfo Task(int cid, DownType type) =>
        new JJDownInfo { Pinfo = new BiliPInfo { Av = 100, Cid = cid, P = 1, Name = "n", PName = "p" }, Type = type };

    [Fact]
    public void DownloadTaskListIsSetReplacedDeletedAndReadBack()
    {
        File.Delete(PublicConfig.DownInfoPath);
        // With Start false, Set leaves the list unchanged.
        DownListInfo.Start = false;
        DownListInfo.Set(Task(1, DownType.Flv));
        Assert.Empty(DownListInfo.DownListInfoList);

        DownListInfo.Start = true;
        DownListInfo.Set(Task(1, DownType.Flv));
        DownListInfo.Set(Task(2, DownType.Flv));
        // A task with an existing cid replaces that entry in place, so "1:Mp4" keeps the first
        // position.
        DownListInfo.Set(Task(1, DownType.Mp4));
        Assert.Equal(new[] { "1:Mp4", "2:Flv" }, DownListInfo.DownListInfoList.Select(o => o.Pinfo.Cid + ":" + o.Type));

        DownListInfo.Del(Task(2, DownType.Flv));
        Assert.Equal(new[] { "1:Mp4" }, (string[])NextRun(ReadTasks));

        // With Start false, Del changes neither the list nor the saved file.
        DownListInfo.Start = false;
        DownListInfo.Del(Task(1, DownType.Mp4));
        Assert.Single(DownListInfo.DownListInfoList);
        Assert.Equal(new[] { "1:Mp4" }, (string[])NextRun(ReadTasks));
    }

    [Fact]
    public void HistoryIsSavedDeletedAndReadBack()
    {
        PublicVar.Histroy.Clear();
        PublicVar.HistroyList.Clear();
        foreach (var key in new[] { "av1", "av2", "av3" })
        {
            PublicVar.Histroy[key] = "v" + key;
            // Inserting at 0 keeps the newest key first, giving "av3,av2,av1".
            PublicVar.HistroyList.Insert(0, key);
        }
        History.SaveHistory();
        Assert.Equal("av3,av2,av1|av1=vav1,av2=vav2,av3=vav3", NextRun(ReadHistory));

        History.DeleteHistory("av2");
        Assert.Equal(new[] { "av3", "av1" }, PublicVar.HistroyList);
        Assert.False(PublicVar.Histroy.ContainsKey("av2"));
        Assert.Equal("av3,av1|av1=vav1,av3=vav3", NextRun(ReadHistory));

        History.DeleteAllHistory();
        Assert.Empty(PublicVar.Histroy);
        // Both saved collections are empty, so only the separator remains.
        Assert.Equal("|", NextRun(ReadHistory));
    }
}
