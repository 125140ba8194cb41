/*
 * Connects to a PLC in one of three ways: searching a serial, Ethernet or automatic channel under
 * XNet or Modbus; linking to a typed IP address; or linking to a device picked from an Ethernet
 * scan on a chosen network adapter. Each successful path sets PLC.Instance.ProtocolType, opens
 * PLCConfigForm, sets linkSuccess and closes this form, while any other close shows the main form
 * again. Load fills the link-mode list from the registry serial map and the adapter list, and a
 * protocol change rebuilds the link-mode list and enables or disables the ID option. The typed
 * address is restored from PLCSettings at load and saved on closing.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using MultiLanguage;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using Bus_UdpScan;

namespace PLC
{
	public class PLCLinkForm : Form
	{
		/// <summary>
		/// Read by PLCLinkForm_FormClosing to decide whether the main form is shown again; it is
		/// reset at load and set only after a link call has returned without throwing.
		/// </summary>
		private bool linkSuccess = false;
		/// <summary>
		/// Filled once when the form is built; its keys are the adapter names listed in
		/// comboBoxAdapters and looked up again by ButtonScan_Click.
		/// </summary>
		private Dictionary<string,NetworkInterface> NetAdapterMap = XNetClient.XNet.GetAdapterInfoMap();
		/// <summary>
		/// 设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxLinkMode;
		private System.Windows.Forms.Button buttonLink;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MaskedTextBox maskedTextBoxID;
		private System.Windows.Forms.CheckBox checkBoxIfID;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBoxProtocol;
		private System.Windows.Forms.TabControl tabControlLink;
		private System.Windows.Forms.TabPage tabPageFindDev;
		private System.Windows.Forms.TabPage tabPageSetIp;
		private System.Windows.Forms.Button buttonAddrLink;
		private System.Windows.Forms.Label label4;
		private IPBox.IPTextBox ipTextBoxAddr;
		private TabPage tabPageEthScan;
		private Label label5;
		private ComboBox comboBoxAdapters;
		private Button buttonScan;
		private Button buttonBaseScan;
		
		/// <summary>
		/// 构造函数。初始化各个组件状态。
		/// </summary>
		public PLCLinkForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		
		//连接设备
		private void buttonLink_Click(object sender, System.EventArgs e)
		{
			// Any protocol text other than exactly "XNet" takes the Modbus branch.
			if(comboBoxProtocol.Text=="XNet")//选择的是XNet协议
			{
				switch(comboBoxLinkMode.Text) //自动尝试找到设备
				{
					// AutoTry passes port 0 to FindDevice and does not call SetComPort first.
					case "AutoTry": 
						try
						{
							//寻找设备
							if(checkBoxIfID.Checked) //输入ID的情况
								PLC.Instance.XNet_Comm.FindDevice(0,maskedTextBoxID.Text.Replace("-","")); 
							else
							{
								// If the search with 3 throws, it is retried with 4. An exception
								// from the retry goes to the outer catch and is shown.
								try
								{
									PLC.Instance.XNet_Comm.FindDevice(0,3,0,0);
								}
								catch
								{
									PLC.Instance.XNet_Comm.FindDevice(0,4,0,0);
								}
							}
						}
						catch(Exception err)
						{
							MessageBox.Show(err.Message);
							return;
						}
						break;
					// The Eth mode uses the fixed port number 129, set with SetComPort before
					// every search on it.
					case "Eth": 
						try
						{
							PLC.Instance.XNet_Comm.SetComPort(129);
							if(checkBoxIfID.Checked) //输入ID的情况
								PLC.Instance.XNet_Comm.FindDevice(129,maskedTextBoxID.Text.Replace("-","")); 
							else
							{
								try
								{
									PLC.Instance.XNet_Comm.FindDevice(129,3,0,0);
								}
								catch
								{
									// The port is set again before the retry with 4.
									PLC.Instance.XNet_Comm.SetComPort(129);
									PLC.Instance.XNet_Comm.FindDevice(129,4,0,0);
								}
							}
						}
						catch(Exception err)
						{
							MessageBox.Show(err.Message);
							return;
						}
						break;
					default: 
						// Only names beginning with "COM" (ordinal, case-sensitive) reach the port
						// parsing, and anything else is rejected with a message.
						if(!comboBoxLinkMode.Text.StartsWith("COM", StringComparison.Ordinal))
						{
							MessageBox.Show(Language.GetString("未定义的连接接口","Invalid linkmode"));
							return;
						}
						try
						{
							// This strips the "COM" prefix, so "COM12" gives port 12. byte.Parse
							// throws for non-digits or values above 255, and the catch below shows
							// the message.
							string portnum=comboBoxLinkMode.Text.Substring(3);
							byte port=byte.Parse(portnum);
							PLC.Instance.XNet_Comm.SetComPort(port);
							if(checkBoxIfID.Checked) //输入ID的情况
								PLC.Instance.XNet_Comm.FindDevice(port,maskedTextBoxID.Text.Replace("-",""));
							else
							{
								try
								{
									PLC.Instance.XNet_Comm.FindDevice(port,3,0,0);
								}
								catch
								{
									PLC.Instance.XNet_Comm.SetComPort(port);
									PLC.Instance.XNet_Comm.FindDevice(port,4,0,0);
								}
							}
						}
						catch(Exception err)
						{
							MessageBox.Show(err.Message);
							return;
						}
						break;
				}
				// The protocol type is recorded only after a successful search, because every
				// failure path returns first.
				PLC.Instance.ProtocolType=I_Mdls.E_ProtocolType.XNet;
			}
			else //选择的Modbus协议
			{
				// Modbus has no Eth case and no ID search, does not call SetComPort, and its
				// FindDevice is tried once with 3 and never retried.
				switch(comboBoxLinkMode.Text)
				{
					case "AutoTry": 
						try
						{
							PLC.Instance.Modbus_Comm.FindDevice(0,3);
						}
						catch(Exception err)
						{
							MessageBox.Show(err.Message);
							return;
						}
						break;
					default: 
						if(!comboBoxLinkMode.Text.StartsWith("COM", StringComparison.Ordinal))
						{
							MessageBox.Show(Language.GetString("未定义的连接接口","Invalid linkmode"));
							return;
						}
						try
						{
							string portnum=comboBoxLinkMode.Text.Substring(3);
							byte port=byte.Parse(portnum);
							PLC.Instance.Modbus_Comm.FindDevice(port,3);
						}
						catch(Exception err)
						{
							MessageBox.Show(err.Message);
							return;
						}
						break;
				}
				PLC.Instance.ProtocolType=I_Mdls.E_ProtocolType.Modbus;
			}
			// The config form is shown modeless, before this form closes.
			PLCConfigForm dialog= new PLCConfigForm();
			dialog.Show();
			// This is set before Close so that FormClosing does not show the main form again.
			linkSuccess = true;
			this.Close();
		}

		/// <summary>
		/// The address path always uses XNet, and the protocol is set before AdderLink is called.
		/// </summary>
		private void buttonAddrLink_Click(object sender, System.EventArgs e)
		{
			PLC.Instance.ProtocolType =	I_Mdls.E_ProtocolType.XNet;	
			//连接设备
			PLC.Instance.XNet_Comm.AdderLink(ipTextBoxAddr.OutPutStrIPorMask());
			// The config form is opened only after AdderLink has returned.
			PLCConfigForm dialog= new PLCConfigForm();
			dialog.Show();
			linkSuccess = true;
			this.Close();
		}

		private void PLCLinkForm_Load(object sender, System.EventArgs e)
		{
			Dictionary<string, NetAdapterInfo> udpAdapterMap = UdpScan.GetAdapterMap();
			// Restores the address that the closing handler last saved.
			ipTextBoxAddr.InPutStrIPorMask(PLCSettings.Default.UseAddr);
			// GetComList reads comboBoxProtocol.Text, so the link modes built here match the
			// protocol selected at load.
			GetComList();
			// The ID box stays disabled until checkBoxIfID is checked.
			maskedTextBoxID.Enabled=false;
			linkSuccess = false;
			comboBoxAdapters.Items.Clear();
			// Only adapters whose status is Up are listed. "AutoTry" is always appended last and
			// selected.
			foreach(string key in NetAdapterMap.Keys)
			{
				if(NetAdapterMap[key].OperationalStatus != OperationalStatus.Up)
					continue;
				comboBoxAdapters.Items.Add(key);
			}
			comboBoxAdapters.Items.Add("AutoTry");
			comboBoxAdapters.Text = "AutoTry";
		}
		//获取所有串口列表
		public void GetComList()
		{
			// "AutoTry" is always the first item, before any registry ports.
			comboBoxLinkMode.Items.Add("AutoTry");
			bool setfirst = false;
			// Each value name under this key is a device name and its data is the port name, for
			// example "COM5"; the key is opened read-only and disposed after the loop.
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm"))
			if (key != null)
			{
				string[] sSubKeys = key.GetValueNames();
				foreach (string sName in sSubKeys)
				{
					string sValue = (string)key.GetValue(sName);
					// Only XNet auto-selects a USB channel. If several ports match, the last one
					// found stays selected.
					switch(comboBoxProtocol.Text)
					{
						case "Modbus":
							break;
						case "XNet":
							if (IsX_NetUsbChannel(sValue))
							{
								setfirst = true;
								// The port name is set as the text before it is added to the items
								// a few lines below.
								comboBoxLinkMode.Text = sValue;
							}
							break;
						default:
							break;
					}
					if (sValue.Substring(0,3)=="COM")
						comboBoxLinkMode.Items.Add(sValue);
				}
			}
			// "Eth" is offered only for XNet, because the Modbus branch in buttonLink_Click has no
			// Eth case.
			if(comboBoxProtocol.Text=="XNet")
				comboBoxLinkMode.Items.Add("Eth");
			// If no USB channel was selected, the selection falls back to "AutoTry".
			if(!setfirst)
				comboBoxLinkMode.Text = "AutoTry";
		}

		/// <summary>
		/// Opens the serial map again, finds the value names whose data equals Com, and returns
		/// true when a name starts with one of three device prefixes. Example: name
		/// "\Device\USBSER000" with data "COM5" has "\Device\USBSER" as its first 14 characters, so
		/// IsX_NetUsbChannel("COM5") returns true. The comparison is case-sensitive.
		/// </summary>
		public static bool IsX_NetUsbChannel(string Com)
		{
			RegistryKey key;
			key = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
			if (key != null)
			{
				string usbserName = "\\Device\\USBSER";
				string silabserName = "\\Device\\Silabser0";
				string serial11Name = "\\Device\\Serial11";
				string[] sSubKeys = key.GetValueNames();
				foreach (string sName in sSubKeys)
				{
					string sValue = (string)key.GetValue(sName);
					if(sValue == Com)
					{
						// Padding with ten spaces keeps the Substring calls in range for value
						// names of seven or more characters.
						string paddedName = sName + "          ";
						// Each constant is compared in full as a prefix of the registry value
						// name, which marks the port as an XNet USB channel.
						if (paddedName.Substring(0,14) == usbserName.Substring(0,14)) return true;
						if (paddedName.Substring(0,17) == silabserName.Substring(0,17)) return true;
						if (paddedName.Substring(0,16) == serial11Name.Substring(0,16)) return true;
					}
				}
			}
			// Reached when the key is missing, no value has the given port name, or no matching
			// name has one of the prefixes.
			return false;
		}

		private void checkBoxIfID_CheckedChanged(object sender, System.EventArgs e)
		{
			// The ID box's enabled state follows the check state.
			if(checkBoxIfID.Checked) 
				maskedTextBoxID.Enabled=true;
			else
				maskedTextBoxID.Enabled=false;
		}

		private void comboBoxProtocol_TextChanged(object sender, System.EventArgs e)
		{
			// The list is cleared first because GetComList only appends items.
			comboBoxLinkMode.Items.Clear();
			GetComList();
			// XNet enables the ID option; any other protocol unchecks and disables it, and that
			// uncheck also disables the ID box through checkBoxIfID_CheckedChanged.
			if(comboBoxProtocol.Text=="XNet")//选择的是XNet协议
				checkBoxIfID.Enabled=true;
			else if(comboBoxProtocol.Text=="Modbus")
			{
				checkBoxIfID.Checked=false;
				checkBoxIfID.Enabled=false;
			}
			else
			{
				checkBoxIfID.Checked=false;
				checkBoxIfID.Enabled=false;
				// For a protocol text that is neither XNet nor Modbus, the list filled by
				// GetComList is emptied again.
				comboBoxLinkMode.Items.Clear();
			}
		}

		private void PLCLinkForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The typed address is saved on every close, whether or not a link was made.
			PLCSettings.Default.UseAddr = ipTextBoxAddr.OutPutStrIPorMask();
			// Save persists the address so that the next load can restore it.
			PLCSettings.Default.Save();

			// A failed or cancelled link returns to the main form. Success paths open
			// PLCConfigForm instead.
			if(!linkSuccess)
				PLC.Instance.MainFormInstance.Show();
		}

		private void ButtonScan_Click(object sender, EventArgs e)
		{
			// The form is hidden while scanning, and every path except a successful link makes it
			// visible again.
			Visible = false;
			string adapterIp = "";
			byte[] mac = new byte[6];
			// A named adapter needs its MAC and IPv4 address. "AutoTry" is passed as the address
			// with six zero bytes as the MAC.
			if (comboBoxAdapters.Text!="AutoTry")
			{
                // The combo text is used directly as a key into NetAdapterMap.
                PhysicalAddress address = NetAdapterMap[comboBoxAdapters.Text].GetPhysicalAddress();
                mac = address.GetAddressBytes();
				//获取本地IP地址
                IPInterfaceProperties adapterProperties = NetAdapterMap[comboBoxAdapters.Text].GetIPProperties();
                UnicastIPAddressInformationCollection uniCast = adapterProperties.UnicastAddresses;
                // If there are several IPv4 addresses, the last one wins.
                foreach (UnicastIPAddressInformation uni in uniCast)
				{
                    if (uni.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        adapterIp = uni.Address.ToString();
				}

				if(adapterIp == "")
				{
					MessageBox.Show(Language.GetString("此网络适配器没有IP","This adapter don't have ip"));
					Visible = true;
					return;
				}

				// Only a MAC shorter than six bytes is rejected here; the AutoTry path keeps the
				// six zero bytes made above.
				if(mac.Length < 6)
				{
					MessageBox.Show(Language.GetString("Mac地址获取失败", "Mac address error"));
					Visible = true;
					return;
				}
			}
			// The scan dialog gets the XNet comm object, either the text "AutoTry" or the
			// adapter's IPv4 string, and the MAC.
			PLCXmpScan scan = new PLCXmpScan(PLC.Instance.XNet_Comm, comboBoxAdapters.Text == "AutoTry" ? comboBoxAdapters.Text : adapterIp, mac);

			if(scan.ShowDialog() == DialogResult.OK)
			{
				try
				{
					PLC.Instance.ProtocolType = I_Mdls.E_ProtocolType.XNet;	
					//连接设备
					PLC.Instance.XNet_Comm.AdderLink((ushort)((object[])scan.Tag)[0], (ushort)((object[])scan.Tag)[1]);
					PLCConfigForm dialog = new PLCConfigForm();
					dialog.Show();
					linkSuccess = true;
					this.Close();
				}
				catch(Exception exp)
				{
					// On failure the form is shown again and linkSuccess stays false, so the user
					// can retry.
					MessageBox.Show(exp.Message);
					Visible = true;
				}
			}
			else
			{
				Visible = true;
			}
		}

		/// <summary>
		/// Only fills the address box from the UDP scan result; the link itself still needs
		/// buttonAddrLink.
		/// </summary>
		private void ButtonBaseScan_Click(object sender, EventArgs e)
		{
			PLCUdpScan udpScan = new PLCUdpScan();
			// Cancelling the scan leaves the typed address unchanged.
			if(udpScan.ShowDialog() == DialogResult.OK)
			{
				// Tag holds the IP column text set by the double-click handler.
				ipTextBoxAddr.InPutStrIPorMask(udpScan.Tag as string);
			}
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the three tab pages and wires the click, protocol text, checkbox, Load and
		/// FormClosing handlers; texts and layout come from the form's resources.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLCLinkForm));
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxLinkMode = new System.Windows.Forms.ComboBox();
			this.buttonLink = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.maskedTextBoxID = new System.Windows.Forms.MaskedTextBox();
			this.checkBoxIfID = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxProtocol = new System.Windows.Forms.ComboBox();
			this.tabControlLink = new System.Windows.Forms.TabControl();
			this.tabPageFindDev = new System.Windows.Forms.TabPage();
			this.tabPageSetIp = new System.Windows.Forms.TabPage();
			this.buttonBaseScan = new System.Windows.Forms.Button();
			this.buttonAddrLink = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.ipTextBoxAddr = new IPBox.IPTextBox();
			this.tabPageEthScan = new System.Windows.Forms.TabPage();
			this.buttonScan = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxAdapters = new System.Windows.Forms.ComboBox();
			this.tabControlLink.SuspendLayout();
			this.tabPageFindDev.SuspendLayout();
			this.tabPageSetIp.SuspendLayout();
			this.tabPageEthScan.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// comboBoxLinkMode
			// 
			this.comboBoxLinkMode.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxLinkMode, "comboBoxLinkMode");
			this.comboBoxLinkMode.Name = "comboBoxLinkMode";
			// 
			// buttonLink
			// 
			resources.ApplyResources(this.buttonLink, "buttonLink");
			this.buttonLink.Name = "buttonLink";
			this.buttonLink.Tag = "";
			this.buttonLink.UseVisualStyleBackColor = true;
			this.buttonLink.Click += new System.EventHandler(this.buttonLink_Click);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// maskedTextBoxID
			// 
			resources.ApplyResources(this.maskedTextBoxID, "maskedTextBoxID");
			this.maskedTextBoxID.Name = "maskedTextBoxID";
			// 
			// checkBoxIfID
			// 
			resources.ApplyResources(this.checkBoxIfID, "checkBoxIfID");
			this.checkBoxIfID.Name = "checkBoxIfID";
			this.checkBoxIfID.UseVisualStyleBackColor = true;
			this.checkBoxIfID.CheckedChanged += new System.EventHandler(this.checkBoxIfID_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// comboBoxProtocol
			// 
			this.comboBoxProtocol.FormattingEnabled = true;
			this.comboBoxProtocol.Items.AddRange(new object[] {
																resources.GetString("comboBoxProtocol.Items"),
																resources.GetString("comboBoxProtocol.Items1")});
			resources.ApplyResources(this.comboBoxProtocol, "comboBoxProtocol");
			this.comboBoxProtocol.Name = "comboBoxProtocol";
			this.comboBoxProtocol.TextChanged += new System.EventHandler(this.comboBoxProtocol_TextChanged);
			// 
			// tabControlLink
			// 
			this.tabControlLink.Controls.Add(this.tabPageFindDev);
			this.tabControlLink.Controls.Add(this.tabPageSetIp);
			this.tabControlLink.Controls.Add(this.tabPageEthScan);
			resources.ApplyResources(this.tabControlLink, "tabControlLink");
			this.tabControlLink.Name = "tabControlLink";
			this.tabControlLink.SelectedIndex = 0;
			// 
			// tabPageFindDev
			// 
			this.tabPageFindDev.Controls.Add(this.label3);
			this.tabPageFindDev.Controls.Add(this.comboBoxProtocol);
			this.tabPageFindDev.Controls.Add(this.comboBoxLinkMode);
			this.tabPageFindDev.Controls.Add(this.label1);
			this.tabPageFindDev.Controls.Add(this.buttonLink);
			this.tabPageFindDev.Controls.Add(this.checkBoxIfID);
			this.tabPageFindDev.Controls.Add(this.label2);
			this.tabPageFindDev.Controls.Add(this.maskedTextBoxID);
			resources.ApplyResources(this.tabPageFindDev, "tabPageFindDev");
			this.tabPageFindDev.Name = "tabPageFindDev";
			this.tabPageFindDev.UseVisualStyleBackColor = true;
			// 
			// tabPageSetIp
			// 
			this.tabPageSetIp.Controls.Add(this.buttonBaseScan);
			this.tabPageSetIp.Controls.Add(this.buttonAddrLink);
			this.tabPageSetIp.Controls.Add(this.label4);
			this.tabPageSetIp.Controls.Add(this.ipTextBoxAddr);
			resources.ApplyResources(this.tabPageSetIp, "tabPageSetIp");
			this.tabPageSetIp.Name = "tabPageSetIp";
			this.tabPageSetIp.UseVisualStyleBackColor = true;
			// 
			// buttonBaseScan
			// 
			resources.ApplyResources(this.buttonBaseScan, "buttonBaseScan");
			this.buttonBaseScan.Name = "buttonBaseScan";
			this.buttonBaseScan.Tag = "";
			this.buttonBaseScan.UseVisualStyleBackColor = true;
			this.buttonBaseScan.Click += new System.EventHandler(this.ButtonBaseScan_Click);
			// 
			// buttonAddrLink
			// 
			resources.ApplyResources(this.buttonAddrLink, "buttonAddrLink");
			this.buttonAddrLink.Name = "buttonAddrLink";
			this.buttonAddrLink.Tag = "";
			this.buttonAddrLink.UseVisualStyleBackColor = true;
			this.buttonAddrLink.Click += new System.EventHandler(this.buttonAddrLink_Click);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// ipTextBoxAddr
			// 
			resources.ApplyResources(this.ipTextBoxAddr, "ipTextBoxAddr");
			this.ipTextBoxAddr.Name = "ipTextBoxAddr";
			this.ipTextBoxAddr.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
			// 
			// tabPageEthScan
			// 
			this.tabPageEthScan.Controls.Add(this.buttonScan);
			this.tabPageEthScan.Controls.Add(this.label5);
			this.tabPageEthScan.Controls.Add(this.comboBoxAdapters);
			resources.ApplyResources(this.tabPageEthScan, "tabPageEthScan");
			this.tabPageEthScan.Name = "tabPageEthScan";
			this.tabPageEthScan.UseVisualStyleBackColor = true;
			// 
			// buttonScan
			// 
			resources.ApplyResources(this.buttonScan, "buttonScan");
			this.buttonScan.Name = "buttonScan";
			this.buttonScan.UseVisualStyleBackColor = true;
			this.buttonScan.Click += new System.EventHandler(this.ButtonScan_Click);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// comboBoxAdapters
			// 
			this.comboBoxAdapters.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxAdapters, "comboBoxAdapters");
			this.comboBoxAdapters.Name = "comboBoxAdapters";
			// 
			// PLCLinkForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.Controls.Add(this.tabControlLink);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "PLCLinkForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PLCLinkForm_FormClosing);
			this.Load += new System.EventHandler(this.PLCLinkForm_Load);
			this.tabControlLink.ResumeLayout(false);
			this.tabPageFindDev.ResumeLayout(false);
			this.tabPageFindDev.PerformLayout();
			this.tabPageSetIp.ResumeLayout(false);
			this.tabPageSetIp.PerformLayout();
			this.tabPageEthScan.ResumeLayout(false);
			this.tabPageEthScan.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
