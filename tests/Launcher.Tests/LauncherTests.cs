/*
 * Tests for the launcher: the main form's module buttons, the windows they open, picking text by
 * UI culture, list box tip marking, UDP log sending and folder removal. UI tests run their body
 * inside Ui.Run and set the culture first, because the main form takes its captions when it is
 * constructed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CustomListBox;
using Launcher;
using MultiLanguage;
using Tests.Common;
using XNetClient;
using Xunit;
using 卸载.模块;

namespace Launcher.Tests
{
    public class LauncherTests
    {
        static void SetCulture(string name)
        {
            // Only the UI culture is set; Language.GetString and the button captions both follow
            // it.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
        }

        [Theory]
        [InlineData("en", "PC", "TouchWin")]
        [InlineData("zh-CN", "我的电脑", "触摸屏")]
        public void ShowsModuleButtonsInLocationOrderWithCaptions(string culture, string pc, string touchWin)
        {
            Ui.Run(delegate
            {
                SetCulture(culture);
                using (MainForm main = new MainForm())
                {
                    // Assumes the first control holds only the module buttons; Cast throws if
                    // anything else is in it.
                    Button[] buttons = main.Controls[0].Controls.Cast<Button>().ToArray();
                    // Single throws if a button matches no module or two modules share its name.
                    int[] order = buttons.Select(b => main.Modules.Single(m => m.ButtonName == b.Name).LocationIndex).ToArray();
                    // The order must equal its sorted copy, so [0, 1, 2] passes and [1, 0, 2]
                    // fails.
                    Assert.Equal(order.OrderBy(i => i), order);
                    Assert.Equal(pc, buttons.Single(b => b.Name == "buttonPC").Text);
                    Assert.Equal(touchWin, buttons.Single(b => b.Name == "buttonTouchWin").Text);
                    Assert.All(buttons, b => Assert.NotNull(b.Image));
                }
            });
        }

        [Theory]
        [InlineData("buttonPC", typeof(PC.PCConfigForm))]
        [InlineData("buttonTouchWin", typeof(TouchWin.TouchWinLinkForm))]
        public void ButtonOpensItsWindowAndClosingShowsTheMainWindowAgain(string buttonName, Type windowType)
        {
            Ui.Run(delegate
            {
                SetCulture("en");
                MainForm main = new MainForm();
                main.Show();
                ((Button)main.Controls[0].Controls[buttonName]).PerformClick();
                // Single also checks that exactly one window of that type is open after the click.
                Form window = Application.OpenForms.Cast<Form>().Single(f => f.GetType() == windowType);
                // Opening a module window must hide the main form, and closing it must show the
                // main form again.
                Assert.False(main.Visible);
                Assert.True(window.Visible);
                window.Close();
                Assert.True(main.Visible);
                main.Close();
            });
        }

        [Fact]
        public void GetStringPicksTheTextOfTheUICulture()
        {
            Ui.Run(delegate
            {
                SetCulture("zh-CN");
                Assert.Equal("中文", Language.GetString("中文", "English"));
                SetCulture("en");
                Assert.Equal("English", Language.GetString("中文", "English"));
                // A region culture such as en-US still gets the second text, like plain en.
                SetCulture("en-US");
                Assert.Equal("English", Language.GetString("中文", "English"));
            });
        }

        [Fact]
        public void MyListBoxMarksOnlyAnItemWiderThanItsRowForATip()
        {
            Ui.Run(delegate
            {
                using (Form form = new Form())
                {
                    MyListBox listBox = new MyListBox();
                    // A narrow width, so the long item's text cannot fit its row while "PC" can.
                    listBox.Width = 150;
                    MyListBoxItem shortItem = new MyListBoxItem("PC");
                    MyListBoxItem longItem = new MyListBoxItem("A text that is far too long to fit in the row of this list box");
                    listBox.Items.Add(shortItem);
                    listBox.Items.Add(longItem);
                    form.Controls.Add(listBox);
                    form.Show();
                    // ShowTip is read only after a repaint and pending messages have been
                    // processed.
                    listBox.Refresh();
                    Application.DoEvents();
                    Assert.True(longItem.ShowTip);
                    Assert.False(shortItem.ShowTip);
                }
            });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SendLogUdpDeliversTheTextOnlyWhenEnabled(bool enabled)
        {
            // Port 0 lets the system pick a free loopback port, which is read back from the bound
            // endpoint.
            using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // With the timeout, the disabled case ends in a SocketException instead of
                // blocking forever.
                listener.Client.ReceiveTimeout = 1000;
                int port = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
                new Log(enabled).SendLog_UDP("log line", "127.0.0.1", port);
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                if (enabled)
                {
                    // The received bytes are decoded with Encoding.Default and must equal the
                    // exact text sent.
                    Assert.Equal("log line", Encoding.Default.GetString(listener.Receive(ref from)));
                }
                else
                {
                    Assert.Throws<SocketException>(() => listener.Receive(ref from));
                }
            }
        }

        [Fact]
        public void RemoveFilesDeletesTheFolderAndThenFindsItGone()
        {
            string folder = Examples.Program.RemoveFilesFolder();
            Directory.CreateDirectory(folder);
            // The folder holds a file, so RemoveFiles must delete a non-empty folder.
            File.WriteAllText(Path.Combine(folder, "module.txt"), "module");
            StartFolder startFolder = new StartFolder();
            startFolder.RemoveFiles();
            Assert.False(Directory.Exists(folder));
            // A second call finds the folder gone and throws DirectoryNotFoundException rather
            // than returning quietly.
            Assert.Throws<DirectoryNotFoundException>(() => startFolder.RemoveFiles());
        }
    }
}
