using System;
using XNetClient;

namespace Modbus
{
    /// <summary>
    /// 经 X-Net 通讯服务器的 Modbus 连接。搜索请求带上 Is4G / IsWBox 标志，
    /// 服务器据此把设备当作 4G 盒子或 WBox 来搜索。
    /// </summary>
    public class XNetModbusConfig
    {
        public bool Is4G = false;
        public bool IsWBox = false;
        private XNet server = new XNet();

        /// <summary>
        /// 在端口 port（0 为 AutoTry，n 为 COMn）上搜索类型为 type 的 Modbus 设备
        /// </summary>
        public void FindDevice(byte port, int type)
        {
            server.Request("MFIND " + port + " " + type + (Is4G ? " 4G" : "") + (IsWBox ? " WBOX" : ""));
        }
    }
}
