using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A small web server on this machine for the HTTP helpers' tests: each request goes to the handler.
/// </summary>
sealed class WebServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly string Url;
    public string LastBody;
    public CookieCollection LastCookies;

    public WebServer(Action<HttpListenerContext> handle)
    {
        // Port 0 lets the system pick a free port. The probe is stopped so that HttpListener can
        // bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://localhost:" + port + "/";
        // "+" matches any host name, so requests to localhost reach this prefix.
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    var context = listener.GetContext();
                    // Body and cookies are kept before the handler runs, so tests can inspect them
                    // after the reply.
                    LastBody = new StreamReader(context.Request.InputStream).ReadToEnd();
                    LastCookies = context.Request.Cookies;
                    handle(context);
                    // Closing sends the response, so a handler that writes nothing still ends the
                    // request with an empty body.
                    context.Response.Close();
                }
                catch
                {
                }
            }
        }) { IsBackground = true }.Start();
    }

    public static void Send(HttpListenerContext context, byte[] body)
    {
        // The length is set before writing, so the reply carries Content-Length, which
        // GetFileLength reads.
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
    }

    public void Dispose() => listener.Close();
}
