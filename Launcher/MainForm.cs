/*
 * Builds the launcher window. It creates the six configuration modules, gives each this form and a
 * scaling of 1, and adds one 100 by 80 button per module in ascending LocationIndex order, wired
 * to that module's own click handler. Main sets the UI culture before the form exists because PLC
 * picks its button text from the thread's UI culture in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using I_Mdls;

namespace Launcher
{
    /// <summary>
    /// 主窗体：每个配置模块一个按钮，按 LocationIndex 排列
    /// </summary>
    public class MainForm : Form
    {
        public List<IConfigModule> Modules = new List<IConfigModule>();

        public MainForm()
        {
            Text = "Config";
            // 模块从这个文件夹的 image 子文件夹读取图标
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            Modules.Add(new PC.PC(folder));
            Modules.Add(new TouchWin.TouchWin(folder));
            Modules.Add(new WBox.WBox(folder));
            Modules.Add(new PLC.PLC(folder));
            Modules.Add(new _4GBox._4GBox(folder));
            Modules.Add(new COBox.COBox(folder));

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            // OrderBy is a stable sort, so modules reporting the same LocationIndex keep their Add
            // order.
            foreach (IConfigModule module in Modules.OrderBy(m => m.LocationIndex))
            {
                module.MainFormInstance = this;
                module.ScalingWinX = module.ScalingWinY = module.ScalingInX = module.ScalingInY = 1;
                Button button = new Button();
                button.Name = module.ButtonName;
                button.Text = module.ButtonText;
                button.Image = module.ButtonImg;
                button.TextImageRelation = TextImageRelation.ImageAboveText;
                button.Size = new Size(100, 80);
                button.Click += module.button_Click;
                panel.Controls.Add(button);
            }
            Controls.Add(panel);
        }

        /// <summary>
        /// 模块只认 zh-CN 和 en 两种界面语言
        /// </summary>
        public static void SetUICulture()
        {
            // Any Chinese installed UI, zh-TW included, becomes zh-CN, and every other language
            // becomes neutral en. These are the only two names that PLC's switch and
            // Language.GetString test for.
            string name = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "zh" ? "zh-CN" : "en";
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
        }

        [STAThread]
        static void Main()
        {
            SetUICulture();
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
