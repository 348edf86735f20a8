/*
 * Drives the plug-in's singletons (DeviceInfo, Protocol, Interface) against a keyboard that
 * KeyboardStandIn.PlugIn sets up before each test, then reads values back through Protocol to
 * check what reached the device. Each test first plugs in a keyboard with a chosen layout, mode
 * and firmware version, and asserts bNoDevice so that a failure to find the device shows up before
 * the feature checks. The firmware tests write an image into a Firmware folder beside the test
 * binaries, run Interface.upgrade and collect its callback reports until a status other than
 * INSTALLING arrives, then delete the folder. The singletons, the environment and the folder are
 * shared, which relies on the assembly-wide setting that turns off parallel test runs.
 */
using Claymore;
using PluginInterface;
using Xunit;

namespace Claymore.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// The folder the upgrade reads Claymore.bin from; when it is missing the upgrade ends with
        /// ERROR_DIR_DOES_NOT_EXIST, so tests create it and delete it themselves.
        /// </summary>
        private static string FirmwareDir
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Firmware"); }
        }

        /// <summary>
        /// Writes a 1000-byte Claymore.bin whose first bytes are the given version, and the rest is
        /// random filler from a fixed seed, so every run writes the same bytes; WriteImage(1, 7, 2)
        /// leads to "1.07.02" being reported after flashing.
        /// </summary>
        private static void WriteImage(params byte[] byteVersion)
        {
            Directory.CreateDirectory(FirmwareDir);
            byte[] byteImage = new byte[1000];
            new Random(7).NextBytes(byteImage);
            Array.Copy(byteVersion, byteImage, byteVersion.Length);
            File.WriteAllBytes(Path.Combine(FirmwareDir, "Claymore.bin"), byteImage);
        }

        /// <summary>
        /// Runs one upgrade and returns every (percentage, status) pair the callback reported, in
        /// arrival order; any status other than INSTALLING ends the wait, so error codes end it as
        /// well as success, and the test fails if none comes within 60 seconds.
        /// </summary>
        private static List<int[]> RunUpgrade()
        {
            List<int[]> reports = new List<int[]>();
            ManualResetEvent done = new ManualResetEvent(false);
            Interface.UpgradeCallback callback = (iPercentage, iStatus) =>
            {
                lock (reports) reports.Add(new[] { iPercentage, iStatus });
                if (iStatus != UpgradeStatus.INSTALLING) done.Set();
            };
            Interface.getInstance().upgradeCallback += callback;
            try
            {
                Interface.getInstance().upgrade();
                Assert.True(done.WaitOne(60000));
            }
            finally
            {
                // Unsubscribing in finally stops a later test's upgrade from reporting into this
                // list and event, even when the wait assertion failed.
                Interface.getInstance().upgradeCallback -= callback;
            }
            return reports;
        }

        [Fact]
        public void TheKeyboardIsFoundOrNot()
        {
            // An unplugged keyboard leaves bNoDevice set and makes a Protocol read fail.
            KeyboardStandIn.PlugIn(bPlugged: false);
            Assert.True(DeviceInfo.getInstance().bNoDevice);
            ProtocolInfo info;
            Assert.False(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_MODE_DATA, out info));

            // A keyboard in bootloader mode still counts as found, but with bBootloaderMode set.
            KeyboardStandIn.PlugIn(bBootloader: true);
            Assert.False(DeviceInfo.getInstance().bNoDevice);
            Assert.True(DeviceInfo.getInstance().bBootloaderMode);

            KeyboardStandIn.PlugIn(iLayout: Layout.EU);
            Assert.False(DeviceInfo.getInstance().bNoDevice);
            Assert.False(DeviceInfo.getInstance().bBootloaderMode);
            // The EU layout must come back as the host's Claymore_Layout_Black_EU_86 id, 1.
            Assert.Equal((int)claymore_layout_id.Claymore_Layout_Black_EU_86, DeviceInfo.getInstance().getClaymoreLayout());
        }

        [Fact]
        public void AProfileIsAppliedAndReadBack()
        {
            KeyboardStandIn.PlugIn();
            Assert.False(DeviceInfo.getInstance().bNoDevice);

            // Profile 3 is checked in two places, the writable profile data and the work-state
            // constant.
            Assert.True(Interface.getInstance().applyProfile(3));
            ProtocolInfo info;
            Assert.True(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_PROFILE, out info));
            Assert.Equal(3, info.profile.iProfileIndex);
            Assert.True(Protocol.getInstance().getConstantValue(ProtocolDefine.CONSTANT_VALUE_WORK_STATE, out info));
            Assert.Equal(3, info.constantValue.workState.iProfileIndex);
        }

        [Fact]
        public void AnEffectIsSetWithItsModeData()
        {
            KeyboardStandIn.PlugIn();
            Assert.False(DeviceInfo.getInstance().bNoDevice);

            // Two mode-data entries are passed, but only the first is filled and checked after
            // reading back.
            EffectModeData[] effect = { new EffectModeData(), new EffectModeData() };
            effect[0].byteSelectedEffect = EffectType.BREATHING;
            effect[0].byteSpeed = 107;
            effect[0].byteColorR = 12;
            effect[0].byteColorG = 34;
            effect[0].byteColorB = 56;
            Assert.True(Interface.getInstance().setEffect(EffectType.BREATHING, effect));

            ProtocolInfo info;
            Assert.True(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_MODE_DATA, out info));
            Assert.Equal(EffectType.BREATHING, info.effectModeData[0].byteSelectedEffect);
            Assert.Equal(107, info.effectModeData[0].byteSpeed);
            Assert.Equal(new byte[] { 12, 34, 56 }, new[] { info.effectModeData[0].byteColorR, info.effectModeData[0].byteColorG, info.effectModeData[0].byteColorB });

            // setRainbow is checked through the effect-choose data, which must then read
            // WAVE_RAINBOW.
            Assert.True(Interface.getInstance().setRainbow());
            Assert.True(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_EFFECT_CHOOSE, out info));
            Assert.Equal(EffectType.WAVE_RAINBOW, info.effectChoose.byteSelectedEffect);
        }

        [Fact]
        public void TheCustomEffectGroupsAndKeyColoursReachTheKeyboard()
        {
            KeyboardStandIn.PlugIn();
            Assert.False(DeviceInfo.getInstance().bNoDevice);

            // As the custom-effect page fills them: a Breathing group on key (1, 2), Static on key (0, 5).
            ProtocolInfo page = new ProtocolInfo();
            // Every cell of the 16 by 8 group map starts at 254 and two keys get their own values,
            // so an untouched key such as (1, 3) must read back 254.
            for (int i = 0; i < 16; i++)
                for (int j = 0; j < 8; j++)
                    page.groupMap.byteSelectEffect[i, j] = 254;
            page.groupMap.byteSelectEffect[1, 2] = EffectType.BREATHING;
            page.groupMap.byteSelectEffect[0, 5] = 176;
            // One mode-data slot for each of the 104 groups; slot 6 holds the Breathing settings
            // checked at the end.
            page.groupMap.effectModeData = new EffectModeData[104];
            for (int i = 0; i < 104; i++)
                page.groupMap.effectModeData[i] = new EffectModeData();
            page.groupMap.effectModeData[6].byteSelectedEffect = EffectType.BREATHING;
            page.groupMap.effectModeData[6].byteSpeed = 34;
            page.groupMap.effectModeData[6].byteColorG = 200;
            page.groupMap.effectModeData[5] = null; // an unused group where a mode data report starts
            page.multiColor.byteColor[0, 5, 0] = 9;
            page.multiColor.byteColor[0, 5, 2] = 99;

            // setMultiStatic carries the per-key colours and setEffectGroup the group map; after
            // both, the selected effect must read CUSTOM_EFFECT.
            Assert.True(Interface.getInstance().setMultiStatic(page));
            Assert.True(Interface.getInstance().setEffectGroup(page));

            ProtocolInfo info;
            Assert.True(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_EFFECT_CHOOSE, out info));
            Assert.Equal(EffectType.CUSTOM_EFFECT, info.effectChoose.byteSelectedEffect);

            Assert.True(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_GROUP_MAP, out info));
            // LastAnswer returns the raw 64-byte report of the last read, so the byte layout
            // itself is checked: key (row, column) sits at 0x08 + row * 8 + column, e.g. (1, 2) at
            // 18 and (0, 5) at 13.
            byte[] byteMap = KeyboardStandIn.LastAnswer();
            Assert.Equal(EffectType.BREATHING, byteMap[0x08 + 1 * 8 + 2]);
            Assert.Equal(176, byteMap[0x08 + 0 * 8 + 5]);
            Assert.Equal(254, byteMap[0x08 + 1 * 8 + 3]);

            Assert.True(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_RECORD_DATA, out info));
            byte[] byteColors = KeyboardStandIn.LastAnswer();
            // Colours take three bytes per key from offset 4, so key (0, 5) has R, G, B at 19, 20
            // and 21, which must hold 9, 0 and 99 with G left at zero.
            Assert.Equal(new byte[] { 9, 0, 99 }, byteColors.Skip(0x04 + 5 * 3).Take(3).ToArray());

            // The group's mode data is the Breathing effect's now.
            ProtocolInfo choose = new ProtocolInfo();
            // Choosing Breathing directly must load slot 6's stored speed 34 and green 200 as mode
            // data entry 0.
            choose.effectChoose.byteSelectedEffect = EffectType.BREATHING;
            Assert.True(Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_EFFECT_CHOOSE, choose));
            Assert.True(Protocol.getInstance().getWritableData(ProtocolDefine.WRITABLE_DATA_MODE_DATA, out info));
            Assert.Equal(34, info.effectModeData[0].byteSpeed);
            Assert.Equal(200, info.effectModeData[0].byteColorG);
        }

        [Fact]
        public void TheFirmwareVersionAndThe20KeyPadLight()
        {
            KeyboardStandIn.PlugIn(strVersion: "1.6.4");
            Assert.False(DeviceInfo.getInstance().bNoDevice);
            // Version "1.6.4" is reported with two-digit minor and patch parts, "1.06.04".
            Assert.Equal("1.06.04", Interface.getInstance().getFwVersion(0));
            // Turning on the 20-key pad light must show as 1 in byteConnected_20P[1] of the status
            // constant.
            Assert.True(Interface.getInstance().EnableLight_20P(true));
            ProtocolInfo info;
            Assert.True(Protocol.getInstance().getConstantValue(ProtocolDefine.CONSTANT_VALUE_STATUS_20P, out info));
            Assert.Equal(1, info.constantValue.byteConnected_20P[1]);
        }

        [Fact]
        public void AnUpdateFlashesTheImageAndTheKeyboardRunsItsVersion()
        {
            KeyboardStandIn.PlugIn(strVersion: "1.6.4");
            Assert.False(DeviceInfo.getInstance().bNoDevice);
            // Image version 1.7.2, newer than the running 1.6.4.
            WriteImage(1, 7, 2);
            try
            {
                List<int[]> reports = RunUpgrade();

                // The last report must be 100 percent with SUCCESSFUL, bUpdating must be cleared
                // and the keyboard must then report the image's version.
                Assert.Equal(new[] { 100, UpgradeStatus.SUCCESSFUL }, reports.Last());
                List<int> progress = reports.Where(r => r[1] == UpgradeStatus.INSTALLING).Select(r => r[0]).ToList();
                Assert.True(progress.Count > 10);
                // The INSTALLING percentages must equal their sorted copy, so repeats pass but any
                // drop fails.
                Assert.Equal(progress.OrderBy(p => p), progress);
                Assert.False(Interface.getInstance().bUpdating);
                Assert.Equal("1.07.02", Interface.getInstance().getFwVersion(0));
            }
            finally
            {
                Directory.Delete(FirmwareDir, true);
            }
        }

        [Fact]
        public void AKeyboardInBootloaderModeIsFlashedAtOnce()
        {
            // In bootloader mode the image is offered while bLocalUpgrade stays false, and
            // flashing must take the keyboard out of bootloader mode.
            KeyboardStandIn.PlugIn(bBootloader: true);
            Assert.True(DeviceInfo.getInstance().bBootloaderMode);
            WriteImage(1, 6, 5);
            try
            {
                Assert.True(Interface.getInstance().CheckLocalUpdate());
                Assert.False(Interface.getInstance().bLocalUpgrade);
                Assert.Equal(UpgradeStatus.SUCCESSFUL, RunUpgrade().Last()[1]);
                Assert.False(DeviceInfo.getInstance().bBootloaderMode);
                Assert.Equal("1.06.05", Interface.getInstance().getFwVersion(0));
            }
            finally
            {
                Directory.Delete(FirmwareDir, true);
            }
        }

        [Fact]
        public void AMissingFolderOrImageGivesItsCode()
        {
            KeyboardStandIn.PlugIn();
            Assert.False(DeviceInfo.getInstance().bNoDevice);
            if (Directory.Exists(FirmwareDir))
                Directory.Delete(FirmwareDir, true);
            // With no Firmware folder the last report is ERROR_DIR_DOES_NOT_EXIST.
            Assert.Equal(UpgradeStatus.ERROR_DIR_DOES_NOT_EXIST, RunUpgrade().Last()[1]);

            Directory.CreateDirectory(FirmwareDir);
            try
            {
                // An empty folder gives ERROR_FILE_DOES_NOT_EXIST, and the running version stays
                // at 1.06.04.
                Assert.Equal(UpgradeStatus.ERROR_FILE_DOES_NOT_EXIST, RunUpgrade().Last()[1]);
                Assert.Equal("1.06.04", Interface.getInstance().getFwVersion(0));
            }
            finally
            {
                Directory.Delete(FirmwareDir, true);
            }
        }

        [Fact]
        public void ALocalUpdateIsOfferedForANewerImageUnlessSkipped()
        {
            KeyboardStandIn.PlugIn(strVersion: "1.6.4");
            Assert.False(DeviceInfo.getInstance().bNoDevice);
            try
            {
                // 1.6.3 is older than 1.6.4 and is not offered; 1.10.0 is newer, since 10 exceeds
                // 6 in the second part, so it is offered and bLocalUpgrade is set.
                WriteImage(1, 6, 3);
                Assert.False(Interface.getInstance().CheckLocalUpdate());

                WriteImage(1, 10, 0);
                Assert.True(Interface.getInstance().CheckLocalUpdate());
                Assert.True(Interface.getInstance().bLocalUpgrade);

                // SkipLocalUpgrade "1" stops the offer even for the newer image; finally sets it
                // back to "0" so later tests get the offer again.
                IniHelper.getInstance().setConfig("Config", "SkipLocalUpgrade", "1");
                Assert.False(Interface.getInstance().CheckLocalUpdate());
            }
            finally
            {
                IniHelper.getInstance().setConfig("Config", "SkipLocalUpgrade", "0");
                Directory.Delete(FirmwareDir, true);
            }
        }
    }
}
