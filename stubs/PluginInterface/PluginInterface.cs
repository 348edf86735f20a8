// Stand-in for the SDK of the host program, ROG Armoury, that the Claymore plug-in's
// "using PluginInterface;" names: only the members the plug-in uses. The real SDK ships
// with the host; the message ids here are this stand-in's own.
namespace PluginInterface
{
    /// <summary>
    /// Ids of the WM_COPYDATA messages between the plug-in and the ROG Armoury agent.
    /// </summary>
    public static class NotificationMessageId
    {
        // Plug-in to agent: the custom-effect page is shown ("1") or left ("0").
        public const int CS_CUSTOM_EFFECT_SHOW = 28680;

        // Agent to plug-in: lighting sync on and off, and the host's language (an LCID as text).
        public const int SC_SYNC_ON = 28692;
        public const int SC_SYNC_OFF = 28693;
        public const int SC_LANGUAGE = 28694;
    }

    /// <summary>
    /// The Claymore keyboard layouts the host tells apart.
    /// </summary>
    public enum claymore_layout_id
    {
        none = 0,
        Claymore_Layout_Black_EU_86 = 1,
        Claymore_Layout_Black_104 = 2,
    }
}
