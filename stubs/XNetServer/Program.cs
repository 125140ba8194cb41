// STAND-IN: this program replaces the X-Net communication server (the program that owns the serial
// and Ethernet ports) and the devices behind it, which are not rebuilt here. It reads its devices
// from a text table (see devices.txt), answers XNetClient's line requests by searching that table,
// lists the table's serial ports in the registry while it runs, and answers the UDP device scan on
// port 541 for the table's Eth devices. Run it only inside a network namespace (scripts/netns.sh).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Mono.Unix;
using Mono.Unix.Native;

namespace XNetServer
{
    class Device
    {
        public byte Port;          // n for COMn, 0x81 for Eth
        public bool Usb;
        public string Protocol, Id, Ip, Name;
        public int Type, Serial, Model, Net, Station;
        public Dictionary<int, string> Configs = new Dictionary<int, string>();
    }

    static class Program
    {
        const byte Eth = 0x81;
        const string SerialComm = "Hardware\\DeviceMap\\SerialComm";
        static List<Device> devices = new List<Device>();

        /// <summary>XNetServer.exe table [tcpPort]</summary>
        static void Main(string[] args)
        {
            foreach (string line in File.ReadAllLines(args[0]))
            {
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 9 || f[0].StartsWith("#")) continue;
                string[] netSta = f[7].Split('/');
                Device d = new Device
                {
                    Port = f[0] == "Eth" ? Eth : byte.Parse(f[0].Substring(3).Replace("/USB", "")),
                    Usb = f[0].EndsWith("/USB"), Protocol = f[1], Id = f[2],
                    Type = int.Parse(f[3]), Serial = int.Parse(f[4]), Model = int.Parse(f[5]), Ip = f[6],
                    Net = int.Parse(netSta[0]), Station = int.Parse(netSta[1]), Name = f[8]
                };
                foreach (string block in f.Skip(9))
                    d.Configs[int.Parse(block.Split(':')[0])] = block.Split(':')[1];
                devices.Add(d);
            }

