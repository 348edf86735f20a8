/*
 * Defines the field-only data classes that carry device protocol payloads, with ProtocolInfo
 * bundling one instance of each. Most byte arrays are allocated at a fixed size when the object is
 * created, so code that fills them must stay within those lengths. Several arrays are left null
 * and must be assigned before use. Multi-byte quantities are kept as raw byte arrays and bit
 * fields as strings of '0' and '1', matching the codes in Define.cs.
 */
using System;

namespace Claymore
{
    /// <summary>
    /// All fields are public and mutable, so any code holding a ProtocolInfo shares these instances
    /// and can replace them.
    /// </summary>
    public class ProtocolInfo
    {
        public FwInfo fwInfo = new FwInfo();
        public Target target = new Target();
        public ConstantValue constantValue = new ConstantValue();
        public Profile profile = new Profile();
        public FunctionSet functionSet = new FunctionSet();
        public MacroChoose macroChoose = new MacroChoose();
        public EffectChoose effectChoose = new EffectChoose();
        /// <summary>
        /// Left null, unlike the fields around it; the array and its elements must be created
        /// before indexing.
        /// </summary>
        public EffectModeData[] effectModeData;
        public FullColor fullColor = new FullColor();
        public SingleColor singleColor = new SingleColor();
        public Flush flush = new Flush();
        public ColorRange colorRange = new ColorRange();
        public MacroFlash macroFlash = new MacroFlash();
        /// <summary>
        /// Also null until assigned.
        /// </summary>
        public Macro[] macro;
        public UpgradeInfo upgradeInfo = new UpgradeInfo();
        public AddressCmd addressCmd = new AddressCmd();
        public FlashWritePoint flashWritePoint = new FlashWritePoint();
        public GroupMap groupMap = new GroupMap();
        public KeyChange keyChange = new KeyChange();
        public MenuOrder menuOrder = new MenuOrder();
        public MultiStatic multiColor = new MultiStatic();
        public Frame frame = new Frame();

        public string strLayout = string.Empty;
        public bool bEnableLight_20P = false;

        /// <summary>
        /// Fixed 64-byte scratch buffer; nothing in this class resizes it.
        /// </summary>
        public byte[] byteBuff = new byte[64];
    }

    #region IAP WriteDate

    /// <summary>
    /// Two- and four-byte values stay as byte arrays, so byte order is decided by the code that
    /// fills and reads them.
    /// </summary>
    public class FwInfo
    {
        public Byte byteRelease = 0;
        public Byte byteDef = 0;
        public Byte[] byteHwSetup = new byte[16];
        public Byte[] byteLayout = new byte[2];
        public Byte[] byteFlashPageSize = new byte[2];
        public Byte[] byteApPages = new byte[2];
        public Byte[] byteVerDataSize = new byte[2];
        public Byte[] byteVersionInfo = new byte[60];
        public Byte[] byteApFwInfo = new byte[2];
        public Byte[] byteVersionPage0 = new byte[60];
        public Byte[] byteVersion = new byte[4];
        public Byte[] byteSizeThisPage = new byte[2];
        /// <summary>
        /// Starts at 1, not 0 like the other numeric fields.
        /// </summary>
        public int iMode = 1;
    }

    public class MenuOrder
    {
        /// <summary>
        /// Null until assigned; no size is set here.
        /// </summary>
        public byte[] byteMenuOrder;
    }

    #endregion

    #region IAP ReportData

    public class Target
    {
        public Byte[] byteTargetIndex = new byte[4];
        public Byte[] byteMaxTargetIndex = new byte[4];
    }

    #endregion

    #region 1.5.13.0

    public class ConstantValue
    {
        /// <summary>
        /// Each size count is a single byte, so it is limited to 0–255, and all read 0 until filled
        /// in.
        /// </summary>
        public Byte byteSizeProfile = 0;
        public Byte byteSizeMacroEachProfile = 0;
        public Byte byteSizeLedEffectGroup = 0;
        public Byte byteSizeLedEffectMode = 0;
        public Byte byteSizeLedEffectMenuOrder = 0;
        public Byte byteSizeLedRecords = 0;
        public Byte[] byteProtocolVersion = new byte[4];
        public Byte[] byteConnected_20P = new byte[2];
        public KeyState keyState = new KeyState();
        public WorkState workState = new WorkState();
    }

    public class WorkState
    {
        public int iProfileIndex = 0;
        public int iEffectIndex = 0;
    }

    public class KeyState
    {
        public int iCol = 0;
        public int iRow = 0;
        public int iKeyCode = 0;
        public string strKeyName = string.Empty;
    }

    #endregion

    #region IAP WriteData

    public class KeyChange
    {
        public byte[] byteSourceKey = new byte[2];
        public byte[] byteTargetKey = new byte[2];
    }

    public class Frame
    {
        public byte byteBreathing = 0;
        public byte byteColorCycle = 0;
    }

    public class GroupMap
    {
        public byte[] byteRev = new byte[2];
        /// <summary>
        /// A 16 by 8 grid, 128 entries in all.
        /// </summary>
        public byte[,] byteSelectEffect = new byte[16, 8];
        public int iEffectGroupIndex = 0;
        public byte byteColStart = 0;
        public byte byteColLength = 0;
        /// <summary>
        /// Null until assigned, and separate from ProtocolInfo.effectModeData.
        /// </summary>
        public EffectModeData[] effectModeData;
    }

    #endregion

    #region IAP ReadData

    public class Macro
    {
        public byte byteRunState = 0;
        public byte byteRunType = 0;
        public byte[] byteKeyCode = new byte[2];
    }

