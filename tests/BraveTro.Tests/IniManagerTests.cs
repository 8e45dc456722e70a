/*
 * Builds a project ini in a temp file for each test and loads it with IniManager. It checks the
 * typed getters and the packing of enable flags into bit masks. It also checks that setters plus
 * SaveIniData round-trip while leaving unknown keys in place.
 */
using System;
using System.IO;
using GarraFen;
using Xunit;

namespace BraveTro.Tests
{
    public class IniManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own file, which Dispose
        /// removes.
        /// </summary>
        readonly string path = Path.GetTempFileName();

        public IniManagerTests()
        {
            File.WriteAllLines(path, new[]
            {
                "[Device]", "DeviceName=Writer-1", "Comment=kept by the file",
                "[ProgramActionEnable]", "BlankCheckEnable=0", "EraseEnable=1", "ProgramEnable=1", "VerifyEnable=0", "AutoProgramEnable=1",
                "[ProgramFunctionEnable]", "RDPEnable=0", "WRPEnable=1", "RollingCodeEnable=1", "LimitTimesEnable=0",
                "[SpaceEnable]", "BOOTEnable=1", "ROMEnable=1", "DATAEnable=0", "OptionByteEnable=1", "UserOptionEnable=0", "DesignOptionEnable=1",
                "[Erase]", "EraseType=0x02", "Data=0x01,0x02,0x03,0x04,0x05,0x06,0x07,0x08",
                "[ReadProtect]", "RPDLevel=1a",
                "[WriteProtect]", "[RollingCode]", "RollingCodeAddr=0x0800F000",
                "[LimitTimes]", "[BOOT]", "[ROM]", "FilePath=app.hex", "StartAddr=0x08000000",
                "[DATA]", "[OptionByte]", "[UserOption]", "[DesignOption]", "[DATADisplay]", "BitWidth=0x20",
            });
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void LoadsGetsSetsAndSavesTheProjectSettings()
        {
            IniManager ini = new IniManager(path);
            Assert.Equal("Writer-1", ini.GetDeviceName());
            Assert.Equal("app.hex", ini.GetROMFilePath());
            Assert.Equal("0x01,0x02,0x03,0x04,0x05,0x06,0x07,0x08", ini.GetEraseData());
            // The empty [WriteProtect] section yields "0x00", and numbers parse as hex with or
            // without 0x, so RPDLevel=1a gives 0x1A.
            Assert.Equal("0x00", ini.GetWRPPageSelectBits());
            Assert.Equal(2u, ini.GetEraseType());
            Assert.Equal(0x1Au, ini.GetRDPLevel());
            Assert.Equal(0x0800F000u, ini.GetRollingCodeAddr());
            Assert.False(ini.GetBlankCheckEnable());
            Assert.True(ini.GetAutoProgramEnable());

            // Flags pack from bit 0 in listed key order: action flags 0,1,1,0,1 give 0x16,
            // function flags 0,1,1,0 give 0x06, and space flags 1,1,0,1,0,1 give 0x2B.
            Assert.Equal(0x16u, ini.GetProgramActionEnableToUInt32());
            Assert.Equal(0x06u, ini.GetProgramFunctionEnableToUInt32());
            Assert.Equal(0x2Bu, ini.GetSpaceEnableToUInt32());

            ini.SetDeviceName("Writer-2");
            // Reading 300 back shows the erase type is kept wider than one byte.
            ini.SetEraseType(300);
            ini.SetVerifyEnable(true);
            ini.SaveIniData();

            IniManager saved = new IniManager(path);
            Assert.Equal("Writer-2", saved.GetDeviceName());
            Assert.Equal(300u, saved.GetEraseType());
            // Turning on verify sets bit 3, so 0x16 becomes 0x1E.
            Assert.Equal(0x1Eu, saved.GetProgramActionEnableToUInt32());
            Assert.Contains("Comment=kept by the file", File.ReadAllLines(path));
        }

        [Fact]
        public void AValueWiderThanThirtyTwoBitsThrowsToTheCaller()
        {
            IniManager ini = new IniManager(path);
            // 0x123456789 needs 33 bits, so the getter throws instead of truncating.
            ini.SetValue(IniKeys.SectionLimitTimes, IniKeys.KeyLimitTimes, "0x123456789");
            Assert.Throws<OverflowException>(() => ini.GetLimitTimes());
        }
    }
}
