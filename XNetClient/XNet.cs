/*
 * Every public operation turns its arguments into one text command (CLOSE, PORT, FIND, LINK or
 * READ) and passes it to Request. Request owns the single TCP connection: it opens it on first
 * use, reuses it afterwards, and drops it when the server hangs up or CloseXNet runs. The exchange
 * is strictly one line out and one line back, so calls on one instance must not overlap. A reply
 * missing for ten seconds fails the read. LINK chooses the device for later requests, so AdderLink
 * precedes ReadConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace XNetClient
{
    /// <summary>
    /// X-Net 通讯客户端：每个调用向通讯服务器发送一行请求，读回一行应答。
    /// 应答 "OK [数据]" 为成功，"ERR 信息" 作为异常抛出，异常的 Message 即服务器的信息。
    /// 服务器地址取环境变量 XNET_SERVER（"主机" 或 "主机:端口"），缺省为本机 127.0.0.1:5410。
    /// 端口号：0 为 AutoTry（全部端口），0x81 为以太网，n 为串口 COMn。
    /// </summary>
    public class XNet
    {
        public const int DefaultServerPort = 5410;
        /// <summary>
        /// Null whenever no connection is open; Request connects when it finds null, and CloseXNet
        /// then has nothing to do.
        /// </summary>
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;

        /// <summary>
        /// SetComPort 最后设定的端口，未设定时为 0
        /// </summary>
        public int StartCom;

        public void CloseXNet()
        {
            if (client == null) return;
            // The finally block releases the socket even when the server answers CLOSE with ERR.
            // Clearing client makes the next Request open a new connection.
            try { Request("CLOSE"); }
            finally
            {
                client.Close();
                client = null;
            }
        }

        public void SetComPort(byte port)
        {
            Request("PORT " + port);
            StartCom = port;
        }

        /// <summary>
        /// 按设备 ID（不带 "-"）搜索
        /// </summary>
        public void FindDevice(byte port, string id)
        {
            // Numbers go as decimal text, so port 0x81 and id "12AB" send "FIND 129 ID 12AB".
            Request("FIND " + port + " ID " + id);
        }

        /// <summary>
        /// 按设备类型、系列、型号搜索
        /// </summary>
        public void FindDevice(byte port, int type, int serial, int model)
        {
            // Example: port 3, type 1, serial 2, model 5 sends "FIND 3 TYPE 1 2 5".
            Request("FIND " + port + " TYPE " + type + " " + serial + " " + model);
        }

        /// <summary>
        /// 以后的请求发往该 IP 地址的设备
        /// </summary>
        public void AdderLink(string ip)
        {
            Request("LINK IP " + ip);
        }

        /// <summary>
        /// 以后的请求发往该网络号、站号的设备
        /// </summary>
        public void AdderLink(ushort net, ushort station)
        {
            Request("LINK NET " + net + " " + station);
        }

        /// <summary>
        /// 读已连接设备的配置块 cfgId
        /// </summary>
        public byte[] ReadConfig(byte cfgId, byte selectModel)
        {
            // The reply is hex text with two characters per byte, so "0A1F" gives {0x0A, 0x1F}. An
            // empty reply gives an empty array, an odd last character is dropped by the division,
            // and a non-hex pair throws FormatException.
            string hex = Request("READ " + cfgId + " " + selectModel);
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return data;
        }

        /// <summary>
        /// 本机的网络适配器，按名称
        /// </summary>
        public static Dictionary<string, NetworkInterface> GetAdapterInfoMap()
        {
            Dictionary<string, NetworkInterface> map = new Dictionary<string, NetworkInterface>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                map[adapter.Name] = adapter;
            return map;
        }

        /// <summary>
        /// 发送一行请求，返回 "OK" 之后的数据；"ERR" 应答抛出异常
        /// </summary>
        internal string Request(string line)
        {
            if (client == null)
            {
                string[] server = (Environment.GetEnvironmentVariable("XNET_SERVER") ?? "127.0.0.1").Split(':');
                client = new TcpClient();
                try
                {
                    client.Connect(server[0], server.Length > 1 ? int.Parse(server[1]) : DefaultServerPort);
                }
                catch
                {
                    // A failed connect leaves client null again, so the next call retries instead
                    // of writing to an unconnected socket.
                    client = null;
                    throw;
                }
                client.ReceiveTimeout = 10000;
                reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                // UTF8Encoding(false) writes no byte-order mark, so the first request line starts
                // with the command itself.
                writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false));
                // Without AutoFlush the request would wait in the buffer while ReadLine blocks for
                // a reply.
                writer.AutoFlush = true;
            }
            writer.WriteLine(line);
            string reply = reader.ReadLine();
            // ReadLine returns null once the server has closed its side; the client is dropped so
            // the next call reconnects.
            if (reply == null)
            {
                client.Close();
                client = null;
                throw new IOException("X-Net server closed the connection.");
            }
            // The prefix test is ordinal. "ERR no device" throws with Message "no device". Any
            // other reply counts as OK and loses its first two characters, so "OK 0A1F" returns
            // "0A1F" and a bare "OK" returns "".
            if (reply.StartsWith("ERR", StringComparison.Ordinal))
                throw new Exception(reply.Substring(3).Trim());
            return reply.Substring(2).Trim();
        }
    }
}
