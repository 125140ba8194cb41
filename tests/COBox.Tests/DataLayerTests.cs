/*
 * Exercises the COBox data layer on three sample EDS files. It covers section lookup and map
 * naming, COB-IDs with the node ID added, map entries that name objects, byte offsets inside a
 * PDO, which PDOs map an object, links between devices on a CanBus, and the master's PLC register
 * ranges. Each test loads its own Device objects, so SetKeyValue edits in one test do not appear
 * in another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using COBox.COBox配置程序.数据层;
using Xunit;

namespace COBox.Tests
{
    /// <summary>
    /// The rules of the COBox data layer that the windows rest on, on the sample device files.
    /// </summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Climbs from the test output folder until a COBox/devices folder appears, so the samples
        /// are found wherever the binaries are built.
        /// </summary>
        static string DevicesDir()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "COBox", "devices")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "COBox", "devices");
        }

        static Device Load(string file)
        {
            return new Device(Path.Combine(DevicesDir(), file));
        }

        static CanBus Bus()
        {
            // Master at node 1, I/O module at node 2, drive at node 3; later tests index Devices
            // by these node IDs.
            CanBus bus = new CanBus("CAN");
            foreach (string file in new[] { "master.eds", "io_module.eds", "drive.eds" })
            {
                bus.AddDevice(Load(file));
            }
            return bus;
        }

        [Fact]
        public void SectionsCompareWithoutCaseAndMissingKeyThrows()
        {
            EDS eds = Load("master.eds").Eds;
            // A communication section's map section lies 0x200 above it and is written in lower
            // case: [1800] maps in [1a00].
            Assert.Equal("[1a00]", EDS.GetPdoMapSectionName("[1800]"));
            Assert.NotNull(eds.GetSection(EDS.GetPdoMapSectionName("[1800]")));
            Assert.Equal("Tx_4_DWord", eds.GetObjName("[2101]"));
            // A present section missing the key and a missing section both throw
            // KeyNotFoundException rather than returning null.
            Assert.Throws<KeyNotFoundException>(() => eds.GetKeyValue("[2000]", "PDOMapping"));
            Assert.Throws<KeyNotFoundException>(() => eds.GetKeyValue("[5fff]", "DataType"));
            // array headers, their sub0 and the communication objects are never mapped
            List<string> mappable = eds.GetCanMapObjSections().Select(s => s.Name).ToList();
            Assert.Equal(12, mappable.Count);
            Assert.Contains("[2000sub4]", mappable);
            Assert.DoesNotContain("[2000sub0]", mappable);
        }

        [Fact]
        public void CobIdResolvesNodeIdAndKeepsBit31()
        {
            Device io = Load("io_module.eds");
            // The node ID is an argument: [1400] gives 0x202 for node 2 and 0x203 for the drive at
            // node 3. [1401] keeps bit 31 (0x80000000) and gives 0x80000302.
            Assert.Equal(0x202u, io.Eds.GetCobId("[1400]", io.NodeID));
            Assert.Equal(0x80000302u, io.Eds.GetCobId("[1401]", io.NodeID));
            Assert.Equal(0x203u, Load("drive.eds").Eds.GetCobId("[1400]", 3));
            // The disabled [1401] is still listed, in section order.
            Assert.Equal(new[] { "[1400]", "[1401]" }, io.Eds.GetRPDOSections().Select(s => s.Name));
            // Decided by the section name alone: 18xx is a TPDO and 14xx is not.
            Assert.True(EDS.IsTPDOSection("[1801]"));
            Assert.False(EDS.IsTPDOSection("[1401]"));
        }

        [Fact]
        public void MapEntryNamesVarArrayOrNothing()
        {
            EDS eds = Load("master.eds").Eds;
            // A map entry packs index, sub-index and bit length as CANopen does: 0x20000110 would
            // read index 0x2000, sub 0x01, 16 bits.
            Assert.Equal("[2000sub1]", eds.GetObjByMap(eds.GetSection("[1600sub1]")).Name);
            Assert.Equal("[2001]", eds.GetObjByMap(eds.GetSection("[1601sub1]")).Name);
            // A map entry that names no object gives null rather than throwing.
            Assert.Null(eds.GetObjByMap(eds.GetSection("[1a02sub2]")));
            // a VAR has no sub-index 1, and 0x3000 is no object of this file
            eds.SetKeyValue("[1601sub1]", "DefaultValue", "0x20010120");
            Assert.Null(eds.GetObjByMap(eds.GetSection("[1601sub1]")));
            eds.SetKeyValue("[1601sub1]", "DefaultValue", "0x30000010");
            Assert.Null(eds.GetObjByMap(eds.GetSection("[1601sub1]")));
            // GetSubMaps returns the entries of a map section; the drive's [1a01] has none.
            Assert.Equal(2, eds.GetSubMaps("[1a02]").Count);
            Assert.Empty(Load("drive.eds").Eds.GetSubMaps("[1a01]"));
        }

        [Fact]
        public void ByteOffsetsOfObjectsInPdo()
        {
            EDS eds = Load("io_module.eds").Eds;
            // Offsets count bytes from the start of the PDO: [6401sub1] is at 0 and [6401sub2] at
            // 2. Names match regardless of case, and an object the PDO does not map gives -1.
            Assert.Equal(0, eds.ByteNoOfPdo("[1800]", "[6401sub1]"));
            Assert.Equal(2, eds.ByteNoOfPdo("[1800]", "[6401SUB2]"));
            Assert.Equal(-1, eds.ByteNoOfPdo("[1800]", "[2000]"));
            Assert.Equal(4, eds.GetObjSize("[2000]"));
            // Byte 3 of [1801] lies inside the 4-byte [2000], and byte 3 of [1800] inside
            // [6401sub2], which covers bytes 2 to 3. Byte 4 is past [1800]'s last object, so the
            // call returns null.
            Assert.Equal("[2000]", eds.GetObjByByteIndex("[1801]", 3).Name);
            Assert.Equal("[6401sub2]", eds.GetObjByByteIndex("[1800]", 3).Name);
            Assert.Null(eds.GetObjByByteIndex("[1800]", 4));
        }

        [Fact]
        public void PdosMappingAnObjectAndUseCounts()
        {
            Device master = Load("master.eds");
            EDS eds = master.Eds;
            Assert.Equal(new[] { "[1400]" }, eds.ObjGetPdos("[2000sub1]", master.NodeID).Select(s => s.Name));
            // [2002] is mapped only by the disabled RPDO4
            Assert.Empty(eds.ObjGetPdos("[2002]", master.NodeID));
            // 0x20000110 maps [2000sub1] with 16 bits into RPDO3 as well, so both PDOs are listed.
            eds.SetKeyValue("[1602sub2]", "DefaultValue", "0x20000110");
            Assert.Equal(new[] { "[1400]", "[1402]" }, eds.ObjGetPdos("[2000sub1]", master.NodeID).Select(s => s.Name));
            // Counts the enabled PDOs that map each object: [2000sub1] twice after the edit,
            // [2001] once. An object mapped only by a disabled PDO, or by none, has no key.
            Dictionary<string, int> used = eds.GetMappedObjDictionary(master.NodeID);
            Assert.Equal(2, used["[2000sub1]"]);
            Assert.Equal(1, used["[2001]"]);
            Assert.False(used.ContainsKey("[2002]"));
            Assert.False(used.ContainsKey("[2000sub4]"));
        }

        [Fact]
        public void LinkNeedsEqualCobIdAndOtherDirection()
        {
            CanBus bus = Bus();
            Device master = bus.Devices[1];
            Device linkDev = null;
            string linkPdo = null;
            // A link needs a PDO of the other direction with the same COB-ID on another device:
            // master RPDO1 finds node 2's TPDO1 [1800].
            Assert.True(bus.GetLinkPdo(master, "[1400]", ref linkDev, ref linkPdo));
            Assert.Equal(2, linkDev.NodeID);
            Assert.Equal("[1800]", linkPdo);
            Assert.False(bus.GetLinkPdo(master, "[1801]", ref linkDev, ref linkPdo));
            // the drive's TPDO takes the COB-ID of the master's TPDO: same direction, no link
            bus.SetDeviceCobId(3, bus.Devices[3].Eds.GetSection("[1800]"), 0x281);
            Assert.False(bus.GetLinkPdo(master, "[1801]", ref linkDev, ref linkPdo));
        }

        [Fact]
        public void SetDeviceCobIdWritesPdoAndUpdatesMaps()
        {
            CanBus bus = Bus();
            Device master = bus.Devices[1];
            // Keyed by COB-ID, then node ID: 0x183 is held by master RPDO2 and drive TPDO1.
            Assert.Equal(new byte[] { 1, 3 }, bus.CobIdPdoMaps[0x183].Keys.OrderBy(k => k));
            // The drive leaves 0x183 and appears under 0x281 next to master TPDO2, which is also a
            // TPDO, so no link forms.
            bus.SetDeviceCobId(3, bus.Devices[3].Eds.GetSection("[1800]"), 0x281);
            Assert.Equal(0x281u, bus.Devices[3].Eds.GetCobId("[1800]", 3));
            Assert.Equal(new byte[] { 1 }, bus.CobIdPdoMaps[0x183].Keys);
            Assert.Equal("[1800]", bus.CobIdPdoMaps[0x281][3].Name);
            // Master TPDO2 moves to 0x203, the drive RPDO1's COB-ID, so 0x281 keeps only the drive
            // and the two PDOs link.
            bus.SetDeviceCobId(1, master.Eds.GetSection("[1801]"), 0x203);
            Assert.Equal(new byte[] { 3 }, bus.CobIdPdoMaps[0x281].Keys);
            Device linkDev = null;
            string linkPdo = null;
            Assert.True(bus.GetLinkPdo(master, "[1801]", ref linkDev, ref linkPdo));
            Assert.Equal("[1400]", linkPdo);
            Assert.Equal(3, linkDev.NodeID);
            // the file as loaded keeps its COB-ID for the kill-link button
            Assert.Equal(0x281u, master.EdsBackup.GetCobId("[1801]", 1));
        }

        [Fact]
        public void MasterRegisterOffsetsAndRangesFollowMapping()
        {
            Device master = Load("master.eds");
            Assert.True(master.IsMaster);
            // Register names in the windows count from these offsets, for example D100_Word0 and
            // D300_Word0.
            Assert.Equal(100u, master.Eds.GetRxPdoPLCMapStartOffset_PELTARO());
            Assert.Equal(300u, master.Eds.GetTxPdoPLCMapStartOffset_PELTARO());
            // enabling RPDO4 maps [2002] (register 6) into the Rx data
            master.Eds.SetKeyValue("[1403sub1]", "DefaultValue", "0x401");
            master.UpdateRegRanges();
            Assert.Equal("7", master.Eds.GetKeyValue("[PLCRegisterMap]", "RxPdoRegNum"));
            Assert.Equal("6", master.Eds.GetKeyValue("[PLCRegisterMap]", "TxPdoRegNum"));
            // Zeroing sub0 removes TPDO2's mapping, so TxPdoRegNum drops from 6, with D304_DWord
            // in use, to 2, where only D300 and D301 remain.
            master.Eds.SetKeyValue("[1a01sub0]", "DefaultValue", "0");
            master.UpdateRegRanges();
            Assert.Equal("2", master.Eds.GetKeyValue("[PLCRegisterMap]", "TxPdoRegNum"));

            Device io = Load("io_module.eds");
            Assert.False(io.IsMaster);
            // Running UpdateRegRanges on a slave does not turn it into a PELTARO master.
            io.UpdateRegRanges();
            Assert.False(io.Eds.IsPeltaroMaster());
        }

        [Fact]
        public void AnyToDecimalAndGetSize()
        {
            // Accepts 0x or 0X hex and trimmed decimal text, while bare hex such as "1A" throws
            // FormatException. 0X80000000 yields 2147483648, beyond int.MaxValue.
            Assert.Equal("26", EDS.AnyToDecimal("0x1A"));
            Assert.Equal("2147483648", EDS.AnyToDecimal("0X80000000"));
            Assert.Equal("26", EDS.AnyToDecimal(" 26 "));
            Assert.Throws<FormatException>(() => EDS.AnyToDecimal("1A"));
            // Sizes are in bytes: BOOLEAN 1, INTEGER16 2, UNSIGNED32 4.
            Assert.Equal(1, EDS.GetSize("BOOLEAN"));
            Assert.Equal(2, EDS.GetSize("INTEGER16"));
            Assert.Equal(4, EDS.GetSize("UNSIGNED32"));
            Assert.Equal(0, EDS.GetSize("REAL32"));
        }
    }
}
