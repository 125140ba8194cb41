/*
 * Connects the WBox tool to a device in one of two ways: by searching over a chosen protocol and
 * port on the Find tab, or by linking to a typed IP address on the SetAddr tab. The protocol combo
 * drives GetComList, which rebuilds the port list from the registry's serial-port map, and the ID
 * check box decides whether the search looks for one device ID. Each connect path calls the shared
 * WBox.Instance communication objects, records the protocol type, opens WBoxConfigForm and closes
 * this form with linkSuccess set. FormClosing saves the typed address and shows the main form
 * again only when no link was made.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;//以添加访问注册表的支持
using Modbus;
using XNetClient;
using MultiLanguage;

namespace WBox
{
    public partial class WBoxLinkForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxLinkMode;
        private System.Windows.Forms.Button buttonLink;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxID;
        private System.Windows.Forms.CheckBox checkBoxIfID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxProtocol;
        private System.Windows.Forms.TabControl tabControlLink;
        private System.Windows.Forms.TabPage tabPageFind;
        private System.Windows.Forms.TabPage tabPageSetAddr;
        private System.Windows.Forms.Button buttonAddrLink;
        private System.Windows.Forms.Label label4;
        private IPBox.IPTextBox ipTextBoxAddr;
        /// <summary>
        /// Set to true just before a successful Close so FormClosing does not show the main form
        /// again; Load resets it.
        /// </summary>
        private bool linkSuccess = false;

        public WBoxLinkForm()
        {
   
            InitializeComponent();
        }
          /// <summary>
          /// Searches for a device using the protocol and port chosen in the combo boxes. Any
          /// exception shows a message box, ends the handler and leaves this form open; only a
          /// search that returns normally opens the config form.
          /// </summary>
          private void buttonLink_Click(object sender, System.EventArgs e)
        {

            // Any protocol text other than "XNet" takes the Modbus branch.
            if (comboBoxProtocol.Text == "XNet")
            {
                switch (comboBoxLinkMode.Text)
                {
                    // AutoTry passes port 0 to the search and does not call SetComPort first.
                    case "AutoTry":
                        try
                        {
                            if (checkBoxIfID.Checked)
                            {
                                // Dashes are stripped from the ID before it is sent, so "12-34"
                                // becomes "1234".
                                WBox.Instance.XNet_Comm.FindDevice(0x00, (maskedTextBoxID.Text).Replace("-", ""));
                            }
                            else
                            {
                                WBox.Instance.XNet_Comm.FindDevice(0x00,20,2,0);
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                            return;
                        }
                        break;
                    case "Eth":
                        try
                        {
                            // Eth uses port number 0x81, which is the same value as the 129 passed
                            // to FindDevice below.
                            WBox.Instance.XNet_Comm.SetComPort(0x81);
                            
                            if (checkBoxIfID.Checked)
                            {
                                WBox.Instance.XNet_Comm.FindDevice(129, (maskedTextBoxID.Text).Replace("-", ""));
                            }
                            else
                            {
                                WBox.Instance.XNet_Comm.FindDevice(129, 20,2,0);
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                            return;
                        }
                        break;
                    default:
                        // Only entries of the form COMn reach the parse below; anything else is
                        // rejected before a port is set.
                        if (!comboBoxLinkMode.Text.StartsWith("COM", StringComparison.Ordinal))
                        {
                            System.Windows.Forms.MessageBox.Show(Language.GetString("未定义的连接接口", "Invalid linkmode"));
                            return; 
                        }
                        try
                        {
                            // For "COM3" the substring is "3" and n is 3. A number above 255 or a
                            // non-numeric tail makes byte.Parse throw, and the catch shows it like
                            // a failed search.
                            string str = comboBoxLinkMode.Text.Substring(3);
                                byte n = byte.Parse(str);
                                WBox.Instance.XNet_Comm.SetComPort(n);//n 指的是串口号，例如：com2,n 应该为 2
                                if (checkBoxIfID.Checked)
                                {
                                    WBox.Instance.XNet_Comm.FindDevice(n, (maskedTextBoxID.Text).Replace("-", ""));
                                }
                                else
                                {
                                    WBox.Instance.XNet_Comm.FindDevice(n, 20,2,0);
                                }
                        }
                        catch (Exception ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                            return;
                        }
                        break;
                }
                // Recorded only after the search returned without throwing.
                WBox.Instance.ProtocolType=I_Mdls.E_ProtocolType.XNET;
            }
            else
            {
                // IsWBox stays true only while the Modbus search runs; each failure return and the
                // success path below set it back to false.
                WBox.Instance.Modbus_Comm.IsWBox = true;

                switch (comboBoxLinkMode.Text)
                {
                    case "AutoTry":
                        try
                        {
                            // Modbus AutoTry uses port 0, and Modbus mode has no ID filter.
                            WBox.Instance.Modbus_Comm.FindDevice(0, 20);
                        }
                        catch (Exception ex)
                        {
                            WBox.Instance.Modbus_Comm.IsWBox = false;
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                            return;
                        }
                        break;
                    default:
                       if (!comboBoxLinkMode.Text.StartsWith("COM", StringComparison.Ordinal))
                        {
                            WBox.Instance.Modbus_Comm.IsWBox = false;
                            System.Windows.Forms.MessageBox.Show(Language.GetString("未定义的连接接口", "Invalid linkmode"));
                            return;
                        }
                        else
                        {
                            try
                            {
                                string str = comboBoxLinkMode.Text.Substring(3);
                                byte n = byte.Parse(str);
                                WBox.Instance.Modbus_Comm.FindDevice(n, 20);
                            }
                            catch (Exception ex)
                            {
                                WBox.Instance.Modbus_Comm.IsWBox = false;
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                                return;
                            }
                        }
                        break;
                }
                WBox.Instance.Modbus_Comm.IsWBox = false;
                WBox.Instance.ProtocolType=I_Mdls.E_ProtocolType.MODBUS;
            }
            WBoxConfigForm myf = new WBoxConfigForm();
            myf.Show();
            // Must be set before Close, because Close raises FormClosing, which would otherwise
            // show the main form beside the new config form.
            linkSuccess = true;
            this.Close();

        }
        /// <summary>
        /// Restores the last saved IP address, fills the port list for the current protocol, and
        /// keeps the ID box disabled until the check box is ticked.
        /// </summary>
        private void WBoxLinkForm_Load(object sender, EventArgs e)
        {
            ipTextBoxAddr.InPutStrIPorMask(WBoxSettings.Default.UseAddr);
            GetComList();
            maskedTextBoxID.Enabled = false;
            linkSuccess = false;
        }
        /// <summary>
        /// Appends entries without clearing them, so callers that refresh the list clear Items
        /// first. In XNet mode a port accepted by IsX_NetUsbChannel becomes the selected text, and
        /// the last such port wins; otherwise the selection falls back to "AutoTry".
        /// </summary>
        public void GetComList()
        {
            comboBoxLinkMode.Items.Add("AutoTry");
            bool hasX_NetUsbport = false;
            // The using statement covers the whole if block, so the key is released after the
            // loop. Without this registry key the list holds only "AutoTry", plus "Eth" for XNet.
            using (RegistryKey re = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm"))
            if (re != null)
            {
                String[] sSubKeys = re.GetValueNames();
                foreach (String sSubKey in sSubKeys)
                {
                    // Values under SerialComm are port names such as "COM3"; their value names are
                    // device paths, which IsX_NetUsbChannel checks.
                    string comxname = (string)(re.GetValue(sSubKey));
                    switch (comboBoxProtocol.Text)
                    {
                        case "Modbus":
                            break;

                        case "XNet":
                            if (IsX_NetUsbChannel(comxname))
                            {
                                hasX_NetUsbport = true;
                             comboBoxLinkMode.Text = comxname;
                            }
                            break;
                    }
                    // Only names whose first three characters are "COM" are added as ports.
                    if (comxname.Substring(0, 3) == "COM")
                    {
                        comboBoxLinkMode.Items.Add(comxname);
                    }
                  
                }

            }
            if (comboBoxProtocol.Text == "XNet")
            {
                comboBoxLinkMode.Items.Add("Eth");
            }
            if (!hasX_NetUsbport)
            {
                comboBoxLinkMode.Text = "AutoTry";
            }
        }
        /// <summary>
        /// Finds the device path whose registry value equals the given port name, and returns true
        /// when that path starts with one of three device prefixes.
        /// </summary>
        public static bool IsX_NetUsbChannel(string Com)
        {
            RegistryKey re = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            if (re != null)
            {
                string UsbSer = "\\Device\\USBSER";
                string Silabser = "\\Device\\Silabser0";
                string Serial11 = "\\Device\\Serial11";
                String[] sSubKeys = re.GetValueNames();
                string sSubKeyCom;
 
                foreach (String sSubKey in sSubKeys)//遍历各个键值对
                {
                    if ((string)(re.GetValue(sSubKey)) == Com)//对比键值对的值是否等于给定值com
                    {
                        // Ten spaces of padding keep the 14- and 16-character Substring calls in
                        // range for paths of six characters or more. For example,
                        // "\Device\USBSER000" matches on its first 14 characters,
                        // "\Device\USBSER".
                        sSubKeyCom = sSubKey +"          ";
                        if (sSubKeyCom.Substring(0, 14) == UsbSer.Substring(0, 14))
                            return true;
                        // Taking 16 characters drops the trailing "0" of the constant, so
                        // "\Device\Silabser3" also matches on "\Device\Silabser".
                        if (sSubKeyCom.Substring(0, 16) == Silabser.Substring(0, 16))
                            return true;
                        if (sSubKeyCom.Substring(0, 16) == Serial11.Substring(0, 16))
                            return true;
                    }
                }

            }

            return false;
        }




        /// <summary>
        /// Only a ticked box lets the user type a device ID, and buttonLink_Click reads the ID only
        /// when the box is ticked.
        /// </summary>
        private void checkBoxIfID_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxIfID.Checked == true)
            {
                maskedTextBoxID.Enabled = true;
            }
            else
            {
                maskedTextBoxID.Enabled = false;
            }
        }



        /// <summary>
        /// Changing protocol rebuilds the port list because "Eth" and the port preselection apply
        /// only to XNet. ID search is offered only for XNet, and an unknown protocol text leaves
        /// the port list empty.
        /// </summary>
        private void comboBoxProtocol_TextChanged(object sender, System.EventArgs e)
        {
            comboBoxLinkMode.Items.Clear();
            GetComList();
            if(comboBoxProtocol.Text=="XNet")
            {
                checkBoxIfID.Enabled = true;
            }
            else if(comboBoxProtocol.Text=="Modbus")
            {
                checkBoxIfID.Checked = false;
                checkBoxIfID.Enabled = false;
            }
            else
            {
                checkBoxIfID.Checked = false;
                checkBoxIfID.Enabled = false;
                 comboBoxLinkMode.Items.Clear();
            }
        }

        /// <summary>
        /// Saves the IP address on every close, successful or not, so the next Load shows it again.
        /// </summary>
        private void WBoxLinkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            WBoxSettings.Default.UseAddr = ipTextBoxAddr.OutPutStrIPorMask();
            WBoxSettings.Default.Save();
            if(!linkSuccess)
            {
            WBox.Instance.MainFormInstance.Show();
            }

        }

        /// <summary>
        /// Links to the typed address: registers it with AdderLink, tries a config read through
        /// DesignatedAddressConnection, then searches on port 129. The config form opens only when
        /// the search does not throw and the read returned 0.
        /// </summary>
        private void buttonAddrLink_Click(object sender, EventArgs e)
        {
            WBox.Instance.ProtocolType = I_Mdls.E_ProtocolType.XNET;
            String IPaddr = ipTextBoxAddr.OutPutStrIPorMask();
            // An empty string from the IP box is treated as an invalid address.
            if(IPaddr=="")
            {
                System.Windows.Forms.MessageBox.Show(Language.GetString("IP地址不规范", "The IP address is invalid."));
            }
            else
            {
                WBox.Instance.XNet_Comm.AdderLink(IPaddr);
                int result = DesignatedAddressConnection(sender,e);
                try
                {
                    WBox.Instance.XNet_Comm.FindDevice(129, 20, 2, 0);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(Language.GetString("连接失败。", "connection error."));
                    return ;
                }
                if (result==0)
                {
                    WBoxConfigForm myf = new WBoxConfigForm();
                    myf.Show();
                    linkSuccess = true;
                    this.Close();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Language.GetString("连接失败。", "connection error."));
                }
            }
        }

        /// <summary>
        /// Returns 0 when reading configuration 1 succeeds and -1 on any exception. The read uses
        /// model 0x01 when StartCom is 0 and 0x00 otherwise.
        /// </summary>
        public int DesignatedAddressConnection(object sender, System.EventArgs e)
        {
            byte selectModel;

            int cfg_ID = 1;
            if (WBox.Instance.XNet_Comm.StartCom == 0)
            {
                selectModel = 0x01;

            }
            else
            {
                selectModel = 0x00;
            }

            try
            {
                byte[] zhuangTai = WBox.Instance.XNet_Comm.ReadConfig((byte)cfg_ID, selectModel);



            }
            catch (Exception)
            {
                return -1;
            }

            return 0;

        }

        /// <summary>
        /// Re-reads the registry each time the list opens, so ports plugged in after the form
        /// loaded appear in it.
        /// </summary>
        private void comboBoxLinkMode_DropDown(object sender, EventArgs e)
        {
            //clear item
            comboBoxLinkMode.Items.Clear();  
            //Get current port info
             GetComList();
        }


     
    }
}
