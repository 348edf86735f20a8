using System.Runtime.InteropServices;
using Claymore;

namespace Claymore.Tests
{
    /// <summary>
    /// Plugs a new keyboard stand-in (stubs/ClaymoreProtocol) in, as the environment names it,
    /// after Protocol has loaded its driver as MainPage does.
    /// </summary>
    internal static class KeyboardStandIn
    {
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        [DllImport("ClaymoreProtocol.dll")]
        public static extern bool InterruptTransfer_Read(byte[] byteIn, int nLength);

        private static int m_iSerial = 0;

        /// <summary>
        /// The driver is loaded once, before the first keyboard is plugged in.
        /// </summary>
        static KeyboardStandIn()
        {
            Protocol.getInstance().LoadClaymoreLibraryAP();
        }

        public static void PlugIn(bool bPlugged = true, bool bBootloader = false, int iLayout = Layout.US, string strVersion = "1.6.4")
        {
            setenv("CLAYMORE_STUB_UNPLUGGED", bPlugged ? "0" : "1", 1);
            setenv("CLAYMORE_STUB_BOOTLOADER", bBootloader ? "1" : "0", 1);
            setenv("CLAYMORE_STUB_LAYOUT", iLayout.ToString(), 1);
            setenv("CLAYMORE_STUB_VERSION", strVersion, 1);
            // A new serial on each call makes every PlugIn a new keyboard.
            setenv("CLAYMORE_STUB_SERIAL", (++m_iSerial).ToString(), 1);
        }

        /// <summary>
        /// The keyboard's last answer, as it came to Protocol.
        /// </summary>
        public static byte[] LastAnswer()
        {
            byte[] byteAnswer = new byte[64];
            InterruptTransfer_Read(byteAnswer, byteAnswer.Length);
            return byteAnswer;
        }
    }
}
