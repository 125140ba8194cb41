/*
 * Finds devices on the local network by broadcasting a UDP probe from a chosen local address and
 * collecting the replies. It also lists the active Ethernet and Wi-Fi adapters with their IPv4
 * address and MAC, in the same form that Scan takes as parameters. Scan sends repeated rounds, and
 * each probe carries the IDs of the devices already found. Each reply is parsed into a DeviceInfo
 * keyed by the sender's MAC string. DeviceInfo copies fixed-size byte fields out of a reply and
 * derives display values from them, and NetAdapterInfo holds one adapter's name, IPv4 text and
 * first six MAC bytes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;

namespace Bus_UdpScan
{
    public class UdpScan
    {

        /// <summary>
        /// _ip must parse as a local address and _mac needs at least six bytes. Any failure is
        /// swallowed by the outer catch, which returns whatever was found so far, possibly an empty
        /// dictionary. Keys are twelve lowercase hex characters.
        /// </summary>
        static public Dictionary<string, DeviceInfo> Scan(string _ip, byte[] _mac)
        {
            Dictionary<string, DeviceInfo> DICT_FindDevice = new Dictionary<string, DeviceInfo>();
            try
            {
                // Port 0 lets the system pick the source port, and binding to _ip chooses which
                // adapter the broadcast leaves from.
                UdpClient _udpC_Send = new UdpClient(new IPEndPoint(IPAddress.Parse(_ip), 0));
                IPEndPoint _ipepToSend = new IPEndPoint(IPAddress.Parse("255.255.255.255"), 541);
                // Replies arrive on port 541 on any local address; this bind fails if another
                // socket already holds the port, and then the send socket is closed and the outer
                // catch returns an empty result.
                UdpClient _udpC_Receive;
                try
                {
                    _udpC_Receive = new UdpClient(new IPEndPoint(IPAddress.Any, 541));
                }
                catch
                {
                    _udpC_Send.Close();
                    throw;
                }
                IPEndPoint _ipepToRecv = new IPEndPoint(IPAddress.Any, 0);
                // Each Receive waits at most 10 ms; a timeout ends the current round and starts
                // the next send.
                _udpC_Receive.Client.ReceiveTimeout = 10;
                // Used to drop the probe's own broadcast, which also arrives on the receive
                // socket.
                string _local_mac = _mac[0].ToString("x2") + _mac[1].ToString("x2") + _mac[2].ToString("x2") + _mac[3].ToString("x2") + _mac[4].ToString("x2") + _mac[5].ToString("x2");
                try
                {
                    // Ten rounds in a row with no new device end the scan, because finding one
                    // resets n to 0 below.
                    for (int n = 0; n < 10; n++)
                    {
                        byte[] _Data = new byte[1400];
                        Array.Clear(_Data, 0, 1400);
                        // Probe layout: bytes 0–5 are 0xFF, 6–11 the local MAC, 12–13 are 00 01,
                        // 14–21 the ASCII tag, and 22–29 are zero.
                        Array.Copy(new byte[] { 255, 255, 255, 255, 255, 255 }, _Data, 6);
                        Array.Copy(_mac, 0, _Data, 6, 6);
                        _Data[12] = 0x00;
                        _Data[13] = 0x01;
                        Array.Copy(Encoding.UTF8.GetBytes("XINJEXSP"), 0, _Data, 14, 8);
                        // The ID of each known device is appended from offset 30, ten bytes
                        // apiece. With two devices found, iPos ends at 50 and only 50 bytes are
                        // sent.
                        int iPos = 30;
                        foreach (DeviceInfo v in DICT_FindDevice.Values)
                        {
                            Array.Copy(v.Id, 0, _Data, iPos, 10);
                            iPos += 10;
                        }
                        _udpC_Send.Send(_Data, iPos, _ipepToSend);
                        while (true)
                        {
                            byte[] BYTE_Receive = null;
                            try
                            {
                                BYTE_Receive = _udpC_Receive.Receive(ref _ipepToRecv);
                                // The sender's MAC is read from the same offsets where the probe
                                // puts its own MAC.
                                string _Receive_mac = BYTE_Receive[6].ToString("x2") + BYTE_Receive[7].ToString("x2") + BYTE_Receive[8].ToString("x2") + BYTE_Receive[9].ToString("x2") + BYTE_Receive[10].ToString("x2") + BYTE_Receive[11].ToString("x2");
                                if (_local_mac == _Receive_mac) continue;

                                // Reply layout: ID at 30, IP at 40, name at 44, type at 108, then
                                // one byte each at 110 and 111. Shorter replies throw outside the
                                // SocketException handler, so they end the scan.
                                byte[] id = new byte[10];
                                Array.Copy(BYTE_Receive, 30, id, 0, 10);
                                byte[] ip = new byte[4];
                                Array.Copy(BYTE_Receive, 40, ip, 0, 4);
                                byte[] name = new byte[64];
                                Array.Copy(BYTE_Receive, 44, name, 0, 64);
                                byte[] type = new byte[2];
                                Array.Copy(BYTE_Receive, 108, type, 0, 2);
                                byte[] Serial = new byte[1];
                                Serial[0] = BYTE_Receive[110];
                                byte[] Model = new byte[1];
                                Model[0] = BYTE_Receive[111];
                                DeviceInfo RevInfo = new DeviceInfo(id, ip, name, type, Serial, Model);

                                // A repeat reply from a known MAC is ignored and does not reset
                                // the round count.
                                if (DICT_FindDevice.ContainsKey(_Receive_mac))
                                    continue;
                                n = 0;
                                DICT_FindDevice.Add(_Receive_mac, RevInfo);
                            }
                            catch (SocketException s)
                            { if (s.SocketErrorCode != SocketError.TimedOut) throw; break; }

                        }
                    }
                }
                finally
                {
                    try
                    {
                        _udpC_Send.Close();
                        _udpC_Receive.Close();
                    }
                    catch { }
                }
            }
            catch { }
            return DICT_FindDevice;
        }

        /// <summary>
        /// Adapters are walked from last to first. If two adapters share a name, the one with the
        /// higher index is kept.
        /// </summary>
        static public Dictionary<string, NetAdapterInfo> GetAdapterMap()
        {
            // 获取本机Ip列表，建立Map 适配器名称和地址
            Dictionary<string, NetAdapterInfo> DICT_Adapter = new Dictionary<string, NetAdapterInfo>();
            NetworkInterface[] NetWorkInterFaces = NetworkInterface.GetAllNetworkInterfaces();
            for (int n = NetWorkInterFaces.Length - 1; n >= 0; n--)
            {
                if (NetWorkInterFaces[n].NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                    NetWorkInterFaces[n].NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                {
                    if (NetWorkInterFaces[n].OperationalStatus == OperationalStatus.Up)
                    {
                        if (!DICT_Adapter.ContainsKey(NetWorkInterFaces[n].Name))
                        {
                            string _AddressIP = "";
                            PhysicalAddress Mac = NetWorkInterFaces[n].GetPhysicalAddress();
                            byte[] mac = Mac.GetAddressBytes();
                            IPInterfaceProperties inter = NetWorkInterFaces[n].GetIPProperties();
                            UnicastIPAddressInformationCollection uipc = inter.UnicastAddresses;
                            // When an adapter has several IPv4 addresses, the last one listed
                            // wins.
                            foreach (UnicastIPAddressInformation unicast in uipc)
                            {
                                if (unicast.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)//是IPv4协议规范
                                    _AddressIP = unicast.Address.ToString();
                            }
                            // Adapters with no IPv4 address, or with a MAC shorter than six bytes,
                            // are left out. That guarantees NetAdapterInfo's six-byte copy has
                            // enough data.
                            if (_AddressIP == "") continue;
                            if (mac.Length < 6) continue;
                            DICT_Adapter[NetWorkInterFaces[n].Name] = new NetAdapterInfo(NetWorkInterFaces[n].Name, _AddressIP, mac);
                        }
                    }
                }
            }
            return DICT_Adapter;
        }

    }

    /// <summary>
    /// One discovered device: the raw reply fields, copied into fixed-size arrays, plus values
    /// decoded from them.
    /// </summary>
    public class DeviceInfo
    {
        public byte[] Id = new byte[10];
        public byte[] Ip = new byte[4];
        public byte[] Name = new byte[64];
        public byte[] Type = new byte[2];
        public byte[] Serial = new byte[1];
        public byte[] Model = new byte[1];

        public string DeviceId;
        public string DeviceIp;
        public string DeviceName;
        public int DeviceType;
        public int DeviceSerial;
        public int DeviceModel;

        /// <summary>
        /// Each argument must be at least as long as its field, or Array.Copy throws.
        /// </summary>
        public DeviceInfo(byte[] _id, byte[] _ip, byte[] _name, byte[] _type, byte[]_serial, byte[]_model)
        {
            Array.Copy(_id, Id, 10);
            Array.Copy(_ip, Ip, 4);
            Array.Copy(_name, Name, 64);
            Array.Copy(_type, Type, 2);
            Array.Copy(_serial, Serial, 1);
            Array.Copy(_model, Model, 1);
            // Bytes 8 and 9 of Id are not used in the string. For example, Id 01 02 05 07 AB CD 00
            // 0C gives "258-005-007-abcd-0012".
            string _Id0 = ((Id[0]<<8) + Id[1]).ToString("d3");
            string _Id1 = Id[2].ToString("d3");
            string _Id2 = Id[3].ToString("d3");
            string _Id3 = Id[4].ToString("x2") + Id[5].ToString("x2");
            string _Id4 = ((Id[6]<<8) + Id[7]).ToString("d4");
            DeviceId = _Id0 + "-" + _Id1 + "-" + _Id2 + "-" + _Id3 + "-" + _Id4;
            DeviceIp = Ip[1].ToString() + "." + Ip[0].ToString() + "." + Ip[3].ToString() + "." + Ip[2].ToString();
            // Trailing NULs are trimmed so a short name does not carry the zero padding.
            DeviceName = Encoding.UTF8.GetString(Name, 0, 64).TrimEnd('\0');
            // Little-endian: Type {0x34,0x12} gives 0x1234, which is 4660.
            DeviceType = ((Type[1] << 8) + Type[0]);
            DeviceSerial = (Serial[0]);
            DeviceModel = (Model[0]);
        }
    }

    public class NetAdapterInfo
    {
        public string Name;
        public string Ip;
        public byte[] Mac = new byte[6];
        /// <summary>
        /// Only the first six bytes of _mac are kept.
        /// </summary>
        public NetAdapterInfo(string _name, string _ip, byte[] _mac)
        {
            Name = _name;
            Ip = _ip;
            Array.Copy(_mac, 0, Mac, 0, 6); 
        }
    }


}
