/*
 * Exercises IniHelper against the ini files in Config_Claymore beside the test binaries. The
 * constructor runs before each test and deletes both profile-7 files so that profile 7 starts
 * empty, while profiles 1 to 6 are the shipped files, and the test that overwrites profile1.ini
 * writes its text back. A profile index must be set before profile reads or writes reach any file.
 * The assembly attribute here turns off parallel runs for the whole test assembly, since the ini
 * files, the singletons and the keyboard environment are shared.
 */
using Claymore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Claymore.Tests
{
    public class IniHelperTests
    {
        public IniHelperTests()
        {
            Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Config_Claymore"));
            // File.Delete does nothing for a missing file, so a first run needs no existence
            // check.
            File.Delete(Path.Combine(AppContext.BaseDirectory, "Config_Claymore", "profile7.ini"));
            File.Delete(Path.Combine(AppContext.BaseDirectory, "Config_Claymore", "Customize Effect profile7.ini"));
        }

        [Fact]
        public void ProfileValuesAreWrittenAndReadBackApartFromTheCustomEffectProfile()
        {
            IniHelper ini = new IniHelper();
            ini.setProfileIndex(7);
            ini.setProfile("Lighting", "Effect", "5");
            ini.setProfile("Profile", "Name", "Gaming");
            // The custom-effect profile has its own index and file, so the same section and key
            // hold "Gaming" in one and "Custom" in the other.
            ini.setCEProfileIndex(7);
            ini.setCEProfile("Profile", "Name", "Custom");

            Assert.Equal("5", ini.getProfile("Lighting", "Effect"));
            Assert.Equal("Gaming", ini.getProfile("Profile", "Name"));
            Assert.Equal("Custom", ini.getCEProfile("Profile", "Name"));
            // Once a profile is chosen, a missing key or section reads as "0", not empty.
            Assert.Equal("0", ini.getProfile("Lighting", "NoSuchKey"));
            Assert.Equal("0", ini.getProfile("NoSuchSection", "Effect"));

            // Rewriting one key changes only that key; the Name set earlier stays.
            ini.setProfile("Lighting", "Effect", "7");
            Assert.Equal("7", ini.getProfile("Lighting", "Effect"));
            Assert.Equal("Gaming", ini.getProfile("Profile", "Name"));
        }

        [Fact]
        public void NoProfileChosenMeansNothingIsReadOrWritten()
        {
            IniHelper ini = new IniHelper();
            // Without a profile index the write goes nowhere and reads give "", unlike the "0" a
            // missing key gives once a profile is chosen.
            ini.setProfile("Lighting", "Effect", "5");
            Assert.Equal("", ini.getProfile("Lighting", "Effect"));
            Assert.Equal("", ini.getCEProfile("Lighting", "Effect"));
        }

        [Fact]
        public void TheShippedSettingsAreWhatTheFirstStartReads()
        {
            IniHelper ini = new IniHelper();
            Assert.Equal("1", ini.getConfig("Config", "Profile"));
            string[] strNames = { "Profile 1", "Profile 2", "Profile 3", "Profile 4", "Profile 5", "Default" };
            // All six shipped profiles carry Effect "2", an empty Link and a Customize Effect of
            // "0".
            for (int i = 0; i < strNames.Length; i++)
            {
                ini.setProfileIndex(i + 1);
                ini.setCEProfileIndex(i + 1);
                Assert.Equal(strNames[i], ini.getProfile("Profile", "Name"));
                Assert.Equal("", ini.getProfile("Profile", "Link"));
                Assert.Equal("2", ini.getProfile("Lighting", "Effect"));
                Assert.Equal("0", ini.getCEProfile("Profile", "Customize Effect"));
            }

            // The default profile is made in the settings folder beside the plug-in.
            string strProfile1 = Path.Combine(AppContext.BaseDirectory, "Config_Claymore", "profile1.ini");
            // The shipped text is kept and written back in finally, so the defaults
            // CreateDefaultIni writes do not leak into later tests.
            string strShipped = File.ReadAllText(strProfile1);
            try
            {
                // After this, profile 1 holds the defaults, such as Effect "0" and Mouse Func "-1"
                // under KeyAssignment-15,7.
                ini.CreateDefaultIni();
                ini.setProfileIndex(1);
                Assert.Equal("0", ini.getProfile("Lighting", "Effect"));
                Assert.Equal("-1", ini.getProfile("KeyAssignment-15,7", "Mouse Func"));
            }
            finally
            {
                File.WriteAllText(strProfile1, strShipped);
            }
        }
    }
}