            TcpListener listener = new TcpListener(IPAddress.Any, args.Length > 1 ? int.Parse(args[1]) : 5410);
            listener.Start();
            Start(delegate { while (true) { TcpClient c = listener.AcceptTcpClient(); Start(delegate { Serve(c); }); } });
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 541));
            Start(delegate { AnswerScan(udp); });
            List<string> listed = ListSerialPorts();
            Console.WriteLine("ready");

            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGINT) });
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SerialComm))
            {
                foreach (string name in listed) key.DeleteValue(name, false);
                key.Flush();
            }
            Environment.Exit(0);
        }

        static void Start(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        /// <summary>Lists each serial port of the table as Windows does: device path → COMn.</summary>
        static List<string> ListSerialPorts()
        {
            List<string> listed = new List<string>();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SerialComm))
            {
                foreach (Device d in devices.Where(d => d.Port != Eth).GroupBy(d => d.Port).Select(g => g.First()))
                {
                    string name = (d.Usb ? "\\Device\\USBSER" : "\\Device\\Serial") + d.Port.ToString("d3");
                    key.SetValue(name, "COM" + d.Port);
                    listed.Add(name);
                }
                key.Flush();
            }
            return listed;
        }

        /// <summary>One client session: the port set, the link made, one reply line per request.</summary>
        static void Serve(TcpClient client)
        {
            byte port = 0;
            string linkIp = null;
            Device link = null;
            using (client)
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] f = line.Split(' ');
                    string reply = "OK";
                    switch (f[0])
                    {
                        case "PORT":
                            port = byte.Parse(f[1]);
                            if (port != 0 && !devices.Any(d => d.Port == port))
                                reply = "ERR No device on " + PortName(port) + ".";
                            break;
                        case "FIND":
                        case "MFIND":
                            byte searchPort = byte.Parse(f[1]);
                            Device found = devices.FirstOrDefault(d => (searchPort == 0 || d.Port == searchPort)
                                && (searchPort != Eth || linkIp == null || d.Ip == linkIp) && Matches(d, f));
                            if (found == null)
                                reply = "ERR No device found on " + PortName(searchPort) + ".";
                            else
                                link = found;
                            break;
                        case "LINK":
                            if (f[1] == "IP")
                            {
                                linkIp = f[2];
                                link = devices.FirstOrDefault(d => d.Ip == linkIp);
                            }
                            else
                            {
                                link = devices.FirstOrDefault(d => d.Net == int.Parse(f[2]) && d.Station == int.Parse(f[3]));
                            }
                            break;
                        case "READ":
                            if (link == null)
                                reply = "ERR No linked device.";
                            else if (!link.Configs.ContainsKey(int.Parse(f[1])))
                                reply = "ERR " + link.Name + " has no config " + f[1] + ".";
                            else
                                reply = "OK " + link.Configs[int.Parse(f[1])];
                            break;
                        case "CLOSE":
                            writer.WriteLine(reply);
                            return;
                        default:
                            reply = "ERR Unknown request " + f[0] + ".";
                            break;
                    }
                    writer.WriteLine(reply);
                }
            }
        }

        static string PortName(byte port)
        {
            return port == 0 ? "AutoTry" : port == Eth ? "Eth" : "COM" + port;
        }

        /// <summary>
        /// FIND port ID id | FIND port TYPE type serial model | MFIND port type [4G] [WBOX].
        /// A Modbus search flagged 4G looks for a 4G box (serial 1), flagged WBOX for a WBox (serial 2).
        /// </summary>
        static bool Matches(Device d, string[] f)
        {
            if (f[0] == "MFIND")
                return d.Protocol == "Modbus" && d.Type == int.Parse(f[2])
                    && (!f.Contains("4G") || d.Serial == 1) && (!f.Contains("WBOX") || d.Serial == 2);
            if (d.Protocol != "XNet") return false;
            if (f[2] == "ID")
                return string.Equals(d.Id.Replace("-", ""), f[3], StringComparison.OrdinalIgnoreCase);
            return d.Type == int.Parse(f[3]) && d.Serial == int.Parse(f[4]) && d.Model == int.Parse(f[5]);
        }

        /// <summary>
        /// Answers each scan broadcast with one reply per Eth device not yet listed in it, in the
        /// layout Bus_UdpScan reads: source hardware address at 6, ID at 30, address at 40, name at
        /// 44, type at 108 (little-endian), serial at 110, model at 111.
        /// </summary>
        static void AnswerScan(UdpClient udp)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                byte[] request = udp.Receive(ref from);
                if (request.Length < 30) continue;
                List<string> known = new List<string>();
                for (int i = 30; i + 10 <= request.Length; i += 10)
                    known.Add(BitConverter.ToString(request, i, 10));
                int n = 0;
                foreach (Device d in devices.Where(d => d.Port == Eth))
                {
                    n++;
                    byte[] id = IdBytes(d.Id);
                    if (known.Contains(BitConverter.ToString(id))) continue;
                    byte[] reply = new byte[112];
                    Array.Copy(request, 6, reply, 0, 6);
                    Array.Copy(new byte[] { 0x02, 0, 0, 0, 0, (byte)n }, 0, reply, 6, 6);
                    Array.Copy(id, 0, reply, 30, 10);
                    byte[] ip = IPAddress.Parse(d.Ip).GetAddressBytes();
                    Array.Copy(new byte[] { ip[1], ip[0], ip[3], ip[2] }, 0, reply, 40, 4);
                    byte[] name = Encoding.UTF8.GetBytes(d.Name);
                    Array.Copy(name, 0, reply, 44, Math.Min(64, name.Length));
                    reply[108] = (byte)d.Type;
                    reply[109] = (byte)(d.Type >> 8);
                    reply[110] = (byte)d.Serial;
                    reply[111] = (byte)d.Model;
                    udp.Send(reply, reply.Length, new IPEndPoint(from.Address, 541));
                }
            }
        }

        /// <summary>"258-003-004-0a0b-0005" → 01 02 03 04 0a 0b 00 05 00 00, as DeviceInfo prints it.</summary>
        static byte[] IdBytes(string id)
        {
            string[] p = id.Split('-');
            int a = int.Parse(p[0]), e = int.Parse(p[4]), x = Convert.ToInt32(p[3], 16);
            return new byte[] { (byte)(a >> 8), (byte)a, byte.Parse(p[1]), byte.Parse(p[2]),
                (byte)(x >> 8), (byte)x, (byte)(e >> 8), (byte)e, 0, 0 };
        }
    }
}
