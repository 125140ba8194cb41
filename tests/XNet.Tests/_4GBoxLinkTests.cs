/*
 * Drives the 4GBox link window from the launcher. Each test opens it by the main window's button,
 * picks protocol, link mode and optional ID, clicks Link, and checks the shown messages, the
 * module's protocol and Is4G flag, and the windows left open. All tests share one MainForm and the
 * 4GBox singleton, so Open resets both first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using _4GBox;
using I_Mdls;
using Launcher;
using Tests.Common;
using Xunit;

namespace XNet.Tests
{
    /// <summary>
    /// The 4GBox link window, opened by the launcher's button, linking through the X-Net server
    /// stand-in that scripts/test.sh starts with tests/devices.txt.
    /// </summary>
    public class _4GBoxLinkTests
    {
        /// <summary>
        /// Built once for the whole class and reused by every test. The English UI culture is set
        /// before the form exists, so the shown texts match the expected strings.
        /// </summary>
        static readonly MainForm main = Ui.Run(delegate
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            MainForm form = new MainForm();
            form.Show();
            return form;
        });

        static _4GBox._4GBox Module { get { return _4GBox._4GBox.Instance; } }

        /// <summary>Opens the link window by the launcher's button (call on the UI thread).</summary>
        static _4GBoxLinkForm Open()
        {
            // Clears windows from earlier tests and resets ProtocolType to general, so the
            // protocol assertions only pass if this link sets it.
            Ui.CloseAll(main);
            main.Show();
            Module.ProtocolType = E_ProtocolType.general;
            ((Button)main.Controls.Find("button_4GBox", true)[0]).PerformClick();
            return Ui.Open<_4GBoxLinkForm>();
        }

        static Control Find(Form form, string name)
        {
            // The indexer only looks at direct children and returns null for a missing name, so
            // these controls must sit on the form itself.
            return form.Controls[name];
        }

        /// <summary>Chooses protocol, link mode and ID, clicks Link; returns the texts shown.</summary>
        static string[] Link(_4GBoxLinkForm form, string protocol, string mode, string id)
        {
            return Ui.Run(delegate
            {
                Find(form, "comboBoxProtocol").Text = protocol;
                Find(form, "comboBoxLinkMode").Text = mode;
                ((CheckBox)Find(form, "checkBoxIfID")).Checked = id != null;
                // The ID box is only filled when an ID is given. With the checkbox cleared, the
                // link runs without an ID.
                if (id != null) Find(form, "maskedTextBoxID").Text = id;
                ((Button)Find(form, "buttonLink")).PerformClick();
            }).ToArray();
        }

        static void AssertLinked(_4GBoxLinkForm form, string[] shown, E_ProtocolType protocol)
        {
            Assert.Empty(shown);
            Assert.Equal(protocol, Module.ProtocolType);
            Ui.Run(delegate
            {
                Assert.NotNull(Ui.Open<_4GBoxConfigForm>());
                Assert.True(form.IsDisposed);
                Assert.False(main.Visible);
            });
        }

        [Theory]
        [InlineData("AutoTry", null)]
        [InlineData("AutoTry", "020-001-000-0a0b-0001")]
        [InlineData("Eth", null)]
        [InlineData("Eth", "020-001-000-0a0b-0003")]
        [InlineData("COM3", null)]
        [InlineData("COM3", "020-001-000-0a0b-0001")]
        public void XNetFindsThe4GBox(string mode, string id)
        {
            _4GBoxLinkForm form = Ui.Run(() => Open());
            // On this module a successful XNet link sets E_ProtocolType.X_Net.
            AssertLinked(form, Link(form, "XNet", mode, id), E_ProtocolType.X_Net);
        }

        [Theory]
        [InlineData("AutoTry")]
        [InlineData("COM4")]
        public void ModbusFindsThe4GBox(string mode)
        {
            _4GBoxLinkForm form = Ui.Run(() => Open());
            AssertLinked(form, Link(form, "Modbus", mode, null), E_ProtocolType.Modbus);
            // Is4G must be cleared again once the Modbus search ends.
            Assert.False(Module.Modbus_Comm.Is4G);
        }

        /// <summary>
        /// COM6 holds a Modbus WBox of the same type: the server finds it only when the search is
        /// not flagged 4G, so its error shows that Is4G was set during the search.
        /// </summary>
        [Theory]
        [InlineData("XNet", "COM4", "No device found on COM4.")]
        [InlineData("XNet", "LPT1", "Invalid linkmode")]
        [InlineData("XNet", "COM", null)]
        [InlineData("Modbus", "COM6", "No device found on COM6.")]
        [InlineData("Modbus", "Eth", "Invalid linkmode")]
        public void FailedSearchShowsTheMessageAndStaysOpen(string protocol, string mode, string message)
        {
            // Mode "COM" has no port number, so the expected text is the FormatException message
            // that byte.Parse raises on empty input. This avoids hard-coding the runtime's
            // wording.
            if (message == null)
                message = Assert.Throws<FormatException>(() => byte.Parse("")).Message;
            _4GBoxLinkForm form = Ui.Run(() => Open());
            Assert.Equal(new[] { message }, Link(form, protocol, mode, null));
            // On failure the protocol stays general, Is4G is cleared and the window stays open.
            Assert.Equal(E_ProtocolType.general, Module.ProtocolType);
            Assert.False(Module.Modbus_Comm.Is4G);
            Ui.Run(delegate { Assert.True(form.Visible); });
        }

        [Fact]
        public void LinkModesFollowTheProtocol()
        {
            Ui.Run(delegate
            {
                _4GBoxLinkForm form = Open();
                ComboBox modes = (ComboBox)Find(form, "comboBoxLinkMode");
                Find(form, "comboBoxProtocol").Text = "XNet";
                // The mode chosen by default for XNet must begin a line of devices.txt, read from
                // the test output folder, and be followed there by "/USB".
                Assert.Contains("\n" + modes.Text + "/USB", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")));
                Assert.Contains("Eth", modes.Items.Cast<string>());
                Find(form, "comboBoxProtocol").Text = "Modbus";
                // Switching to Modbus resets the selection to AutoTry and removes Eth from the
                // list.
                Assert.Equal("AutoTry", modes.Text);
                Assert.DoesNotContain("Eth", modes.Items.Cast<string>());
            });
        }

        [Fact]
        public void ClosingWithoutLinkShowsTheMainWindow()
        {
            Ui.Run(delegate
            {
                // Opening the link window hides the launcher, and closing it without a link must
                // show the launcher again.
                _4GBoxLinkForm form = Open();
                Assert.False(main.Visible);
                form.Close();
                Assert.True(main.Visible);
            });
        }
    }
}
