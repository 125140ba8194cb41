/*
 * Supplies a config module's button (icon, name and culture-dependent text) to a host main form.
 * The constructor loads that data, registers the object in the static Instance and creates the
 * Modbus config. A button click swaps in a fresh XNet connection, hides the main form and opens
 * the TouchWin link form.
 */
using System;
using System.Drawing;
using System.Threading;

using System.Windows.Forms;


using I_Mdls;
using XNetClient;
using Modbus;


namespace TouchWin
{
	public class TouchWin : I_Mdls.IConfigModule
	{
		/// <summary>
		/// Set by the constructor, so it refers to the most recently constructed module.
		/// </summary>
		public static TouchWin Instance = null;
		public Image buttonImg = null;
		public string buttonName = null;
		public string buttonText = null;
        
		public XNet XNet_Comm = null;
		public XNetModbusConfig Modbus_Comm = null;

		public E_ProtocolType ProtocolType = E_ProtocolType.BUILDIN;
        
		public TouchWin(string _dllPath)
		{
			Instance = this;

           	// Image.FromFile throws if the icon is missing under the image folder of _dllPath.
           	buttonImg = Image.FromFile(_dllPath + "\\image\\TouchWin.ico"); 
        	buttonName = "buttonTouchWin";
			// The match is exact, so cultures such as "en-US" leave buttonText null.
			switch (Thread.CurrentThread.CurrentUICulture.Name)
			{
				case "zh-CN":
					this.buttonText = "触摸屏";
					break;
				case "en":
					this.buttonText = "TouchWin";
					break;
			}

			Modbus_Comm = new XNetModbusConfig();

        }
		#region IModule 接口实现

		/// <summary>
		/// 按钮图像
		/// </summary>
		public Image ButtonImg
		{
			get
			{
				return this.buttonImg;
			}
		}

		/// <summary>
		/// 按钮名称
		/// </summary>
		public string ButtonName
		{
			get
			{
				return this.buttonName;
			}
		}

		/// <summary>
		/// 按钮文字
		/// </summary>
		public string ButtonText
		{
			get
			{
				return this.buttonText;
			}
		}

		/// <summary>
		/// 模块窗体内按钮的位置索引
		/// </summary>
		public int LocationIndex
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// 窗体水平变化比率
		/// </summary>
		public double ScalingWinX { get; set; }

		/// <summary>
		/// 窗体垂直变化比率
		/// </summary>
		public double ScalingWinY { get; set; }

		/// <summary>
		/// 根据手机屏幕分辨率设置的水平变化比率
		/// </summary>
		public double ScalingInX { get; set; }

		/// <summary>
		/// 根据手机屏幕分辨率设置的垂直变化比率
		/// </summary>
		public double ScalingInY { get; set; }

		/// <summary>
		/// 主窗体实例
		/// </summary>
		public Form MainFormInstance { get; set; }

		/// <summary>
		/// 单击按钮事件
		/// </summary>
		/// <param name="sender">事件的特定按钮对象</param>
		/// <param name="e">事件参数对象</param>
		public void button_Click(object sender, EventArgs e)
		{
			try
			{
				// On the first click XNet_Comm is still null; the empty catch absorbs that and any
				// close failure.
				this.XNet_Comm.CloseXNet();
			}
			catch { }
			
			this.XNet_Comm = new XNet();
            TouchWinLinkForm touchWinLinkForm = new TouchWinLinkForm();

            // The link form is shown non-modally, so this method returns right after hiding the
            // main form.
            MainFormInstance.Hide();
            touchWinLinkForm.Show();
		}
		#endregion
	}
}
