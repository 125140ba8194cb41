/*
 * Checks that a UDP scan from the one network adapter returns exactly the table's Eth rows,
 * comparing both as sorted lines of ID, address, name, type, serial and model.
 */
using System;
using System.IO;
using System.Linq;
using Bus_UdpScan;
using Xunit;

namespace XNet.Tests
{
    /// <summary>
    /// Runs in the program's namespace (scripts/test.sh), where the stand-in answers the scan for
    /// the Eth devices of tests/devices.txt across the veth pair.
    /// </summary>
    public class UdpScanTests
    {
        [Fact]
        public void ScanFindsEachEthDeviceOfTheTableOnce()
        {
            // Single throws unless exactly one adapter is mapped.
            NetAdapterInfo adapter = UdpScan.GetAdapterMap().Values.Single();
            Assert.Equal(Environment.GetEnvironmentVariable("APP_ADDR"), adapter.Ip);

            // Rows with fewer than nine fields or a port other than Eth are dropped; parsing the
            // type turns "007" into 7.
            string[] expected = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt"))
                .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length > 8 && f[0] == "Eth")
                .Select(f => string.Join(" ", f[2], f[6], f[8], int.Parse(f[3]), f[4], f[5]))
                .OrderBy(s => s).ToArray();
            string[] found = UdpScan.Scan(adapter.Ip, adapter.Mac).Values
                .Select(d => string.Join(" ", d.DeviceId, d.DeviceIp, d.DeviceName, d.DeviceType, d.DeviceSerial, d.DeviceModel))
                .OrderBy(s => s).ToArray();
            // Without this, an empty table and an empty scan would pass the equality check.
            Assert.NotEmpty(expected);
            Assert.Equal(expected, found);
        }
    }
}
