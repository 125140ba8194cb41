/*
 * Sends a text message as a single UDP datagram to a given IP and port, unless logging was
 * disabled at construction.
 */
using System;
using System.Text;

namespace XNetClient
{
    public class Log
    {
        public bool LogEnable = true;
        public Log( bool _logEnable )
        {
            LogEnable = _logEnable;  // 是否打开log输出
        }


        /// <summary>
        /// 发送
        /// </summary>
        public void SendLog_UDP( string _message,string _ip, int _port )
        {
            if ( !LogEnable ) return;

            System.Net.Sockets.UdpClient client = new System.Net.Sockets.UdpClient();
            try
            {
                System.Net.IPEndPoint sendTo = new System.Net.IPEndPoint( System.Net.IPAddress.Parse( _ip ), _port );
                // The bytes use Encoding.Default, which varies by platform, so the receiver must
                // decode with the same encoding.
                byte[] Buffer = System.Text.Encoding.Default.GetBytes( _message );
                client.Send( Buffer, Buffer.Length, sendTo );
            }
            finally
            {
                // Runs even when Parse throws on a malformed address, so the socket is always
                // released.
                client.Close();
            }
        }
    }

}
