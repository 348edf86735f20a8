/*
 * Holds the numeric and bit-string codes the program uses when building device commands and
 * reading their results. The codes are grouped into constant-only classes by command family, and
 * ProtocolDefine also has three mutable static fields that act as process-wide state. Int codes
 * are only unique within one group, since 0x00 appears in most groups, so a value means nothing
 * without the command it goes with. String codes are fixed-width runs of '0' and '1' digits; once
 * joined into a multiple of eight digits, Tools.GetBytes can turn them into bytes.
 */
namespace Claymore
{
    public class ProtocolDefine
    {
        /// <summary>
        /// Each blank-line-separated block below is one family of sub-codes; which family applies
        /// depends on the command sent with the value, not on the value itself.
        /// </summary>
        public const int GET_INFO_IAP_FW_INFO = 0x00;
        public const int GET_INFO_AP_FW_REMAP = 0x01;
        public const int GET_INFO_MODE = 0x02;
        public const int GET_INFO_VERSION_PAGE_0 = 0x20;

        public const int RESET_TO_IAP = 0x00;
        public const int RESET_TO_AP = 0x01;
        public const int DISCONNECT = 0x02;

        public const int GET_TARGET_INDEX = 0x00;
        public const int SET_TARGET_INDEX = 0x01;
        public const int GET_MAX_TARGET_INDEX = 0x02;

        public const int REMOTE_CONTROL_MODE_NONE = 0x00;
        public const int REMOTE_CONTROL_MODE_FUNC_CONTROL = 0x01;
        public const int REMOTE_CONTROL_MODE_LIGHT_CONTROL = 0x02;
        public const int REMOTE_CONTROL_MODE_FULL_CONTROL = 0x03;
        /// <summary>
        /// 0x80 uses a bit that none of the four modes above set, as they stay within 0x00–0x03.
        /// </summary>
        public const int REMOTE_CONTROL_MODE_FORCE = 0x80;

        public const int CONSTANT_VALUE_PROTOCOL = 0x00;
        public const int CONSTANT_VALUE_SIZE = 0x20;
        public const int CONSTANT_VALUE_STATUS_20P = 0x60;
        public const int CONSTANT_VALUE_MACRO_ARRAY = 0x61;
        public const int CONSTANT_VALUE_KEY_STATE = 0x62;
        public const int CONSTANT_VALUE_WORK_STATE = 0x63;

        /// <summary>
        /// These sub-codes are not in ascending order (0x30 and 0x20 follow 0xA0, for example), so
        /// look them up by name rather than by position.
        /// </summary>
        public const int WRITABLE_DATA_PROFILE = 0x00;
        public const int WRITABLE_DATA_FUNC_SET = 0x10;
        public const int WRITABLE_DATA_MACRO_CHOOSE = 0x18;
        public const int WRITABLE_DATA_CANCEL_MACRO_CHOOSE = 0x19;
        public const int WRITABLE_DATA_EFFECT_CHOOSE = 0x28;
        public const int WRITABLE_DATA_MODE_DATA = 0x2C;
        public const int WRITABLE_DATA_GROUP_MAP = 0xA0;
        public const int WRITABLE_DATA_RECORD_CHOOSE = 0x30;
        public const int WRITABLE_DATA_RECORD_DATA = 0xA8;
        public const int WRITABLE_DATA_KEYCHANGETABLE_SINGLE = 0x20;
        public const int WRITABLE_DATA_EFFECT_MENU_ORDER = 0x29;
        public const int WRITABLE_DATA_QUICKSAND_ROW_COLOR = 0x91;
        public const int WRITABLE_DATA_FRAME = 0x90;
        public const int WRITABLE_DATA_OTHER_INFO = 0x02;

        public const int SET_LED_FULL = 0x00;
        public const int SET_LED_SINGLE = 0x01;
        public const int SET_LED_RANGE = 0x02;
        public const int SET_LED_FLUSH = 0xF0;

        public const int MACRO_FLASH_START_WRITE = 0x00;
        public const int MACRO_FLASH_CONTINUE_WRITE = 0x01;
        public const int MACRO_FLASH_START_READ = 0x10;
        public const int MACRO_FLASH_CONTINUE_READ = 0x11;
        public const int MACRO_FLASH_GET_INDEX_SHIFT = 0xFF;
        
        /// <summary>
        /// Three-digit binary text, and MACRO_EVENT_END is all ones; nothing here parses these to
        /// ints, so compare them as strings.
        /// </summary>
        public const string MACRO_EVENT_END = "111";
        public const string MACRO_EVENT_KEYUP = "010";
        public const string MACRO_EVENT_KEYDOWN = "001";

        /// <summary>
        /// Also three-digit binary text, counting 001 to 100; no mode uses 000.
        /// </summary>
        public const string MACRO_1T_MODE = "001";
        public const string MACRO_LOOP_MODE = "010";
        public const string MACRO_TOGGLE_MODE = "011";
        public const string MACRO_NT_MODE = "100";

        public const int KEYBOARD_80P = 0x00;
        public const int KEYBOARD_20P = 0x01;

        public const int ERASE_FLASH = 0x00;
        public const int GET_CHECKSUM = 0x01;

        public const int GET_FLASH_WRITE_POINT = 0x0;
        public const int SET_FLASH_WRITE_POINT = 0x1;

        public const int CODE_BLOCK = 0x0;
        public const int VERSION_BLOCK = 0x1;

