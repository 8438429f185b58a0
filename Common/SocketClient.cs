using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Common
{
    /// <summary>
    /// 解析助手客户端（PublicConfig.SocketAddress:SocketPort）：发送一行 JSON 请求，读回应答直到连接关闭
    /// </summary>
    public static class SocketClient
    {
        public static bool IsConnect
        {
            get
            {
                try
                {
                    // Connecting and disposing at once serves as the probe. Any exception, such as
                    // a refused connection, reports false.
                    using (new TcpClient(PublicConfig.SocketAddress, PublicConfig.SocketPort))
                        return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public static string NeedHelp(string url, bool needBigVip, string provinces)
        {
            using (var client = new TcpClient(PublicConfig.SocketAddress, PublicConfig.SocketPort))
            {
                var stream = client.GetStream();
                // The trailing newline ends the one-line JSON request.
                var request = Encoding.UTF8.GetBytes(JsonToDictionary.ObjectToJson(new { url, needBigVip, provinces }) + "\n");
                stream.Write(request, 0, request.Length);
                // Closing the send side tells the peer the request is complete. ReadToEnd then
                // returns only when the peer closes its side.
                client.Client.Shutdown(SocketShutdown.Send);
                return new StreamReader(stream, Encoding.UTF8).ReadToEnd();
            }
        }
    }
}
