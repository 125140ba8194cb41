/*
 * Lets the user pick a protocol (XNet or Modbus) and a link channel, then asks the shared
 * _4GBox.Instance communication objects to find a device on that channel. On success it records
 * the protocol type, opens _4GBoxConfigForm and closes itself. GetComList fills the link-mode list
 * from the registry's serial-port map, adds "Eth" for XNet and preselects a recognised USB port
 * through IsX_NetUsbChannel. Changing the protocol refills that list and enables or disables the
 * ID option. The linkSuccess flag tells FormClosing whether the main form must be shown again.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MultiLanguage;
using Microsoft.Win32;

namespace _4GBox
{
    public partial class _4GBoxLinkForm : Form
    {
        /// <summary>
        /// Set to true only just before Close after a successful link, so FormClosing does not
        /// bring the main form back; Load resets it to false.
        /// </summary>
        private bool linkSuccess = false;

        public _4GBoxLinkForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler branches on the protocol text and then on the link-mode text. An unknown
        /// mode or any exception shows a message and returns, leaving this form open and
        /// ProtocolType unchanged. Only a successful search reaches the code that sets ProtocolType
        /// and opens the config form.
        /// </summary>
        private void buttonLink_Click(object sender, EventArgs e)
        {
            if (comboBoxProtocol.Text == "XNet")
            {
                switch (comboBoxLinkMode.Text)
                {
                    #region 连接X_Net
                    case "AutoTry":
                        try
                        {
                            if (checkBoxIfID.Checked)
                            {
                                // Any '-' characters from the masked text are removed before the
                                // ID is passed.
                                _4GBox.Instance.XNet_Comm.FindDevice(0, maskedTextBoxID.Text.
                                    Replace("-", ""));
                            }
                            else
                            {
                                // Without an ID, the same three trailing arguments are used for
                                // every link mode; only the port argument differs.
                                _4GBox.Instance.XNet_Comm.FindDevice(0, 0x14, 1, 0);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }

                        break;
                    case "Eth":
                        try
                        {
                            // Eth uses 0x81 both to set the port and to search, whereas AutoTry
                            // calls FindDevice with port 0 and never calls SetComPort.
                            _4GBox.Instance.XNet_Comm.SetComPort(0x81);
                            if (checkBoxIfID.Checked)
                            {
                                _4GBox.Instance.XNet_Comm.FindDevice(0x81, maskedTextBoxID.Text.
                                    Replace("-", ""));
                            }
                            else
                            {
                                _4GBox.Instance.XNet_Comm.FindDevice(0x81, 0x14, 1, 0);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                        break;

                    default:
                        // Any mode other than AutoTry and Eth must be a "COM" port name;
                        // everything after those three letters is parsed as the port number.
                        if (!comboBoxLinkMode.Text.StartsWith("COM", StringComparison.Ordinal))
                        {
                            MessageBox.Show(Language.GetString("未定义的连接接口",
                            "Invalid linkmode"));
                            return;
                        }

                        try
                        {
                            // For example, "COM3" gives "3" and then port 3. "COM300" overflows
                            // byte.Parse, and that exception is caught and shown like a search
                            // failure.
                            string Comstr = comboBoxLinkMode.Text.Substring(3);
                            byte Com = byte.Parse(Comstr);
                            _4GBox.Instance.XNet_Comm.SetComPort(Com);
                            if (checkBoxIfID.Checked)
                            {
                                _4GBox.Instance.XNet_Comm.FindDevice(Com, maskedTextBoxID.Text.Replace("-", ""));
                            }
                            else
                            {
                                _4GBox.Instance.XNet_Comm.FindDevice(Com, 0x14, 1, 0);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                        break;
                    #endregion
                }

                _4GBox.Instance.ProtocolType = I_Mdls.E_ProtocolType.X_Net;
            }
            else
            {
                // Is4G stays true only while the Modbus search runs; every failure path and the
                // success path set it back to false.
                _4GBox.Instance.Modbus_Comm.Is4G = true;
                switch (comboBoxLinkMode.Text)
                {
                    #region 连接Modbus
                    case "AutoTry":
                        try
                        {
                            _4GBox.Instance.Modbus_Comm.FindDevice(0, 0x14);
                        }
                        catch (Exception ex)
                        {
                            _4GBox.Instance.Modbus_Comm.Is4G = false;
                            MessageBox.Show(ex.Message);
                            return;
                        }
                        break;
                    default:
                        // Modbus has no Eth case, so "Eth" would fail this check. GetComList adds
                        // "Eth" only for XNet.
                        if (!comboBoxLinkMode.Text.StartsWith("COM", StringComparison.Ordinal))
                        {
                            _4GBox.Instance.Modbus_Comm.Is4G = false;
                            MessageBox.Show(Language.GetString("未定义的连接接口",
                                "Invalid linkmode"));
                            return;
                        }

                        try
                        {
                            string Comstr = comboBoxLinkMode.Text.Substring(3);
                            byte Com = byte.Parse(Comstr);
                            _4GBox.Instance.Modbus_Comm.FindDevice(Com, 0x14);
                        }
                        catch (Exception ex)
                        {
                            _4GBox.Instance.Modbus_Comm.Is4G = false;
                            MessageBox.Show(ex.Message);
                            return;
                        }
                        break;
                    #endregion
                }
                //原来的Modbus连接完毕
                _4GBox.Instance.Modbus_Comm.Is4G = false;
                _4GBox.Instance.ProtocolType = I_Mdls.E_ProtocolType.Modbus;
            }


            //连接完毕后启动控制面板
            _4GBoxConfigForm dlg = new _4GBoxConfigForm();
            // The config form is shown non-modally. linkSuccess must be set before Close so the
            // FormClosing handler sees the successful link.
            dlg.Show();
            this.linkSuccess = true;
            this.Close();
        }

        /// <summary>
        /// GetComList appends to the list without clearing it, so it relies on the list being empty
        /// here. The ID box starts disabled whatever the checkbox state.
        /// </summary>
        private void _4GBoxLinkForm_Load(object sender, EventArgs e)
        {
            GetComList();
            maskedTextBoxID.Enabled = false;
            this.linkSuccess = false;
        }

        /// <summary>
        /// The registry values under SerialComm hold port names. Only names whose first three
        /// characters are "COM" become list items. For XNet, every port recognised as USB is
        /// written into the combo text, so the last one found stays selected. If none is found,
        /// "AutoTry" is selected.
        /// </summary>
        public void GetComList()
        {
            comboBoxLinkMode.Items.Add("AutoTry");
            bool Usbmode = false;
            using (RegistryKey keyCOM1 = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm"))
            if (keyCOM1 != null)
            {
                string[] sNames = keyCOM1.GetValueNames();
                foreach (string sName in sNames)
                {
                    string sValue = (string)keyCOM1.GetValue(sName);
                    switch (comboBoxProtocol.Text)
                    {
                        case("Modbus"):
                            break;
                        case("XNet"):
                            if (IsX_NetUsbChannel(sValue))
                            {
                                Usbmode = true;
                                comboBoxLinkMode.Text = sValue;
                            }
                            break;
                    }
                    if (sValue.Substring(0, 3) == "COM")
                    {
                        comboBoxLinkMode.Items.Add(sValue);
                    }
                }
            }

            if (comboBoxProtocol.Text == "XNet")
            {
                comboBoxLinkMode.Items.Add("Eth");
            }

            if (!Usbmode)
            {
                comboBoxLinkMode.Text = "AutoTry";
            }
        }

        /// <summary>
        /// The method reopens the serial-port map and looks for each value whose data equals Com,
        /// then checks whether that value's name matches one of three device-name prefixes.
        /// </summary>
        public static bool IsX_NetUsbChannel(string Com)//自己加的判断Usb口
        {
            RegistryKey keyCOM1 = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            if (keyCOM1 != null)
            {
                string sUsbSer = "\\Device\\USBSER";
                string sSilab = "\\Device\\Silabser0";
                string sMsUsb = "\\Device\\Serial11";

                string[] sNames = keyCOM1.GetValueNames();
                foreach (string sName in sNames)
                {
                    if ((string)keyCOM1.GetValue(sName) == Com)
                    {
                        // The ten-space padding lets Substring take up to 17 characters from a
                        // short name. Each prefix length equals the full length of its constant,
                        // so each test asks whether the name starts with that whole string. For
                        // example, "\Device\USBSER000" matches the first test.
                        string sNamePadded = sName + "          ";
                        if (sNamePadded.Substring(0, 14) == sUsbSer.Substring(0, 14))
                        {
                            return true;
                        }
                        if (sNamePadded.Substring(0, 17) == sSilab.Substring(0, 17))
                        {
                            return true;
                        }
                        if (sNamePadded.Substring(0, 16) == sMsUsb.Substring(0, 16))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void checkBoxIfID_CheckedChanged(object sender, EventArgs e)
        {
            // The ID field is enabled exactly when the checkbox is checked.
            if (checkBoxIfID.Checked)
            {
                maskedTextBoxID.Enabled = true;
            }
            else
            {
                maskedTextBoxID.Enabled = false;
            }
        }

        /// <summary>
        /// The link-mode list is cleared before GetComList refills it, because GetComList only
        /// appends.
        /// </summary>
        private void comboBoxProtocol_TextChanged(object sender, EventArgs e)
        {
            comboBoxLinkMode.Items.Clear();
            GetComList();
            if (comboBoxProtocol.Text == "XNet")
            {
                // Only XNet can search by device ID. Modbus, or any other text, unchecks and
                // disables the ID option.
                checkBoxIfID.Enabled = true;
            }
            else if(comboBoxProtocol.Text == "Modbus")
            {
                checkBoxIfID.Checked = false;
                checkBoxIfID.Enabled = false;
            }
            else
            {
                checkBoxIfID.Checked = false;
                checkBoxIfID.Enabled = false;
                // For a protocol that is neither XNet nor Modbus, the refilled list is cleared
                // again, so no link mode is offered.
                comboBoxLinkMode.Items.Clear();                
            }
        }

        private void _4GBoxLinkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing without a successful link, for example by the title-bar close button, shows
            // the main form again.
            if (!this.linkSuccess)
            {
                _4GBox.Instance.MainFormInstance.Show();
            }
        }

    }
}
