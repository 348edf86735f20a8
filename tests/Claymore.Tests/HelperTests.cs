/*
 * Checks two helpers on their own: XmlHelper saves and reloads a custom-effect profile by number,
 * and Tools converts between bit arrays, bit strings and bytes in the way Protocol uses for key
 * events and mode data.
 */
using System.Collections;
using Claymore;
using Xunit;

namespace Claymore.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CustomEffectProfileIsWrittenAndReadBackThroughXmlHelper()
        {
            // The profile is written under Config_Claymore, so that folder is created first.
            Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Config_Claymore"));
            CustomEffectInfo info = new CustomEffectInfo();
            info.customEffectSettings = new List<CustomEffectSettings>();
            info.customEffectSettings.Add(new CustomEffectSettings() { strEffect = "4", strColorR = "255", strSpeed = "2", strDirection = "1", strIscheck = "1" });
            // The second entry sets a single field; its strIscheck must read back "0" even though
            // it was never set.
            info.customEffectSettings.Add(new CustomEffectSettings() { strEffect = "7", strColor_sandrow6_ColorB = "9" });

            XmlHelper.getInstance().WriteCustomEffectProfile(7, info);
            CustomEffectInfo read = XmlHelper.getInstance().ReadCustomEffectProfile(7);

            Assert.Equal(2, read.customEffectSettings.Count);
            Assert.Equal("4", read.customEffectSettings[0].strEffect);
            Assert.Equal("255", read.customEffectSettings[0].strColorR);
            Assert.Equal("2", read.customEffectSettings[0].strSpeed);
            Assert.Equal("1", read.customEffectSettings[0].strIscheck);
            Assert.Equal("9", read.customEffectSettings[1].strColor_sandrow6_ColorB);
            Assert.Equal("0", read.customEffectSettings[1].strIscheck);
        }

        [Fact]
        public void ToolsSplitsAKeyEventByteAsProtocolDoes()
        {
            // Protocol reads a key event's byte 4 as KST (high five bits) and MDL (low three bits).
            BitArray bits = new BitArray(BitConverter.GetBytes((short)0xB3));
            // 0xB3 is 1011 0011: the low three bits, 011, give 3 and the high five, 10110, give
            // 22, and ToBitString prints the short's two bytes highest bit first.
            string strBits = Tools.getInstance().ToBitString(bits);
            Assert.Equal("0000000010110011", strBits);
            Assert.Equal(3, Tools.getInstance().GetBytes("00000" + strBits.Substring(bits.Count - 3, 3))[0]);
            // Zeros pad each part to eight characters so it becomes one byte; the mode data byte's
            // four parts join into 0x84, 1000 0100.
            Assert.Equal(22, Tools.getInstance().GetBytes("000" + strBits.Substring(bits.Count - 8, 5))[0]);

            // Several bytes come back lowest first, as the reports want them.
            Assert.Equal(new byte[] { 0x02, 0x01 }, Tools.getInstance().GetBytes("0000000100000010"));
            // The mode data byte: random colour, background sink, lightness fade, then the direction.
            Assert.Equal(0x84, Tools.getInstance().GetBytes("1" + "0" + "0" + EffectDirection.RIGHT_TO_LEFT)[0]);
        }
    }
}