        public const int ONLINE_UPGRADE = 0x0;
        public const int LOCAL_UPGRADE = 0x1;

        /// <summary>
        /// Unlike everything else in this file, these are mutable statics shared by the whole
        /// process; each starts at 0, and a change made by any code is seen by every reader.
        /// </summary>
        public static int iProfile =0;
        public static int iEffect = 0;

        public static int iLanguageCode = 0;
        
    }

    public class Layout
    {
        /// <summary>
        /// Layout codes start at 0x01, so 0 matches none of them.
        /// </summary>
        public const int US = 0x01;
        public const int EU = 0x02;
        public const int JP = 0x03;
        public const int US_NS = 0x04;
    }

    public class ProfileFlashCmd
    {
        public const int LOADING_FROM_FLASH = 0x00;
        public const int LOAD_DEFAULT = 0x10;
        public const int CHECK_PROFILE_FLASH = 0x20;
        public const int SAVE_PROFILE_FLASH = 0x55;

        /// <summary>
        /// THIS_MODE and ALL_MODES reuse 0x0 and 0x1 as a scope choice, separate from the flash
        /// commands above.
        /// </summary>
        public const int THIS_MODE = 0x0;
        public const int ALL_MODES = 0x1;
    }

    public class EffectType
    {
        /// <summary>
        /// Values are not listed in numeric order (REACTIVE, 0x03, follows RIPPLE, 0x05), and
        /// CUSTOM_EFFECT is hex 0x10, which is decimal 16, not 10.
        /// </summary>
        public const int STATIC = 0x00;
        public const int BREATHING = 0x01;
        public const int COLOR_CYCLE = 0x02;
        public const int WAVE = 0x04;
        public const int WAVE_RAINBOW = 0xF4;
        public const int RIPPLE = 0x05;
        public const int REACTIVE = 0x03;
        public const int STARRY_NIGHT = 0x06;
        public const int QUICKSAND = 0x07;
        public const int MUSIC = 0x08;
        public const int CPU_TEMPERATURE = 0x09;
        public const int CUSTOM_EFFECT = 0x10;
    }

    public class EffectDirection
    {
        /// <summary>
        /// Five-digit binary text; the sixteen values count 00000 to 01111 in order, so the leading
        /// digit is always 0.
        /// </summary>
        public const string LEFT_TO_RIGHT = "00000";
        public const string UPPER_LEFT_TO_BOTTOM_RIGHT = "00001";
        public const string TOP_TO_BOTTOM = "00010";
        public const string UPPER_RIGHT_TO_BOTTOM_LEFT = "00011";
        public const string RIGHT_TO_LEFT = "00100";
        public const string BOTTOM_RIGHT_TO_UPPER_LEFT = "00101";
        public const string BOTTOM_TO_TOP = "00110";
        public const string BOTTOM_LEFT_TO_UPPER_RIGHT = "00111";
        public const string EXPANSION_0_DEGREE_ = "01000";
        public const string EXPANSION_45_DEGREE_ = "01001";
        public const string EXPANSION_90_DEGREE_ = "01010";
        public const string EXPANSION_135_DEGREE_ = "01011";
        public const string CONTRACTION_0_DEGREE_ = "01100";
        public const string CONTRACTION_45_DEGREE_ = "01101";
        public const string CONTRACTION_90_DEGREE_ = "01110";
        public const string CONTRACTION_135_DEGREE_ = "01111";
    }

    public class EnableStackRecord
    {
        public const int DISABLE = 0x00;
        public const int STATIC = 0x01;
        public const int BREATH = 0x02;
    }

    public class UpgradeStatus
    {
        /// <summary>
        /// All status codes lie in 0x0400–0x0421 and are written in hex, so 0x0410 follows 0x0409
        /// with 0x040A–0x040F unused, and 0x0420 follows 0x0419. LocalUpgrade.upgradeKbCallBack
        /// acts on INSTALLING and SUCCESSFUL and treats every other value as a failure.
        /// </summary>
        public const int FAILURE = 0x0400;
        public const int SUCCESSFUL = 0x0401;

        public const int ERROR_BAD_ARGUMENTS = 0x0402;
        public const int ERROR_SET_TARGET = 0x0403;
        public const int ERROR_GET_TARGET = 0x0404;
        public const int ERROR_UNKNOWN_INDEX = 0x0405;
        public const int ERROR_GET_INFO = 0x0406;
        public const int ERROR_GET_INFO_VERSION_PAGE_0 = 0x0407;
        public const int ERROR_GET_INFO_REMAP = 0x0408;
        public const int ERROR_GET_VERSION_PAGE_AP_FW_INFO = 0x0409;

        public const int THE_LATEST_VERSION = 0x0410;

        public const int ERROR_RESET_TO_IAP = 0x0411;
        public const int ERROR_UNABLE_TO_GET_DEVICE = 0x0412;
        public const int ERROR_ERASE = 0x0413;
        public const int ERROR_SET_FLASH_WRITE_POINT = 0x0414;
        public const int ERROR_GET_FLASH_WRITE_POINT = 0x0415;
        public const int ERROR_WRITE_TO_FLASH = 0x0416;
        public const int ERROR_GET_CHECKSUM = 0x0417;

        public const int ERROR_RESET_TO_AP = 0x0418;

        public const int ERROR_DIR_DOES_NOT_EXIST = 0x0419;
        public const int ERROR_FILE_DOES_NOT_EXIST = 0x0420;

        public const int INSTALLING = 0x0421;
    }
}
