using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ABox;
using CustomListBox;
using XNetClient;
using 卸载.模块;

namespace Examples
{
    /// <summary>
    /// Examples of the libraries that nothing in the program calls: listbox, log, uninstall, abox.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "listbox":
                    Application.Run(ListBoxForm());
                    return 0;
                case "log":
                    Console.WriteLine("received: " + SendAndReceiveLog("hello from Log.SendLog_UDP"));
                    return 0;
                case "uninstall":
                    string folder = RemoveFilesFolder();
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(Path.Combine(folder, "module.txt"), "module");
                    StartFolder startFolder = new StartFolder();
                    startFolder.UninstallModules();
                    startFolder.RemoveFiles();
                    Console.WriteLine(folder + (Directory.Exists(folder) ? " still exists" : " removed"));
                    return 0;
                case "abox":
                    // The shell32 stand-in answers with the folder in SHELL32_COMMON_DOCUMENTS; the
                    // protocol files shipped with ABox are laid where CBusInfoFile looks.
                    string busInfo = BusInfoFolder();
                    Directory.CreateDirectory(busInfo);
                    foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusInfo")))
                    {
                        File.Copy(file, busInfo + "\\" + Path.GetFileName(file), true);
                    }
                    foreach (string iface in new[] { "Serial", "Ethernet" })
                    {
                        Console.WriteLine(iface + ": " + string.Join(", ", CBusInfoFile.GetCommuProtocolList(iface)));
                    }
                    CBusInfoFile bus = new CBusInfoFile("ModbusEx");
                    string real = bus.ViewCmdToRealCmd("D,5,3");
                    Console.WriteLine(bus.RealProtocol + ": D,5,3 -> " + real + " -> " + bus.RealCmdToViewCmd(real));
                    return 0;
            }
            Console.WriteLine("usage: Examples.exe listbox|log|uninstall|abox");
            return 1;
        }

        /// <summary>A window with a MyListBox: one item with an image, one too long for its row.</summary>
        public static Form ListBoxForm()
        {
            Form form = new Form();
            form.Text = "MyListBox";
            MyListBox listBox = new MyListBox();
            listBox.Dock = DockStyle.Fill;
            listBox.SetIconSize(24, 24);
            Bitmap image = new Bitmap(24, 24);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.SteelBlue);
            }
            listBox.Items.Add(new MyListBoxItem("PC", image));
            listBox.Items.Add(new MyListBoxItem("TouchWin"));
            listBox.Items.Add(new MyListBoxItem("A text that is far too long to fit in the row of this list box"));
            form.Controls.Add(listBox);
            return form;
        }

        /// <summary>Sends the text with Log.SendLog_UDP to a loopback port listened on here.</summary>
        public static string SendAndReceiveLog(string message)
        {
            using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                listener.Client.ReceiveTimeout = 2000;
                int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
                new Log(true).SendLog_UDP(message, "127.0.0.1", port);
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                return Encoding.Default.GetString(listener.Receive(ref from));
            }
        }

        /// <summary>
        /// The folder RemoveFiles deletes: the Programs folder (an empty string under Mono) and the
        /// text that RemoveFiles appends.
        /// </summary>
        public static string RemoveFilesFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Programs) + LiteralIn(typeof(StartFolder).GetMethod("RemoveFiles"));
        }

        /// <summary>
        /// The folder GetCommuProtocolList reads: the shell32 stand-in's documents folder and the
        /// text that the reader appends.
        /// </summary>
        public static string BusInfoFolder()
        {
            return Environment.GetEnvironmentVariable("SHELL32_COMMON_DOCUMENTS") + LiteralIn(typeof(CBusInfoFile).GetMethod("GetCommuProtocolList"));
        }

        /// <summary>The first text literal in the method's own code, so the folder is taken as the code writes it.</summary>
        static string LiteralIn(MethodInfo method)
        {
            byte[] il = method.GetMethodBody().GetILAsByteArray();
            for (int i = 0; i + 4 < il.Length; i++)
            {
                if (il[i] == 0x72) // ldstr
                {
                    try
                    {
                        return method.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
                    }
                    catch (ArgumentException) { }
                }
            }
            throw new InvalidOperationException(method.Name + " holds no text.");
        }
    }
}