    public class Profile
    {
        public int iProfileIndex = 0;
    }

    public class FunctionSet
    {
        public byte byteKeyboardLayout = 0;
        public byte byteSpeedUpEnable = 0;
        public byte byteSpeedUpDelay = 0;
        public byte byteSpeedUpRepeat = 0;
        public byte[] byteKeySetBit = new byte[4];
    }

    public class MacroChoose
    {
        public int iMacroIndex = 0;
        public byte byteMacroKeyByte = 0;
        public string strMacroKeyPage = "00";
        public string strMacroType = string.Empty;
        public int iTimes = 0;
    }

    public class EffectChoose
    {
        public byte byteSelectedEffect = 0;
    }

    public class EffectModeData
    {
        /// <summary>
        /// Per-mode effect settings: a main colour, a background colour and six per-row colours,
        /// each stored as separate R, G and B bytes.
        /// </summary>
        public byte byteSpeed=0;
        public byte byteColorR=0;
        public byte byteColorG=0;
        public byte byteColorB = 0;
        public byte byteBackgroundR = 0;
        public byte byteBackgroundG = 0;
        public byte byteBackgroundB = 0;
        public byte byteColorR_Row1 = 0;
        public byte byteColorG_Row1 = 0;
        public byte byteColorB_Row1 = 0;
        public byte byteColorR_Row2 = 0;
        public byte byteColorG_Row2 = 0;
        public byte byteColorB_Row2 = 0;
        public byte byteColorR_Row3 = 0;
        public byte byteColorG_Row3 = 0;
        public byte byteColorB_Row3 = 0;
        public byte byteColorR_Row4 = 0;
        public byte byteColorG_Row4 = 0;
        public byte byteColorB_Row4 = 0;
        public byte byteColorR_Row5 = 0;
        public byte byteColorG_Row5 = 0;
        public byte byteColorB_Row5 = 0;
        public byte byteColorR_Row6 = 0;
        public byte byteColorG_Row6 = 0;
        public byte byteColorB_Row6 = 0;

        public byte[] byteIndex = new byte[2];
        /// <summary>
        /// Defaults to 0xff, while EffectChoose.byteSelectedEffect defaults to 0; 0xff is not one
        /// of the EffectType codes.
        /// </summary>
        public byte byteSelectedEffect = 0xff;
        /// <summary>
        /// Holds one of the five-digit EffectDirection strings; the flags below are single-digit
        /// '0'/'1' strings, not bools.
        /// </summary>
        public string strDirection = EffectDirection.LEFT_TO_RIGHT;
        public string strModeLightnessFade = "0";

        public string strBgSink = "0";//Background color sink enable
        public string strRandColor = "0";

        /// <summary>
        /// byteExt1, byteExt2 and byteLightness also start at 0xff rather than 0.
        /// </summary>
        public byte byteExt1 = 0xff;
        public byte byteExt2 = 0xff;

        public byte byteLightness = 0xff;
    }

    public class MultiStatic
    {
        public byte byteSelectedRecord = 0;
        public byte[] byteIndex = new byte[2];
        /// <summary>
        /// 16 × 9 positions with three bytes each, 432 bytes in all.
        /// </summary>
        public byte[, ,] byteColor = new byte[16, 9, 3];
    }

    public class MacroFlash
    {
        /// <summary>
        /// Nothing in this class keeps nLength in step with the length of macroSettings, and the
        /// array is null until assigned.
        /// </summary>
        public int nLength = 0;
        public MacroSettings[] macroSettings;
    }

    public class MacroSettings
    {
        public byte byteKeyByte = 0;
        /// <summary>
        /// Two-digit binary text, like MacroChoose.strMacroKeyPage; strKeyEvent is empty until set.
        /// </summary>
        public string strKeyPage = "00";
        public string strKeyEvent = string.Empty;
        public byte[] byteTimer = new byte[2];
    }

    public class FullColor
    {
        public byte[] byteColor = new byte[3];
    }

    public class SingleColor
    {
        public byte byteCoordinate = 0;
        public byte[] byteColor = new byte[3];
    }

    public class Flush
    {
        public byte byteFlushMode = 0;
    }

    public class ColorRange
    {
        /// <summary>
        /// One column and a start and end row, held as ints, with one three-byte colour for the
        /// whole range.
        /// </summary>
        public int iColIndex = 0;
        public int iRowStartIndex = 0;
        public int iRowEndIndex = 0;
        public byte[] byteColor = new byte[3];
    }

    #endregion

    #region IAP Upgrade

    public class AddressCmd
    {
        /// <summary>
        /// Each field is four raw bytes; how they map to a 32-bit value depends on the code that
        /// fills them.
        /// </summary>
        public byte[] byteAddressStart = new byte[4];
        public byte[] byteLength = new byte[4];
        public byte[] byteChecksum = new byte[4];
    }

    public class FlashWritePoint
    {
        public byte[] byteFlashWritePoint = new byte[4];
    }

    public class UpgradeInfo
    {
        public int iTarget = 0;
        public int iRelease =0;
        public int iDef = 0;
        public int iVersion = 0;
        /// <summary>
        /// byteBin and byteVer are null until loaded; addressCmd here is its own instance, not the
        /// one in ProtocolInfo.
        /// </summary>
        public byte[] byteBin;
        public byte[] byteVer;
        public string strName = string.Empty;
        public string strExePath = string.Empty;
        public AddressCmd addressCmd = new AddressCmd();
    }

    #endregion

    public class ColorInfo
    {
    }
}
