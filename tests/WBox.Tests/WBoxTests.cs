/*
 * Drives the WBox link window end to end from the launcher. Each test opens it through the main
 * window's button, fills the Search or Address tab, clicks Link, and checks the messages returned,
 * the module's protocol and which windows remain. All tests share one MainForm and the WBox
 * singleton, so Open resets both before every test. Every control access runs inside Ui.Run.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using I_Mdls;
using Launcher;
using Tests.Common;
using Xunit;

namespace WBox.Tests
{
    /// <summary>
    /// The WBox link window, opened by the launcher's button, linking through the X-Net server
    /// stand-in that scripts/test.sh starts with tests/devices.txt (WBoxes: type 20-2-0).
    /// </summary>
    public class WBoxTests
    {
        /// <summary>
        /// Built once for the whole class and reused by every test, so each test must leave it in a
        /// state that Open can reset.
        /// </summary>
        static readonly MainForm main = Ui.Run(delegate
        {
            // The UI culture is set before MainForm is created, so the windows show the English
            // texts that the tests compare against.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            MainForm form = new MainForm();
            form.Show();
            return form;
        });

        /// <summary>
        /// This is a singleton, so ProtocolType and the Modbus_Comm flags carry over from one test
        /// to the next.
        /// </summary>
        static WBox Module { get { return WBox.Instance; } }

        /// <summary>Opens the link window by the launcher's button (call on the UI thread).</summary>
        static WBoxLinkForm Open()
        {
            // Closes windows left by an earlier test and shows the launcher again. Resetting
            // ProtocolType to general means a later assertion on the protocol only passes if this
            // link set it.
            Ui.CloseAll(main);
            main.Show();
            Module.ProtocolType = E_ProtocolType.general;
            ((Button)main.Controls.Find("buttonWBox", true)[0]).PerformClick();
            // The window is fetched after the click, so the test gets the one the button opened.
            return Ui.Open<WBoxLinkForm>();
        }

        static Control Find(Form form, string name)
        {
            // The search is recursive because the controls sit inside tab pages. A name that is
            // missing throws IndexOutOfRangeException instead of returning null.
            return form.Controls.Find(name, true)[0];
        }

        /// <summary>Search tab: chooses protocol, link mode and ID, clicks Link; returns the texts shown.</summary>
        static string[] Search(WBoxLinkForm form, string protocol, string mode, string id)
        {
            return Ui.Run(delegate
            {
                Find(form, "comboBoxProtocol").Text = protocol;
                Find(form, "comboBoxLinkMode").Text = mode;
                ((CheckBox)Find(form, "checkBoxIfID")).Checked = id != null;
                // The ID box is only filled when an ID is given. With the checkbox cleared, the
                // search runs without an ID.
                if (id != null) Find(form, "maskedTextBoxID").Text = id;
                ((Button)Find(form, "buttonLink")).PerformClick();
            }).ToArray();
        }

        /// <summary>Address tab: types the address, clicks its Link; returns the texts shown.</summary>
        static string[] LinkTo(WBoxLinkForm form, string address)
        {
            return Ui.Run(delegate
            {
                ((TabControl)Find(form, "tabControlLink")).SelectedIndex = 1;
                ((IPBox.IPTextBox)Find(form, "ipTextBoxAddr")).InPutStrIPorMask(address);
                ((Button)Find(form, "buttonAddrLink")).PerformClick();
            }).ToArray();
        }

        static void AssertLinked(WBoxLinkForm form, string[] shown, E_ProtocolType protocol)
        {
            // A successful link shows no message, sets the module's protocol, opens the config
            // window, disposes the link window and keeps the launcher hidden.
            Assert.Empty(shown);
            Assert.Equal(protocol, Module.ProtocolType);
            Ui.Run(delegate
            {
                Assert.NotNull(Ui.Open<WBoxConfigForm>());
                Assert.True(form.IsDisposed);
                Assert.False(main.Visible);
            });
        }

        [Theory]
        [InlineData("XNet", "AutoTry", null)]
        [InlineData("XNet", "AutoTry", "020-002-000-0a0b-0007")]
        [InlineData("XNet", "Eth", null)]
        [InlineData("XNet", "Eth", "020-002-000-0a0b-0008")]
        [InlineData("XNet", "COM7", null)]
        [InlineData("XNet", "COM7", "020-002-000-0a0b-0007")]
        [InlineData("Modbus", "AutoTry", null)]
        [InlineData("Modbus", "COM6", null)]
        public void SearchFindsTheWBox(string protocol, string mode, string id)
        {
            WBoxLinkForm form = Ui.Run(() => Open());
            // XNet maps to E_ProtocolType.XNET and any other protocol to MODBUS.
            AssertLinked(form, Search(form, protocol, mode, id), protocol == "XNet" ? E_ProtocolType.XNET : E_ProtocolType.MODBUS);
            // IsWBox must be false again once the search has ended, even though it was set while
            // the search ran.
            Assert.False(Module.Modbus_Comm.IsWBox);
        }

        /// <summary>
        /// COM4 holds a Modbus 4GBox of the same type: the server skips it only when the search is
        /// flagged WBox, so its error shows that IsWBox was set during the search.
        /// </summary>
        [Theory]
        [InlineData("XNet", "COM6", "No device found on COM6.")]
        [InlineData("Modbus", "COM4", "No device found on COM4.")]
        [InlineData("XNet", "USB1", "Invalid linkmode")]
        [InlineData("Modbus", "USB1", "Invalid linkmode")]
        public void FailedSearchShowsTheMessageAndStaysOpen(string protocol, string mode, string message)
        {
            WBoxLinkForm form = Ui.Run(() => Open());
            // A failed search shows exactly one message, the protocol stays general and the link
            // window stays visible for another try.
            Assert.Equal(new[] { message }, Search(form, protocol, mode, null));
            Assert.Equal(E_ProtocolType.general, Module.ProtocolType);
            Assert.False(Module.Modbus_Comm.IsWBox);
            Ui.Run(delegate { Assert.True(form.Visible); });
        }

        [Fact]
        public void LinkModesAreListedAgainOnEachDropDown()
        {
            Ui.Run(delegate
            {
                ComboBox modes = (ComboBox)Find(Open(), "comboBoxLinkMode");
                modes.Items.Add("COM99");
                // OnDropDown is protected, so it is called through reflection to act as if the
                // list were opened. The list is rebuilt, so "COM99", which is not a real port,
                // disappears, no entry is duplicated, and AutoTry and Eth stay at the two ends.
                typeof(ComboBox).GetMethod("OnDropDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(modes, new object[] { EventArgs.Empty });
                string[] items = modes.Items.Cast<string>().ToArray();
                Assert.Equal(items.Distinct(), items);
                Assert.Equal("AutoTry", items.First());
                Assert.Equal("Eth", items.Last());
                Assert.Contains("COM7", items);
                Assert.DoesNotContain("COM99", items);
            });
        }

        [Theory]
        [InlineData("10.213.0.23", null)]
        [InlineData("10.213.0.99", "connection error.")]
        [InlineData("10.213.0", "The IP address is invalid.")]
        public void AddressTabLinksToTheAddressTyped(string address, string message)
        {
            WBoxLinkForm form = Ui.Run(() => Open());
            string[] shown = LinkTo(form, address);
            // A null message means the address should link. Any other value is the single error
            // the window must show while staying open.
            if (message == null)
            {
                AssertLinked(form, shown, E_ProtocolType.XNET);
                return;
            }
            Assert.Equal(new[] { message }, shown);
            Ui.Run(delegate { Assert.True(form.Visible); });
        }

        [Fact]
        public void TheAddressTypedIsSavedOnCloseAndShownNextTime()
        {
            Ui.Run(delegate
            {
                // The settings class is looked up by name in the form's assembly, and its static
                // Default property is read through reflection.
                Type settings = typeof(WBoxLinkForm).Assembly.GetType("WBox.WBoxSettings");
                foreach (string address in new[] { "10.213.0.77", "10.213.0.78" })
                {
                    // Two addresses are tried in turn, so the second check only passes if each
                    // close saves again and does not keep the first value.
                    WBoxLinkForm form = Open();
                    ((IPBox.IPTextBox)Find(form, "ipTextBoxAddr")).InPutStrIPorMask(address);
                    form.Close();
                    // Read back from the saved user settings, as a new start of the program would.
                    ((ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null)).Reload();
                    Assert.Equal(address, ((IPBox.IPTextBox)Find(Open(), "ipTextBoxAddr")).OutPutStrIPorMask());
                }
            });
        }

        [Fact]
        public void ClosingWithoutLinkShowsTheMainWindow()
        {
            Ui.Run(delegate
            {
                WBoxLinkForm form = Open();
                // Opening the link window hides the launcher, and closing it without a link must
                // show the launcher again.
                Assert.False(main.Visible);
                form.Close();
                Assert.True(main.Visible);
            });
        }
    }
}
