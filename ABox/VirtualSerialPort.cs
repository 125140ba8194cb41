/*
 * Sets up two virtual serial port pairs and bridges them to a TCP endpoint by running hidden
 * command-line tools and polling the registry's serial port map for the outcome.
 * ConfigVirtualSerialPort is the entry point. If XNET0, IDLE0, XNET1 and IDLE1 are not all
 * present, it removes existing pairs and installs two fresh ones. Then it renames the CNCB0 and/or
 * CNCB1 end to the requested COM names, writes _xmlConfig, sends VirtualSerialEnable and starts
 * one bridge process per renamed side. Progress and outcome go through percent and state, and
 * CheapRelease later reuses the names stored in Coms.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using ProcessWin;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO.Ports;
using System.Threading;
using System.Management;
using System.Runtime.InteropServices;
using MultiLanguage;


namespace ABox
{
    /********************* 虚拟串口管理 ********************/
    public class VirtualSerialPort : IProcessObj
    {
        /// <summary>
        /// Progress from 0 to 100. It is reset to 0 on every failure path and forced to 100 on
        /// success.
        /// </summary>
        public int percent = 0;
        public E_State state = E_State.idle;

        public VirtualSerialPort()
        {
            state = E_State.idle;
            // perStep 20 adds up as follows: a fresh install adds 60 for release and two installs,
            // then 20 or 40 for one or two bridges. Success still sets 100 at the end.
            perStep = 20;
        }

        public int Percent { get { return percent; } }
        public E_State State { get { return state; } }
        private const int steps = 5;//分5步操作
        private int perStep;//平均每步产生的进度
        /// <summary>
        /// Requested COM names: index 0 is for the CNCB0 end and index 1 for the CNCB1 end, and
        /// null means that side is unused. ConfigVirtualSerialPort must set it before CheapRelease
        /// runs.
        /// </summary>
        private string[] Coms;


        //WritePrivateProfileString()是操作INI文件的API
        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);
        //GetPrivateProfileString()也是操作INI文件的API
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

        public bool ConfigVirtualSerialPort(string[] _coms, string _comtotcp_ip, XmlDocument _xmlConfig)
        {
            // Every failure sets state to fail and percent to 0 and returns false. Failures after
            // the install phase also call HardRelease to remove the ports.
            state = E_State.working;
            try
            {
                Coms = _coms;
                // Install runs only when one of the four names is missing; if all exist, the pairs
                // are reused and percent stays 0 here.
                if (!InitOver())//第一次启动检测，虚拟串口是否已经安装
                {
                    if (!HardRelease())//先移除所有的XNET虚拟串口
                    {

                        state = E_State.fail;
                        percent = 0;
                        return false;
                    }
                    percent += perStep;
                    if (!InstallDriver("XNET0", "IDLE0"))//安装新的XNET虚拟串口
                    {

                        state = E_State.fail;
                        percent = 0;
                        return false;
                    }
                    percent += perStep;
                    if (!InstallDriver("XNET1", "IDLE1"))//安装新的XNET虚拟串口
                    {

                        state = E_State.fail;
                        percent = 0;
                        return false;
                    }
                    percent += perStep;
                }
            }
            catch
            {
                HardRelease();
                state = E_State.fail;
                percent = 0;
                return false;
            }

            //根据输入参数Coms依次安装
            if (_coms[0] != null && _coms[1] == null)
            {
                if (!GetVirtualCom0(_coms[0]))
                {

                    HardRelease();
                    state = E_State.fail;
                    percent = 0;
                    return false;
                }
                // The configuration is written and enabled only after the rename succeeds, and
                // before the bridge is started.
                ABox.Instance.ABoxConfigFormInstance.WriteConfig(_xmlConfig);
                ABox.Instance.ABoxConfigFormInstance.SendABoxConfigCmd("VirtualSerialEnable");
                // Side 0 always pairs XNET0 with TCP port 1199, and side 1 pairs XNET1 with 1200.
                com2tcp("XNET0", _comtotcp_ip, "1199");
                percent += perStep;
            }
            else if (_coms[0] == null && _coms[1] != null)
            {
                if (!GetVirtualCom1(_coms[1]))
                {

                    HardRelease();
                    state = E_State.fail;
                    percent = 0;
                    return false;
                }
                ABox.Instance.ABoxConfigFormInstance.WriteConfig(_xmlConfig);
                ABox.Instance.ABoxConfigFormInstance.SendABoxConfigCmd("VirtualSerialEnable");
                com2tcp("XNET1", _comtotcp_ip, "1200");
                percent += perStep;
            }
            else if (_coms[0] != null && _coms[1] != null)
            {
                if (!GetVirtualCom0(_coms[0]))
                {

                    HardRelease();
                    state = E_State.fail;
                    percent = 0;
                    return false;
                }
                if (!GetVirtualCom1(_coms[1]))
                {

                    HardRelease();
                    state = E_State.fail;
                    percent = 0;
                    return false;
                }
                ABox.Instance.ABoxConfigFormInstance.WriteConfig(_xmlConfig);
                ABox.Instance.ABoxConfigFormInstance.SendABoxConfigCmd("VirtualSerialEnable");
                com2tcp("XNET0", _comtotcp_ip, "1199");
                percent += perStep;
                com2tcp("XNET1", _comtotcp_ip, "1200");
                percent += perStep;
            }
            state = E_State.success;
            percent = 100;
            return true;
        }

        //将虚拟串口com链接到本机tcp
        public void com2tcp(string _com, string _ip, string _port)
        {
            // Starts a hidden bridge process from the VirtualSerialPort folder with arguments such
            // as "--ignore-dsr \\.\XNET0 <ip> 1199". \\.\ is the Win32 device-namespace form of
            // the port name. The process is neither awaited nor tracked; com2tcpClose finds it
            // later by name.
            string com2tcpFilePath = GetMainPath() + "\\modules\\ABox\\element\\VirtualSerialPort";
            string arg = "--ignore-dsr \\\\.\\" + _com + " " + _ip + " " + _port;
            ProcessStartInfo info = new ProcessStartInfo("com2tcp.exe", arg);
            info.WorkingDirectory = com2tcpFilePath;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(info);
        }

        //关闭所有com2tcp进程
        public void com2tcpClose()
        {
            // Kills every process named com2tcp on the machine, including any not started by this
            // object.
            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                if (p.ProcessName == "com2tcp")
                {
                    p.Kill();
                }
            }
        }

        //移除所有虚拟串口
        public bool HardRelease()
        {
            // Launches remove commands for pair indexes 0 and 1 without waiting on either and
            // stops all bridges. Then it polls every 200 ms, up to 25 times (about 5 s), until no
            // setup process is running. True means only that the tool exited, not that the ports
            // are gone.
            string setupcFilePath = GetVComSetupcPath();
            string arg;
            ProcessStartInfo info;
            arg = "--silent remove 0";
            info = new ProcessStartInfo("setupc.exe", arg);
            info.WorkingDirectory = setupcFilePath;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(info);
            arg = "--silent remove 1";
            info = new ProcessStartInfo("setupc.exe", arg);
            info.WorkingDirectory = setupcFilePath;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(info);
            com2tcpClose();

            for (int i = 0; i < 25; i++)//等待5秒钟
            {
                Thread.Sleep(200);
                if (cmdOver()) return true;
            }
            return false;
        }

        //便捷释放
        public bool CheapRelease()
        {

            // A port counts as free when it can be opened and closed again. If another program
            // holds it, Open throws and a message asking the user to close it is thrown instead.
            // After both checks, bridges stop and the ends are renamed back to IDLE0 and IDLE1
            // with results ignored, so the method either returns true or throws.
            if (Coms[0] != null)
            {
                try
                {
                    SerialPort setComX0port = new SerialPort(Coms[0]);
                    setComX0port.Open();
                    setComX0port.Close();
                    Coms[0] = null;
                }
                catch
                {
                    throw new Exception(Language.GetString(Coms[0] + " 未关闭", "You should close " + Coms[0] + " frist."));
                }
            }
            if (Coms[1] != null)
            {
                try
                {
                    SerialPort setComX1port = new SerialPort(Coms[1]);
                    setComX1port.Open();
                    setComX1port.Close();

                }
                catch
                {
                    throw new Exception(Language.GetString(Coms[1] + " 未关闭", "You should close " + Coms[1] + " frist."));
                }
                Coms[1] = null;
            }
            com2tcpClose();
            GetVirtualCom0("IDLE0");
            GetVirtualCom1("IDLE1");
            return true;
        }

        //重命名虚拟串口CNCB0
        private bool GetVirtualCom0(string _com)
        {
            // Renames the CNCB0 end to _com, then polls every 200 ms for up to 25 tries (about 5
            // s) until a port with that name appears in the registry. Any exception, such as an
            // unknown platform in GetVComSetupcPath, gives false.
            try
            {
                string setupcFilePath = GetVComSetupcPath();
                string arg = "--silent change CNCB0 PortName="+_com;
                ProcessStartInfo info = new ProcessStartInfo("setupc.exe", arg);
                info.WorkingDirectory = setupcFilePath;
                info.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(info);
                for (int i = 0; i < 25; i++)//等待5秒钟
                {
                    Thread.Sleep(200);
                    if (HasCom(_com))
                    {
                        return true;
                    }
                }
                return false;

            }
            catch
            {
                return false;
            }
        }

        //重命名虚拟串口CNCB1
        private bool GetVirtualCom1(string _com)
        {
            // Same as GetVirtualCom0, but for the CNCB1 side.
            try
            {
                string setupcFilePath = GetVComSetupcPath();
                string arg = "--silent change CNCB1 PortName="+_com;
                ProcessStartInfo info = new ProcessStartInfo("setupc.exe", arg);
                info.WorkingDirectory = setupcFilePath;
                info.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(info);
                for (int i = 0; i < 25; i++)//等待5秒钟
                {
                    Thread.Sleep(200);
                    if (HasCom(_com))
                    {
                        return true;
                    }
                }
                return false;

            }
            catch
            {
                return false;
            }
        }

        //确定该COM是否存在
        private bool HasCom(string _com)
        {
            try
            {
                // Under HKLM, Hardware\DeviceMap\SerialComm lists device names with their COM
                // names as values. _com is compared with each value exactly and case-sensitively,
                // and a missing key gives false.
                using (RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm"))
                if (myKey != null)
                {
                    string[] valueNames = myKey.GetValueNames();
                    foreach (string key in valueNames)
                    {
                        string value = (string)myKey.GetValue(key);
                        if (value == _com)
                        {
                            return true;
                        }
                    }
                }
                return false;

            }
            catch
            {
                return false;
            }

        }


        private bool InitOver()
        {
            try
            {
                RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm");
                // True only when all four names appear among the SerialComm values; three of them
                // are not enough.
                bool xnet0Found = false;
                bool idle0Found = false;
                bool xnet1Found = false;
                bool idle1Found = false;
                if (myKey != null)
                {
                    string[] valueNames = myKey.GetValueNames();
                    foreach (string key in valueNames)
                    {
                        string value = (string)myKey.GetValue(key);
                        switch (value)
                        {
                            case "XNET0":
                                xnet0Found = true;
                                break;
                            case "XNET1":
                                xnet1Found = true;
                                break;
                            case "IDLE0":
                                idle0Found = true;
                                break;
                            case "IDLE1":
                                idle1Found = true;
                                break;
                        }

                    }
                    myKey.Close();
                }
                if (xnet0Found && idle0Found && xnet1Found && idle1Found)
                {
                    return true;
                }
                else
                {
                    return false;
                };
            }
            catch
            {
                return false;
            }
        }

        //安装虚拟串口对
        private bool InstallDriver(string _xnet, string _idle)
        {
            try
            {
                string setupcFilePath = GetVComSetupcPath();
                // Installs one pair whose ends are named _xnet and _idle. It then checks once a
                // second, up to 120 times (about 2 minutes), until InstallOver sees both names.
                string arg = "--silent install PortName=" + _xnet + " PortName=" + _idle;
                ProcessStartInfo info = new ProcessStartInfo("setupc.exe", arg);
                info.WorkingDirectory = setupcFilePath;
                info.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(info);
                int timer = 120;
                while (timer-- != 0)//等待2分钟
                {
                    Thread.Sleep(1000);
                    if (InstallOver(_xnet, _idle))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        //检测：安装串口驱动是否成功，根据_value1和_value2
        private bool InstallOver(string _value1, string _value2)
        {
            try
            {
                RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm");
                // Both names must appear as values in the same SerialComm key; a missing key or
                // any read error gives false.
                bool found1 = false;
                bool found2 = false;
                if (myKey != null)
                {
                    string[] valueNames = myKey.GetValueNames();
                    foreach (string key in valueNames)
                    {
                        string value = (string)myKey.GetValue(key);
                        if (value == _value1) found1 = true;
                        if (value == _value2) found2 = true;
                    }
                    myKey.Close();
                }
                if (found1 && found2)
                {
                    return true;
                }
                else
                {
                    return false;
                };
            }
            catch
            {
                return false;
            }
        }

        //检测：setupc进程是否已经退出，退出表示操作已经完成
        private bool cmdOver()
        {
            // Matches by name only, so any running setup process, even one not started here, keeps
            // this false.
            Process[] processes = Process.GetProcesses();
            foreach (Process p in processes)
            {
                if (p.ProcessName == "setupc")
                {
                    return false;
                }

            }
            return true;
        }

        private string GetVComSetupcPath()
        {
            // Chooses the x86 or x64 tool folder from the processor address width; any other
            // width, including an empty result, throws.
            switch (SystemPlatform_32_64())
            {
                case "32":
                    return GetMainPath() + "\\modules\\ABox\\element\\VCom_x86";
                case "64":
                    return GetMainPath() + "\\modules\\ABox\\element\\VCom_x64";
            }
            throw new Exception(Language.GetString("未知操作系统", "Unknow OS"));
        }

        private string SystemPlatform_32_64()
        {
            // Queries Win32_Processor on the local machine through WMI. With several processors
            // the last AddressWidth read is kept; with none the result stays empty.
            string addressWidth = string.Empty;
            ConnectionOptions mConnOption = new ConnectionOptions();
            ManagementScope mMs = new ManagementScope("\\\\localhost", mConnOption);
            ObjectQuery mQuery = new ObjectQuery("select AddressWidth from Win32_Processor");
            using (ManagementObjectSearcher mSearcher = new ManagementObjectSearcher(mMs, mQuery))
            using (ManagementObjectCollection mObjectCollection = mSearcher.Get())
            foreach (ManagementObject mObject in mObjectCollection)
            {
                addressWidth = mObject["AddressWidth"].ToString();
            }
            return addressWidth;
        }

        /// <summary>
        /// Reads the serverPath key from the [common] section of PELTARO\XNET\config.ini under the
        /// common application data folder.
        /// </summary>
        private string GetMainPath()
        {
            // The result is the base folder for both the port tool folders and the bridge folder
            // used above.
            string _xnetMainPath;

            //声明结果装载对象
            byte[] bufferArg1 = new byte[65535];
            // GetUpperBound(0) is 65534, one less than the buffer length, and that is the size the
            // API is told it may fill; resultLength is the count it copied.
            int resultLength;
            string section = "common";
            string key = "serverPath";
            string _specialPath;
            string _xnetConfigPath;
            //获取ALLUSER目录
            _specialPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            //拼接config.ini的全路径名
            _xnetConfigPath = _specialPath + @"\XINJE\XNET\config.ini";
            //将配置文件中服务器程序XNetMain路径装载进results中
            resultLength = GetPrivateProfileString(section, key, null, bufferArg1, bufferArg1.GetUpperBound(0), _xnetConfigPath);
            // Code page 0 is the system default ANSI code page. Only the resultLength characters
            // copied by the API are decoded, so an absent key yields an empty path.
            _xnetMainPath = Encoding.GetEncoding(0).GetString(bufferArg1, 0, resultLength);

            return _xnetMainPath;
        }
    }



}
