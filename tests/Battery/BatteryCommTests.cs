using System;
using System.IO;
using BatteryMonitor;
using Xunit;

namespace Dorvodor.Tests.Battery
{
    public class BatteryCommTests
    {
        [Fact]
        public void Reads_the_gauge_and_patches_its_flash_after_unsealing()
        {
            // The flash update runs before any read, so the values asserted below are the ones it
            // left. The finally closes the bus whether or not an assert fails.
            BatteryComm.UpdateBatteryParametersInFlash();
            try
            {
                ushort charge, status;
                Assert.True(BatteryComm.I2CReadTwoBytes(0x0D, out charge));
                Assert.Equal(87, charge);
                Assert.True(BatteryComm.I2CReadTwoBytes(0x54, out status));
                // Bit 0x2000 of the word at 0x54 must read as clear once the update has run.
                Assert.Equal(0, status & 0x2000);

                byte[] page = new byte[33];
                Assert.True(BatteryComm.GetDataFlashParameter(0, 1, page, 33));
                Assert.Equal(new byte[] { 0x10, 0xB3, 0x10, 0x04 }, new[] { page[9], page[10], page[11], page[12] });
                Assert.True(BatteryComm.GetDataFlashParameter(34, 1, page, 33));
                Assert.Equal(new byte[] { 0x31, 0x38 }, new[] { page[25], page[26] });
                // Block 9 of subclass 34 must be refused, while block 1 of the same subclass
                // reads.
                Assert.False(BatteryComm.GetDataFlashParameter(34, 9, page, 33));
            }
            finally
            {
                BatteryComm.CloseI2CBus();
            }
        }

        [Fact]
        public void Init_fails_when_no_gauge_answers()
        {
            // The variable points at a fresh temp directory that does not exist, so nothing
            // answers. It is reset to null afterwards so later tests see the default.
            Environment.SetEnvironmentVariable("I2CSDK_DATA", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            try
            {
                Assert.False(BatteryComm.InitI2CBus());
            }
            finally
            {
                Environment.SetEnvironmentVariable("I2CSDK_DATA", null);
            }
        }
    }
}
