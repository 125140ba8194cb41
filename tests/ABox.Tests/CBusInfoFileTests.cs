/*
 * Pins down CBusInfoFile on the shipped ModbusEx and CustomTcp protocol files. It covers which
 * files belong to an interface, which real protocol a file stands for, how view commands map to
 * real addresses and back, the range and count checks, the number-base tests, and the attribute
 * fallbacks. Each test gets its own folder from the constructor and loses it in Dispose, so files
 * written by one test never reach another.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using ABox;
using Xunit;

namespace ABox.Tests
{
    /// <summary>
    /// Each test lays the protocol files shipped with ABox under a documents folder of its own,
    /// where CBusInfoFile looks, and points the shell32 stand-in at that folder.
    /// </summary>
    public class CBusInfoFileTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance; xUnit builds a fresh instance for every test, so no two tests
        /// share a folder.
        /// </summary>
        readonly string docs = Path.Combine(Path.GetTempPath(), "abox-docs-" + Guid.NewGuid().ToString("N"));
        readonly string busInfo;

        public CBusInfoFileTests()
        {
            // The messages compared below are the English texts, so the UI culture is fixed to en.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            // Set before BusInfoFolder is called, so the folder it returns lies under docs, which
            // Dispose deletes.
            Environment.SetEnvironmentVariable("SHELL32_COMMON_DOCUMENTS", docs);
            busInfo = Examples.Program.BusInfoFolder();
            Directory.CreateDirectory(busInfo);
            // File.Copy does not overwrite; the fresh folder guarantees no name already exists.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BusInfo")))
                File.Copy(file, Path.Combine(busInfo, Path.GetFileName(file)));
        }

        public void Dispose()
        {
            Directory.Delete(docs, true);
        }

        /// <summary>
        /// Writes a minimal protocol file holding only BusType and Interface, for example
        /// ModbusExTcp.xml with BusType ModbusEx.
        /// </summary>
        void Write(string name, string busType, string iface)
        {
            File.WriteAllText(Path.Combine(busInfo, name + ".xml"),
                "<Info><BusType>" + busType + "</BusType><Interface>" + iface + "</Interface></Info>");
        }

        /// <summary>
        /// ThrowsAny also accepts derived exception types, so these tests pin only the message
        /// text.
        /// </summary>
        static string Message(Action action)
        {
            return Assert.ThrowsAny<Exception>(action).Message;
        }

        [Fact]
        public void GetCommuProtocolList_names_the_files_of_each_interface()
        {
            // The sequences must match exactly: each interface has one shipped file, listed
            // without its .xml extension.
            Assert.Equal(new[] { "ModbusEx" }, CBusInfoFile.GetCommuProtocolList("Serial"));
            Assert.Equal(new[] { "CustomTcp" }, CBusInfoFile.GetCommuProtocolList("Ethernet"));
        }

        [Fact]
        public void RealProtocol_follows_the_interface_of_a_ModbusEx_file_and_the_BusName_of_another()
        {
            Write("ModbusExTcp", "ModbusEx", "Ethernet");
            Write("ModbusExCan", "ModbusEx", "Can");
            // A ModbusEx file takes its real protocol from its interface: Serial gives ModbusRtu
            // and Ethernet gives ModbusTcp. Can has no mapping, and the error comes when the
            // property is read, not when the object is built. Other files use their BusName.
            Assert.Equal("ModbusRtu", new CBusInfoFile("ModbusEx").RealProtocol);
            Assert.Equal("ModbusTcp", new CBusInfoFile("ModbusExTcp").RealProtocol);
            Assert.Equal("CustomTcp", new CBusInfoFile("CustomTcp").RealProtocol);
            CBusInfoFile unknown = new CBusInfoFile("ModbusExCan");
            Assert.Equal("Unknow interface in protocol file.", Message(() => { string name = unknown.RealProtocol; }));
        }

        [Fact]
        public void Commands_convert_through_the_maps_in_their_bases_and_back()
        {
            CBusInfoFile bus = new CBusInfoFile("ModbusEx");
            // D5 becomes _4x 105 and D210 becomes _4x 1010; the count is carried over unchanged.
            Assert.Equal("_4x,105,3", bus.ViewCmdToRealCmd("D,5,3"));
            Assert.Equal("_4x,1010,2", bus.ViewCmdToRealCmd("D,210,2"));
            // X: view (0-77) octal, real (1000-103F) hex.
            Assert.Equal("_0x,4106,4", bus.ViewCmdToRealCmd("X,10,4"));
            // RealCmdToViewCmd reverses each example exactly, X back into octal.
            Assert.Equal("D,210,2", bus.RealCmdToViewCmd("_4x,1010,2"));
            Assert.Equal("X,10,4", bus.RealCmdToViewCmd("_0x,4106,4"));
            // CustomTcp passes a command through unchanged.
            Assert.Equal("D,5,3", new CBusInfoFile("CustomTcp").ViewCmdToRealCmd("D,5,3"));
        }

        [Fact]
        public void Commands_no_map_holds_throw()
        {
            CBusInfoFile bus = new CBusInfoFile("ModbusEx");
            // D150 lies in no map although D5 and D210 do; an unmapped real address and a _3x
            // command also throw.
            Message(() => bus.ViewCmdToRealCmd("D,150,1"));
            Message(() => bus.RealCmdToViewCmd("_4x,5000,1"));
            Message(() => bus.RealCmdToViewCmd("_3x,0,1"));
        }

        [Fact]
        public void CheckViewCmd_keeps_commands_within_the_maps_and_the_Modbus_limits()
        {
            CBusInfoFile bus = new CBusInfoFile("ModbusEx");
            bus.CheckViewCmd("D", "Word", "200", "100");
            // D95 with 10 objects runs from 95 to 104 and passes the end of its map, while D200
            // with 100 stays inside.
            Assert.Equal("Num error: over limit.", Message(() => bus.CheckViewCmd("D", "Word", "95", "10")));
            // The Modbus caps are 1900 for coils and 120 for registers; one more than either
            // fails.
            Assert.Equal("Num error: Modbus coil obj num should be no more then 1900.", Message(() => bus.CheckViewCmd("M", "Bit", "0", "1901")));
            Assert.Equal("Num error: Modbus reg obj num should be no more then 120.", Message(() => bus.CheckViewCmd("HD", "Word", "0", "121")));

            CBusInfoFile custom = new CBusInfoFile("CustomTcp");
            // CustomTcp has no Modbus caps but still has ranges: Y60 with 4 objects fits, Y60 with
            // 5 does not, and D99999 with 1 passes.
            custom.CheckViewCmd("Y", "Bit", "60", "4");
            custom.CheckViewCmd("D", "Word", "99999", "1");
            Assert.Equal("Num error: over limit.", Message(() => custom.CheckViewCmd("Y", "Bit", "60", "5")));
        }

        [Fact]
        public void Number_checks_take_only_strings_made_wholly_of_their_digits()
        {
            // Each test accepts only strings made wholly of its digits; hex digits match in either
            // case, as "1aF0" shows.
            Assert.Equal(new[] { true, false }, new[] { CBusInfoFile.IsHexadecimal("1aF0"), CBusInfoFile.IsHexadecimal("zz1F") });
            Assert.Equal(new[] { true, false }, new[] { CBusInfoFile.IsOctal("17"), CBusInfoFile.IsOctal("87") });
            Assert.Equal(new[] { true, false }, new[] { CBusInfoFile.IsBinary("101"), CBusInfoFile.IsBinary("21") });
            Assert.Equal(new[] { true, false }, new[] { CBusInfoFile.IsDecimal("90"), CBusInfoFile.IsDecimal("a9") });
        }

        [Fact]
        public void Attributes_fall_back_from_the_object_to_its_group_to_the_defaults()
        {
            CBusInfoFile bus = new CBusInfoFile("ModbusEx");
            CBusInfoFile custom = new CBusInfoFile("CustomTcp");
            // Within ModbusEx, D and HD differ on every attribute, so the values are looked up per
            // object and not per file.
            Assert.Equal(new float[] { 1, 2, 1 }, new[] { bus.GetObjectIncrement("D", "Word"), bus.GetObjectIncrement("HD", "Word"), custom.GetObjectIncrement("D", "Word") });
            Assert.Equal(new uint[] { 5, 3, 7 }, new[] { bus.GetObjectMaxDecimalNum("D", "Word"), bus.GetObjectMaxDecimalNum("HD", "Word"), custom.GetObjectMaxDecimalNum("D", "Word") });
            Assert.Equal(new[] { 60, 120, 100 }, new[] { bus.GetMaxNumInOneCmd("D", "Word"), bus.GetMaxNumInOneCmd("HD", "Word"), custom.GetMaxNumInOneCmd("D", "Word") });
            Assert.Equal(new[] { 1, 2, 1 }, new[] { bus.GetObjectNumScale("D", "Word"), bus.GetObjectNumScale("HD", "Word"), custom.GetObjectNumScale("D", "Word") });
            // The display base comes back as a string: X shows in base 8, matching its octal view
            // addresses, and M in base 10.
            Assert.Equal(new[] { "8", "10" }, new[] { bus.GetObjectShowPower("X", "Bit"), bus.GetObjectShowPower("M", "Bit") });

            // The data type comes first and the object second; X is read-only only as Bit.
            Assert.True(bus.IfReadOnly("Bit", "X"));
            Assert.False(bus.IfReadOnly("Bit", "M"));
            Assert.False(bus.IfReadOnly("Word", "X"));
        }
    }
}
