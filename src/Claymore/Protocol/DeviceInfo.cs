using PluginInterface;

namespace Claymore
{
    /// <summary>
    /// Which keyboard is there (Singleton): asked of the keyboard each time it is read.
    /// </summary>
    public class DeviceInfo
    {
        private static DeviceInfo m_instance = null;

        public static DeviceInfo getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new DeviceInfo();
            }
            return m_instance;
        }

        /// <summary>
        /// No keyboard answers, in either mode.
        /// </summary>
        public bool bNoDevice
        {
            get { return !Protocol.getInstance().getHidHandle() && !Protocol.getInstance().getHidHandle_IAP(); }
        }

        /// <summary>
        /// Only the bootloader (IAP) device answers: the firmware must be flashed.
        /// </summary>
        public bool bBootloaderMode
        {
            get { return !Protocol.getInstance().getHidHandle() && Protocol.getInstance().getHidHandle_IAP(); }
        }

        /// <summary>
        /// The keyboard's layout as a claymore_layout_id value.
        /// </summary>
        public int getClaymoreLayout()
        {
            ProtocolInfo info;
            if (!Protocol.getInstance().getInfo(ProtocolDefine.GET_INFO_IAP_FW_INFO, out info) || info == null)
            {
                return (int)claymore_layout_id.none;
            }

            switch (info.fwInfo.byteLayout[0])
            {
                case Layout.EU:
                    return (int)claymore_layout_id.Claymore_Layout_Black_EU_86;
                case Layout.US:
                case Layout.US_NS:
                    return (int)claymore_layout_id.Claymore_Layout_Black_104;
                default:
                    return (int)claymore_layout_id.none;
            }
        }
    }
}
