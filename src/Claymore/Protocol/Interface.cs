/*
 * Turns page requests into Protocol HID writes and drives firmware updates from the image in the
 * Firmware folder beside the assembly. CheckLocalUpdate decides whether to flash and sets
 * bLocalUpgrade, and upgrade runs Flash on a background thread. Flash goes through a fixed order
 * of steps: switch to the bootloader, erase, write, checksum and reset, reporting through
 * upgradeCallback. The single-effect, profile and switching calls share m_kbInfo as their write
 * buffer, so fields set by one call stay in it for the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Claymore
{
    /// <summary>
    /// What the pages ask of the keyboard, on top of Protocol's HID reports (Singleton).
    /// The firmware image for an update is Firmware\Claymore.bin beside the plug-in;
    /// its first four bytes are its version (major, minor, patch, build).
    /// </summary>
    public class Interface
    {
        /// <summary>
        /// Receives progress in percent and an UpgradeStatus code; it is invoked on the upgrade
        /// worker thread.
        /// </summary>
        public delegate void UpgradeCallback(int iPercentage, int iUpgradeStatus);
        public UpgradeCallback upgradeCallback;

        /// <summary>
        /// Raised from the start of upgrade until Flash returns or throws.
        /// </summary>
        public bool bUpdating = false;
        /// <summary>
        /// Set by CheckLocalUpdate: false for a bootloader-mode flash, true once the version check
        /// runs.
        /// </summary>
        public bool bLocalUpgrade = false;

        private const int GET_INFO_VERSION = 0x21;
        /// <summary>
        /// Flash advances its offset by WRITE_SIZE bytes per writeToFlash call. setEffectGroup
        /// sends at most MODE_DATA_SIZE mode-data entries per write. RETRY tries 100 ms apart give
        /// the device about five seconds to reappear.
        /// </summary>
        private const int WRITE_SIZE = 52;
        private const int MODE_DATA_SIZE = 5;
        private const int RETRY = 50;

        private static Interface m_instance = null;

        /// <summary>
        /// Resolved once per instance from the executing assembly's location.
        /// </summary>
        private string FIRMWARE_DIR = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Firmware");
        private const string FIRMWARE_FILE = "Claymore.bin";

        /// <summary>
        /// Shared buffer for the single-effect, profile and switching writes; each call sets only
        /// its own fields.
        /// </summary>
        private ProtocolInfo m_kbInfo = new ProtocolInfo();

        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string message);

        public static Interface getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new Interface();
            }
            return m_instance;
        }

        #region Firmware

        /// <summary>
        /// The keyboard's firmware version as dotted text (1.06.04), empty when it does not answer.
        /// </summary>
        public string getFwVersion(int iTarget)
        {
            try
            {
                ProtocolInfo info;
                // The target is set before the read, so the version comes from iTarget.
                Protocol.getInstance().setTarget(iTarget);
                if (Protocol.getInstance().getInfo(GET_INFO_VERSION, out info) && info != null)
                {
                    // Bytes 1, 6, 4 give "1.06.04".
                    return ToVersionString(info.fwInfo.byteVersion);
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Interface][getFwVersion] Exception: " + ex.Message.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// True when the firmware image beside the plug-in should be flashed: always in bootloader mode
        /// (bLocalUpgrade false), else when it is newer than the keyboard's and SkipLocalUpgrade is not set.
        /// </summary>
        public bool CheckLocalUpdate()
        {
            try
            {
                byte[] byteImage = ReadImage();
                // An image shorter than four bytes has no version to compare.
                if (byteImage == null || byteImage.Length < 4)
                {
                    return false;
                }

                // In bootloader mode any image is flashed, with no version check.
                if (Protocol.getInstance().MODE_TYPE == Protocol.IAP_MODE)
                {
                    bLocalUpgrade = false;
                    return true;
                }

                if (IniHelper.getInstance().getConfig("Config", "SkipLocalUpgrade") == "1")
                {
                    return false;
                }

                string strKb = getFwVersion(ProtocolDefine.KEYBOARD_80P);
                bLocalUpgrade = true;
                // The dots are dropped and the digits compared as numbers: image 1.06.04 gives
                // 10604 and keyboard 1.05.12 gives 10512, so a flash is due. An empty keyboard
                // version means no answer and gives false. bLocalUpgrade is set before the
                // comparison, whatever its result.
                return strKb != string.Empty && Convert.ToInt32(ToVersionString(byteImage).Replace(".", "")) > Convert.ToInt32(strKb.Replace(".", ""));
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Interface][CheckLocalUpdate] Exception: " + ex.Message.ToString());
            }
            return false;
        }

        /// <summary>
        /// Flashes the firmware image into the keyboard on a worker thread, reporting through upgradeCallback.
        /// </summary>
        public void upgrade()
        {
            // Set on the calling thread before the worker starts, so a caller checking bUpdating
            // right after upgrade returns sees true.
            bUpdating = true;
            Thread thread = new Thread(() =>
            {
                int iStatus = UpgradeStatus.FAILURE;
                try
                {
                    // If Flash throws, the status stays FAILURE.
                    iStatus = Flash();
                }
                catch (Exception ex)
                {
                    OutputDebugString("[Claymore][Interface][upgrade] Exception: " + ex.Message.ToString());
                }
                bUpdating = false;
                // 100 is reported only for success; any failure reports 0 with its status code,
                // after bUpdating is cleared.
                Report(iStatus == UpgradeStatus.SUCCESSFUL ? 100 : 0, iStatus);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private int Flash()
        {
            if (!Directory.Exists(FIRMWARE_DIR))
                return UpgradeStatus.ERROR_DIR_DOES_NOT_EXIST;
            byte[] byteImage = ReadImage();
            if (byteImage == null)
                return UpgradeStatus.ERROR_FILE_DOES_NOT_EXIST;

            Protocol protocol = Protocol.getInstance();
            ProtocolInfo info;
            // From the running firmware, the keyboard is queried for its info, version page and
            // remap and then reset into the bootloader; if it is already in bootloader mode, these
            // steps are skipped.
            if (protocol.MODE_TYPE != Protocol.IAP_MODE)
            {
                if (!protocol.getInfo(ProtocolDefine.GET_INFO_IAP_FW_INFO, out info))
                    return UpgradeStatus.ERROR_GET_INFO;
                if (!protocol.getInfo(ProtocolDefine.GET_INFO_VERSION_PAGE_0, out info))
                    return UpgradeStatus.ERROR_GET_INFO_VERSION_PAGE_0;
                if (!protocol.getInfo(ProtocolDefine.GET_INFO_AP_FW_REMAP, out info))
                    return UpgradeStatus.ERROR_GET_INFO_REMAP;
                if (!protocol.reset(ProtocolDefine.RESET_TO_IAP))
                    return UpgradeStatus.ERROR_RESET_TO_IAP;
            }
            // Waits for the bootloader device to appear after the reset.
            if (!Retry(() => protocol.getHidHandle_IAP()))
                return UpgradeStatus.ERROR_UNABLE_TO_GET_DEVICE;

            if (!protocol.setTarget(ProtocolDefine.CODE_BLOCK))
                return UpgradeStatus.ERROR_SET_TARGET;
            // The target is read back and must equal CODE_BLOCK before anything is erased.
            if (!protocol.getTarget(ProtocolDefine.GET_TARGET_INDEX, out info) || BitConverter.ToInt32(info.target.byteTargetIndex, 0) != ProtocolDefine.CODE_BLOCK)
                return UpgradeStatus.ERROR_GET_TARGET;

            ProtocolInfo address = new ProtocolInfo();
            // The same address record, carrying the image length, serves the erase, the write
            // point and the checksum.
            address.addressCmd.byteLength = BitConverter.GetBytes(byteImage.Length);
            if (!protocol.addressCommand(ProtocolDefine.ERASE_FLASH, address, out info))
                return UpgradeStatus.ERROR_ERASE;

            if (!protocol.setFlashWritePoint(ProtocolDefine.SET_FLASH_WRITE_POINT, address))
                return UpgradeStatus.ERROR_SET_FLASH_WRITE_POINT;
            // The write point must read back as 0 before writing starts.
            if (!protocol.getFlashWritePoint(out info) || BitConverter.ToInt32(info.flashWritePoint.byteFlashWritePoint, 0) != 0)
                return UpgradeStatus.ERROR_GET_FLASH_WRITE_POINT;

            for (int iIndex = 0; iIndex < byteImage.Length; iIndex += WRITE_SIZE)
            {
                if (!protocol.writeToFlash(byteImage, iIndex))
                    return UpgradeStatus.ERROR_WRITE_TO_FLASH;
                // Progress is capped at 99 until the end. Example: a 1000-byte image reports 5
                // after the first write and 99 after the last, for which (988 + 52) * 100 / 1000
                // is 104.
                Report(Math.Min(99, (iIndex + WRITE_SIZE) * 100 / byteImage.Length), UpgradeStatus.INSTALLING);
            }

            // The keyboard sums the image's bytes as it holds them.
            if (!protocol.addressCommand(ProtocolDefine.GET_CHECKSUM, address, out info)
                || BitConverter.ToUInt32(info.addressCmd.byteChecksum, 0) != (uint)byteImage.Sum(b => (long)b))
                return UpgradeStatus.ERROR_GET_CHECKSUM;

            // Returns to the running firmware and waits for its device to come back.
            if (!protocol.reset(ProtocolDefine.RESET_TO_AP) || !Retry(() => protocol.getHidHandle()))
                return UpgradeStatus.ERROR_RESET_TO_AP;

            return UpgradeStatus.SUCCESSFUL;
        }

        private void Report(int iPercentage, int iUpgradeStatus)
        {
            // The delegate is copied first, so a subscriber removed on another thread between the
            // null check and the call cannot lead to a call on null.
            UpgradeCallback callback = upgradeCallback;
            if (callback != null)
            {
                callback(iPercentage, iUpgradeStatus);
            }
        }

        private bool Retry(Func<bool> action)
        {
            // Up to RETRY tries, with a 100 ms sleep after each failed try, the last one included.
            for (int i = 0; i < RETRY; i++)
            {
                if (action())
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        private byte[] ReadImage()
        {
            string strPath = Path.Combine(FIRMWARE_DIR, FIRMWARE_FILE);
            // A missing file gives null, not an exception.
            return File.Exists(strPath) ? File.ReadAllBytes(strPath) : null;
        }

        private static string ToVersionString(byte[] byteVersion)
        {
            // Minor and patch are padded to two digits so the dot-free comparison in
            // CheckLocalUpdate lines up.
            return byteVersion[0] + "." + byteVersion[1].ToString("D2") + "." + byteVersion[2].ToString("D2");
        }

        #endregion

        #region Lighting

        /// <summary>
        /// Lights the 20-key pad when it is connected.
        /// </summary>
        public bool EnableLight_20P(bool bEnable)
        {
            ProtocolInfo info;
            // If the status read fails, false is returned and the stored light flag is left
            // unchanged.
            if (!Protocol.getInstance().getConstantValue(ProtocolDefine.CONSTANT_VALUE_STATUS_20P, out info))
                return false;
            // The light is applied only when asked and the pad reports itself connected; otherwise
            // the stored flag becomes false and nothing is sent.
            m_kbInfo.bEnableLight_20P = bEnable && info.constantValue.byteConnected_20P[0] != 0;
            return m_kbInfo.bEnableLight_20P && Protocol.getInstance().applyLight_20P();
        }

        /// <summary>
        /// Switches the keyboard to profile iProfile, 0 being Default.
        /// </summary>
        public bool applyProfile(int iProfile)
        {
            m_kbInfo.profile.iProfileIndex = iProfile;
            return Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_PROFILE, m_kbInfo);
        }

        /// <summary>
        /// Chooses effect iEffect (an EffectType code, 255 for Off) with its mode data.
        /// </summary>
        public bool setEffect(int iEffect, EffectModeData[] effect)
        {
            // Convert.ToByte throws for codes outside 0 to 255.
            m_kbInfo.effectChoose.byteSelectedEffect = Convert.ToByte(iEffect);
            bool bResult = Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_EFFECT_CHOOSE, m_kbInfo);
            // Off (255), or no mode data, sends only the choice.
            if (iEffect == 255 || effect == null)
                return bResult;

            // The mode data stays in m_kbInfo after the call.
            m_kbInfo.effectModeData = effect;
            bResult &= Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_MODE_DATA, m_kbInfo);
            // Quicksand also needs its row colours, sent from the same buffer.
            if (iEffect == EffectType.QUICKSAND)
            {
                bResult &= Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_QUICKSAND_ROW_COLOR, m_kbInfo);
            }
            return bResult;
        }

        /// <summary>
        /// Wave in rainbow colours.
        /// </summary>
        public bool setRainbow()
        {
            EffectModeData[] effect = { new EffectModeData() };
            effect[0].byteSelectedEffect = EffectType.WAVE_RAINBOW;
            effect[0].byteSpeed = 58;
            effect[0].byteExt1 = 255;
            effect[0].strRandColor = "1";
            return setEffect(EffectType.WAVE_RAINBOW, effect);
        }

        /// <summary>
        /// bSwitchOff true: the keyboard leaves its custom-effect layer (the stacked record), so the
        /// effect just chosen shows, as Lighting.LoadProfile wants; false: the layer shows again.
        /// </summary>
        public bool switchCustomEffect(bool bSwitchOff)
        {
            // true selects DISABLE, false selects STATIC.
            m_kbInfo.multiColor.byteSelectedRecord = Convert.ToByte(bSwitchOff ? EnableStackRecord.DISABLE : EnableStackRecord.STATIC);
            return Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_RECORD_CHOOSE, m_kbInfo);
        }

        /// <summary>
        /// The custom-effect page's group map and each group's mode data; the keyboard then shows the custom effect.
        /// </summary>
        public bool setEffectGroup(ProtocolInfo kbInfo)
        {
            // The group map goes first; if it fails, that is folded into the result, but the mode
            // data is still sent.
            bool bResult = Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_GROUP_MAP, kbInfo);

            EffectModeData[] modeData = kbInfo.groupMap.effectModeData;
            int iCount = modeData.Length;
            // Trailing empty entries, null or 0xFF, are not sent. Example: 12 entries whose last
            // two are 0xFF give iCount 10 and two writes of 5, while 11 entries give writes of 5,
            // 5 and 1.
            while (iCount > 0 && (modeData[iCount - 1] == null || modeData[iCount - 1].byteSelectedEffect == 0xFF))
                iCount--;
            for (int iStart = 0; iStart < iCount; iStart += MODE_DATA_SIZE)
            {
                ProtocolInfo info = new ProtocolInfo();
                // Nulls inside the range are sent as new EffectModeData objects; other entries are
                // the caller's own objects.
                info.effectModeData = modeData.Skip(iStart).Take(Math.Min(MODE_DATA_SIZE, iCount - iStart)).Select(data => data ?? new EffectModeData()).ToArray();
                // The first entry of each write carries its start offset as a 16-bit value; for a
                // non-null entry this writes into the caller's groupMap data.
                info.effectModeData[0].byteIndex = BitConverter.GetBytes((short)iStart);
                bResult &= Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_MODE_DATA, info);
                // Row colours are sent for any chunk that holds a Quicksand entry.
                if (info.effectModeData.Any(data => data.byteSelectedEffect == EffectType.QUICKSAND))
                    bResult &= Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_QUICKSAND_ROW_COLOR, info);
            }

            // The keyboard is switched to the custom effect last, through m_kbInfo rather than
            // kbInfo.
            m_kbInfo.effectChoose.byteSelectedEffect = EffectType.CUSTOM_EFFECT;
            bResult &= Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_EFFECT_CHOOSE, m_kbInfo);
            return bResult;
        }

        /// <summary>
        /// The custom-effect page's per-key static colours, shown as the stacked record.
        /// </summary>
        public bool setMultiStatic(ProtocolInfo kbInfo)
        {
            // The stacked record is switched on first. The record data is sent even if that fails,
            // and both writes must succeed for true.
            bool bResult = switchCustomEffect(false);
            return Protocol.getInstance().setWritableData(ProtocolDefine.WRITABLE_DATA_RECORD_DATA, kbInfo) && bResult;
        }

        #endregion
    }
}
