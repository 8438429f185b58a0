using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Common;
using Xunit;

public class HttpTests
{
    [Fact]
    public void GetAndPostSendCookiesAndFormBody()
    {
        // Each handler answers with the request method, so the reply shows which verb GET_HTTP and
        // POST_HTTP actually sent.
        using (var server = new WebServer(c => WebServer.Send(c, Encoding.UTF8.GetBytes("page " + c.Request.HttpMethod))))
        {
            Assert.Equal("page GET", NewC.GET_HTTP(server.Url + "a", "SESSDATA=abc; bili_jct=x1"));
            // The cookie string goes out as one header, and the server must see it as two
            // separately named cookies.
            Assert.Equal("abc", server.LastCookies["SESSDATA"].Value);
            Assert.Equal("x1", server.LastCookies["bili_jct"].Value);

            Assert.Equal("page POST", NewC.POST_HTTP(server.Url + "b", "aid=1&page=2", "", false));
            Assert.Equal("aid=1&page=2", server.LastBody);
        }
    }

    [Fact]
    public void GetFromAnAddressThatAnswersNothingOrNoAddress()
    {
        // The listener closes when the using block ends, so url names a port where nothing
        // answers.
        string url;
        using (var server = new WebServer(c => { }))
            url = server.Url;
        // Even with the third argument true, a port that never answers yields an empty string;
        // only a malformed address returns the failure text.
        Assert.Equal("", NewC.GET_HTTP(url, "", true));
        Assert.Equal("", NewC.GET_HTTP("no address"));
        Assert.StartsWith("获取网络数据失败！", NewC.GET_HTTP("no address", "", true));
    }

    [Fact]
    public void DownFileLandsAtThePathWithNoTmpLeft()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "f.bin");
        using (var server = new WebServer(c => WebServer.Send(c, Encoding.ASCII.GetBytes("0123456789"))))
            NewC.DownFile(server.Url + "f.bin", path);
        Assert.Equal("0123456789", File.ReadAllText(path));
        // The download is written through a ".tmp" file, which must be gone once the transfer
        // completes.
        Assert.False(File.Exists(path + ".tmp"));
    }

    [Fact]
    public void DownFileTakesUpWhereABrokenTransferStopped()
    {
        var path = Path.Combine(NewCTests.NewDir(), "f.bin");
        // A ".tmp" already holding five bytes makes DownFile resume: it must ask for "bytes=5-"
        // and append the 206 body to them.
        File.WriteAllText(path + ".tmp", "01234");
        using (var server = new WebServer(c =>
        {
            // Only the exact range header gets the remainder. Any other request gets the whole
            // body, so a wrong offset shows up as a longer file.
            if (c.Request.Headers["Range"] == "bytes=5-")
            {
                c.Response.StatusCode = 206;
                WebServer.Send(c, Encoding.ASCII.GetBytes("56789"));
            }
            else
                WebServer.Send(c, Encoding.ASCII.GetBytes("0123456789"));
        }))
            NewC.DownFile(server.Url + "f.bin", path);
        Assert.Equal("0123456789", File.ReadAllText(path));
    }

    [Fact]
    public void RedirectAndLengthHeaders()
    {
        using (var server = new WebServer(c =>
        {
            if (c.Request.Url.AbsolutePath == "/go")
                c.Response.Redirect("http://example.org/target");
            else
                WebServer.Send(c, new byte[1234]);
        }))
        {
            Assert.Equal("http://example.org/target", NewC.Get302Url(server.Url + "go"));
            var path = "/len/" + Guid.NewGuid().ToString("N");
            // Substring(1) drops the leading slash because Url already ends with one.
            Assert.Equal(1234, NewC.GetFileLength(server.Url + path.Substring(1)));
            // The length is cached by path: another host with the same path is not asked.
            Assert.Equal(1234, NewC.GetFileLength("http://nothing.invalid" + path));
        }
    }

    [Fact]
    public void ImagesOverHttp()
    {
        var png = new MemoryStream();
        using (var picture = new Bitmap(40, 20))
        {
            using (var graphics = Graphics.FromImage(picture))
                graphics.Clear(Color.Red);
            picture.Save(png, ImageFormat.Png);
        }
        using (var server = new WebServer(c => WebServer.Send(c, png.ToArray())))
        {
            var plain = NewC.GetBytesImage(server.Url + "face.png");
            Assert.Equal(new Size(40, 20), plain.Size);
            Assert.Equal(Color.Red.ToArgb(), plain.GetPixel(0, 0).ToArgb());

            // With true, the picture is cut to an ellipse: the corner turns transparent, and the
            // centre (20,10) of the 40x20 picture keeps its colour.
            var ellipse = NewC.GetBytesImage(server.Url + "face.png", true);
            Assert.Equal(0, ellipse.GetPixel(0, 0).A);
            Assert.Equal(Color.Red.ToArgb(), ellipse.GetPixel(20, 10).ToArgb());

            var saved = NewC.GetFileImage(server.Url + "face.png");
            Assert.StartsWith(PublicConfig.TempDir, saved);
            using (var image = Image.FromStream(new MemoryStream(File.ReadAllBytes(saved))))
                Assert.Equal(new Size(40, 20), image.Size);

            // GetBase64FromImage encodes as JPEG whatever the source format was.
            var jpeg = Convert.FromBase64String(NewC.GetBase64FromImage(plain));
            using (var image = Image.FromStream(new MemoryStream(jpeg)))
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
        }
    }
}
