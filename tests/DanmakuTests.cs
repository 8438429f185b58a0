using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Common;
using Xunit;

public class DanmakuTests
{
    [Fact]
    public void DownloadXmlFileSavesTheCommentsAndTheirAss()
    {
        var dir = NewCTests.NewDir();
        // The first four fields of each entry become the p attribute, and the fifth is the text.
        using (new StubServer("{\"12345\": [[3.25, 5, 25, 255, \"顶部\"], [1.5, 1, 25, 16777215, \"first one\"]]}"))
        {
            Assert.True(Helper.DownloadXmlFile(Path.Combine(dir, "12345.xml"), 12345));
            Helper.DownloadXmlFile(Path.Combine(dir, "999.xml"), 999);
        }

        var comments = XDocument.Load(Path.Combine(dir, "12345.xml")).Descendants("d").ToList();
        Assert.Equal(new[] { "顶部", "first one" }, comments.Select(d => d.Value));
        Assert.Equal("1.5,1,25,16777215", comments[1].Attribute("p").Value);
        var dialogues = File.ReadAllLines(Path.Combine(dir, "12345.ass")).Where(l => l.StartsWith("Dialogue:")).ToList();
        Assert.Equal(2, dialogues.Count);
        // Dialogues follow start time, not server order, so 1.5 s comes first. 1.50 to 9.50 is an
        // 8 s span.
        Assert.StartsWith("Dialogue: 0,0:00:01.50,0:00:09.50,", dialogues[0]);
        Assert.EndsWith("first one", dialogues[0]);
        Assert.StartsWith("Dialogue: 0,0:00:03.25,", dialogues[1]);
        // Mode 5 gives the \an8 top anchor. Colour 255 (0x0000FF) is written in ASS blue-green-red
        // order as &HFF0000&.
        Assert.Contains("\\an8", dialogues[1]);
        Assert.EndsWith("\\c&HFF0000&}顶部", dialogues[1]);

        // A cid the server does not know: a missing page is saved, and no subtitles come of it.
        Assert.DoesNotContain("<d ", File.ReadAllText(Path.Combine(dir, "999.xml")));
        Assert.False(File.Exists(Path.Combine(dir, "999.ass")));
    }
}
