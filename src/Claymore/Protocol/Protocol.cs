/*
 * Talks to a USB HID device with keys, LEDs and profiles through a native DLL that is loaded at
 * runtime. LoadClaymoreLibraryAP binds the DLL's exports to delegates and opens the device. It
 * then registers InterruptTransfer_Read_CBFunc as the read callback on a separate thread. Each
 * command method builds a 64-byte report with a command byte at offset 0 and a subcommand at
 * offset 1, sends it with m_InterruptTransfer_Write and, in most cases, polls its own bool every
 * 10 ms for up to 3000 ms. The callback matches replies on their first two bytes, parses the
 * payload into the shared m_kbInfo or m_iKeyLog and sets that bool, after which the waiting method
 * returns the parsed data. Each reply overwrites the shared fields, so commands are issued one at
 * a time, and LoadClaymoreLibraryAP must run before any of them.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Claymore
{
    /// <summary>
    /// HID Protocol 物件（Singleton）
    /// </summary>
    public class Protocol
    {
        #region 資料成員

        /// <summary>
        /// Delegate function for HID DLL definition.
        /// </summary>
        private delegate bool CloseHidHandleDelegate();
        /// <summary>
        /// Signatures of the DLL exports. LoadClaymoreLibraryAP binds each one from a pointer
        /// returned by GetProcAddress, so parameter and return types must match the native
        /// functions exactly.
        /// </summary>
        private delegate bool GetHidHandleDelegate(int iVid, int iPid, int iUsage, int iUsagePage);
        private delegate bool InterruptTransferDelegate_Write(byte[] byteOut, int nLength);
        private delegate bool InterruptTransferDelegate_Read(byte[] byteIn, int nLength);
        /// <summary>
        /// Shape of the native read callback: the DLL passes a pointer to nLength received bytes,
        /// which InterruptTransfer_Read_CBFunc copies into a managed array before parsing.
        /// </summary>
        private delegate void InterruptTransferDelegate_Read_CBfunc(System.IntPtr pByteIn, int nLength);
        /// <summary>
        /// The callback is marshalled as a plain function pointer, so the managed delegate behind
        /// it has to stay referenced for as long as the DLL may call it.
        /// </summary>
        private delegate bool SetInterruptTransferReadEventDelegate(int nLength, [MarshalAs(UnmanagedType.FunctionPtr)]InterruptTransferDelegate_Read_CBfunc CallBackFun);

        /// <summary>
        /// Delegate variables for HID DLL interface.
        /// </summary>
        private GetHidHandleDelegate m_GetHidHandle;
        private InterruptTransferDelegate_Write m_InterruptTransfer_Write;
        private InterruptTransferDelegate_Read m_InterruptTransfer_Read;
        private CloseHidHandleDelegate m_CloseHidHandle;
        private SetInterruptTransferReadEventDelegate m_SetInterruptTransferReadEvent;
        /// <summary>
        /// Held in a field rather than a local, so the delegate handed to
        /// SetInterruptTransferReadEvent stays reachable and is not garbage-collected while native
        /// code still holds its pointer.
        /// </summary>
        private InterruptTransferDelegate_Read_CBfunc m_InterruptTransfer_Read_CBfunc;

        /// <summary>
        /// Identifiers passed to the DLL's GetHidHandle. PID is used for AP mode and PID_IAP for
        /// IAP mode; VID, USAGE and USAGEPAGE are the same for both.
        /// </summary>
        private const int VID = 0x0B05;
        private const int PID = 0x184D;
        private const int PID_IAP = 0x1821;
        private const int USAGE = 0x01;
        private const int USAGEPAGE = 0xFF00;

        /// <summary>
        /// Result slot written by the *_CBFunc parsers and read by the waiting command method. Each
        /// parser assigns a new ProtocolInfo, so an object a caller already received is not altered
        /// by later replies.
        /// </summary>
        private ProtocolInfo m_kbInfo;
        /// <summary>
        /// Optional input given to getWritableData. It is kept here because the 0x29 parser sizes
        /// the menu order array from its constantValue.byteSizeLedEffectMenuOrder.
        /// </summary>
        private ProtocolInfo m_kbInfoIn;

        //資料封包
        private bool m_bGetInfo = false;
        /// <summary>
        /// Completion flags: a command method clears its flag, sends, then waits; the callback sets
        /// the flag only after the matching reply has been parsed.
        /// </summary>
        private bool m_bGetConstantValue = false;
        private bool m_bGetTarget = false;
        private bool m_bSetTarget = false;
        private bool m_bEnableRemoteControl = false;
        private bool m_bSetWritableData = false;
        private bool m_bGetWritableData = false;
        private bool m_bSetLED = false;
        private bool m_bAddressCommand = false;
        private bool m_bSetFlashWritePoint = false;
        private bool m_bGetFlashWritePoint = false;
        private bool m_bWriteToFlash = false;
        private bool m_bExecuteMacroFlash = false;
        private bool m_bExecuteProfileFlashCmd = false;
        private bool m_bGetKeyLog = false;
        //200P
        private bool m_bApplyLight_20P = false;
        /// <summary>
        /// Set by the 0x43,0x00 reply that acknowledges setKeyEvent.
        /// </summary>
        private bool m_bSetKeyEvent = false;
        /// <summary>
        /// Tracks the latest state of the KEY_CODE[8, 5] key, taken from 0x43,0x01 key events.
        /// While it is set, some key presses select a profile in the UI.
        /// </summary>
        private bool m_bFnKey = false;
        //
        private int m_iGetInfoType = 0;
        /// <summary>
        /// Set to AP_MODE or IAP_MODE by the loading and handle-opening methods. Until one of them
        /// runs it holds 0, the same value as IAP_MODE.
        /// </summary>
        public int MODE_TYPE;
        private const int COL = 0x10;
        private const int ROW = 0x08;
        /// <summary>
        /// Filled with 24 values by getKeyLog_CBFunc and handed out by getKeyLog.
        /// </summary>
        private int[] m_iKeyLog;
        /// <summary>
        /// Backing field for getInstance; Destroy sets it back to null.
        /// </summary>
        private static Protocol m_instance = null;
        private byte[] m_byteGetLightInfo_20P;
        /// <summary>
        /// Polling limits in milliseconds. A wait loop sleeps WAIT_TIME per pass and stops once the
        /// summed sleeps reach TIME_OUT, so it makes at most 300 passes; time is counted from the
        /// sleeps, not from a clock.
        /// </summary>
        private const int TIME_OUT = 3000;
        private const int WAIT_TIME = 10;
        /// <summary>
        /// Values stored in MODE_TYPE.
        /// </summary>
        public const int AP_MODE = 1, IAP_MODE = 0, UNKNOWN_MODE = -1;

        /// <summary>
        /// Win32 imports: OutputDebugString carries the timeout and exception messages, while
        /// LoadLibrary, GetProcAddress and FreeLibrary load the HID DLL, resolve its exports and
        /// unload it.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string message);
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);
        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);
        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
        /// <summary>
        /// INI-file read and write functions imported from kernel32 with Unicode strings.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(
        string section,
        string key,
        string def,
        StringBuilder retVal,
        int size,
        string filePath);

        /// <summary>
        /// Module handle from LoadLibrary. freeHidLibrary releases it, and LoadClaymoreLibraryAP
        /// releases it again before each reload.
        /// </summary>
        private IntPtr m_handle = IntPtr.Zero;
        //HID DLL PATH IAP or AP MODE
        private string m_strDllPath = "";
        #endregion
        #region 函式

        /// <summary>
        /// Creates the shared instance lazily on the first call. After Destroy clears it, the next
        /// call builds a fresh object whose delegates stay unbound until LoadClaymoreLibraryAP runs
        /// on it.
        /// </summary>
        public static Protocol getInstance()
        {
            if (m_instance == null)
                m_instance = new Protocol();
            return m_instance;
        }
        /// <summary>
        /// 銷毀物件
        /// </summary>
        public void Destroy()
        {
            // Only the static reference is dropped. The device handle, the loaded module and the
            // callback registration are released by closeHidHandle and freeHidLibrary, not here.
            m_instance = null;
        }
        #region Constructor / Deconstructor
        public Protocol()
        {
        }
        #endregion

        /// <summary>
        /// 使用AP模式的HID DLL
        /// </summary>
        public void LoadClaymoreLibraryAP()
        {
            // Marks AP mode, then releases any module loaded by an earlier call before loading
            // again.
            MODE_TYPE = AP_MODE;
            FreeLibrary(m_handle);
            // The DLL is loaded by file name, so Windows searches its usual DLL paths. If loading
            // or a GetProcAddress lookup returns zero, GetDelegateForFunctionPointer throws on
            // that pointer.
            m_handle = LoadLibrary("ClaymoreProtocol.dll");
            IntPtr intptrGetHidHandle = GetProcAddress(m_handle, "GetHidHandle");
            m_GetHidHandle = (GetHidHandleDelegate)Marshal.GetDelegateForFunctionPointer(intptrGetHidHandle, typeof(GetHidHandleDelegate));
            IntPtr intptrInterruptTransfer_Write = GetProcAddress(m_handle, "InterruptTransfer_Write");
            m_InterruptTransfer_Write = (InterruptTransferDelegate_Write)Marshal.GetDelegateForFunctionPointer(intptrInterruptTransfer_Write, typeof(InterruptTransferDelegate_Write));
            IntPtr intptrInterruptTransfer_Read = GetProcAddress(m_handle, "InterruptTransfer_Read");
            m_InterruptTransfer_Read = (InterruptTransferDelegate_Read)Marshal.GetDelegateForFunctionPointer(intptrInterruptTransfer_Read, typeof(InterruptTransferDelegate_Read));
            IntPtr intptrCloseHidHandle = GetProcAddress(m_handle, "CloseHidHandle");
            m_CloseHidHandle = (CloseHidHandleDelegate)Marshal.GetDelegateForFunctionPointer(intptrCloseHidHandle, typeof(CloseHidHandleDelegate));
            IntPtr intptrSetInterruptTransferReadEvent = GetProcAddress(m_handle, "SetInterruptTransferReadEvent");
            m_SetInterruptTransferReadEvent = (SetInterruptTransferReadEventDelegate)Marshal.GetDelegateForFunctionPointer(intptrSetInterruptTransferReadEvent, typeof(SetInterruptTransferReadEventDelegate));
            // Callback delegate stored in a field before it is registered, so it outlives this
            // method.
            m_InterruptTransfer_Read_CBfunc = new InterruptTransferDelegate_Read_CBfunc(InterruptTransfer_Read_CBFunc);

            // Opens the device with the AP-mode product ID. A caller that needs to know whether
            // the device opened can call getHidHandle, which returns the DLL's bool.
            m_GetHidHandle(VID, PID, USAGE, USAGEPAGE);

            //for CB function
            Thread SetInterruptInCBThread = new Thread(new ThreadStart(InterruptInCBFuncThread));
            // Registration runs on its own thread, so this method returns without waiting for
            // SetInterruptTransferReadEvent.
            SetInterruptInCBThread.Start();

        }
        /// <summary>
        /// InterruptIn call back thread function
        /// </summary>
        private void InterruptInCBFuncThread()
        {
            // Registers the callback for 0x40-byte (64-byte) input reports. From then on, every
            // device reply reaches InterruptTransfer_Read_CBFunc instead of a blocking read.
            m_SetInterruptTransferReadEvent(0x40, m_InterruptTransfer_Read_CBfunc);
        }
        /// <summary>
        /// InterruptIn callback function
        /// </summary>
        private void InterruptTransfer_Read_CBFunc(IntPtr pByteIn, int nLength)
        {
            // Exceptions during parsing are swallowed by the empty catch; examples are a short
            // buffer, a missing table entry or a null m_kbInfoIn. Each completion flag is set
            // after its parser returns, so in that case the waiting method ends by timeout.
            try
            {
                // Copies the unmanaged bytes into a managed array so that the parsers and the
                // queued UI work index managed memory only.
                byte[] byteReadBuf = new byte[nLength];
                Marshal.Copy(pByteIn, byteReadBuf, 0, nLength);

                // Branches are tested in order on byte 0 (the command) and byte 1 (the
                // subcommand). For 0x12, getInfo(0x02) is accepted only because m_iGetInfoType
                // equals 0x02 while that request is pending.
                if (byteReadBuf[0] == 0x12 && (byteReadBuf[1] == 0x01 || byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x20 || byteReadBuf[1] == m_iGetInfoType))
                {
                    getInfo_CBFunc(byteReadBuf[1], byteReadBuf);
                    m_bGetInfo = true;
                }
                else if (byteReadBuf[0] == 0x40 && byteReadBuf[1] == 0x92)
                {
                    // Reply to applyLight_20P; no payload is read.
                    m_bApplyLight_20P = true;
                }
                else if (byteReadBuf[0] == 0x40 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x20 || byteReadBuf[1] == 0x60 || byteReadBuf[1] == 0x61 || byteReadBuf[1] == 0x62 || byteReadBuf[1] == 0x63))
                {
                    // 0x40 replies with subcommand 0x00, 0x20 or 0x60–0x63 are parsed for
                    // getConstantValue. A 0x40,0x92 reply was already taken by the applyLight_20P
                    // branch above.
                    getConstantValue_CBFunc(byteReadBuf[1], byteReadBuf);
                    m_bGetConstantValue = true;
                }
                else if (byteReadBuf[0] == 0x10 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x02))
                {
                    // 0x10 with 0x00 or 0x02 carries target data to parse. The 0x10,0x01 reply
                    // below is only the setTarget acknowledgement.
                    getTarget_CBFunc(byteReadBuf[1], byteReadBuf);
                    m_bGetTarget = true;
                }
                else if (byteReadBuf[0] == 0x10 && byteReadBuf[1] == 0x01)
                {
                    m_bSetTarget = true;
                }
                else if (byteReadBuf[0] == 0x41 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x01 || byteReadBuf[1] == 0x02 || byteReadBuf[1] == 0x03 || byteReadBuf[1] == 0x80))
                {
                    // Acknowledgement for enableRemoteControl with subcommand 0x00–0x03 or 0x80.
                    m_bEnableRemoteControl = true;
                }
                else if (byteReadBuf[0] == 0x51 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x10 || byteReadBuf[1] == 0x18 || byteReadBuf[1] == 0x19 || byteReadBuf[1] == 0x28 || byteReadBuf[1] == 0x2C || byteReadBuf[1] == 0xA0 || byteReadBuf[1] == 0x30 || byteReadBuf[1] == 0xA8 || byteReadBuf[1] == 0x20 || byteReadBuf[1] == 0x29 || byteReadBuf[1] == 0x91 || byteReadBuf[1] == 0x90 || byteReadBuf[1] == 0x02))
                {
                    // Acknowledgement for setWritableData. The 0x52 branch uses the same
                    // subcommand list, so a subcommand missing from the list leaves the sender
                    // waiting until timeout.
                    m_bSetWritableData = true;
                }
                else if (byteReadBuf[0] == 0x52 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x10 || byteReadBuf[1] == 0x18 || byteReadBuf[1] == 0x19 || byteReadBuf[1] == 0x28 || byteReadBuf[1] == 0x2C || byteReadBuf[1] == 0xA0 || byteReadBuf[1] == 0x30 || byteReadBuf[1] == 0xA8 || byteReadBuf[1] == 0x20 || byteReadBuf[1] == 0x29 || byteReadBuf[1] == 0x91 || byteReadBuf[1] == 0x90 || byteReadBuf[1] == 0x02))
                {
                    // 0x52 replies carry data read back for getWritableData; they are parsed
                    // before the flag is set.
                    getWritableData_CBFunc(byteReadBuf[1], byteReadBuf);
                    m_bGetWritableData = true;
                }
                else if (byteReadBuf[0] == 0xC0 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x01 || byteReadBuf[1] == 0x02 || byteReadBuf[1] == 0xF0))
                {
                    // Acknowledgement for setLED subcommands 0x00, 0x01, 0x02 and 0xF0.
                    m_bSetLED = true;
                }
                else if (byteReadBuf[0] == 0x1D && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x01))
                {
                    // Reply to addressCommand. Only subcommand 0x01 carries a checksum, but a 0x00
                    // reply also ends the wait.
                    addressCommand_CBFunc(byteReadBuf[1], byteReadBuf);
                    m_bAddressCommand = true;
                }
                else if (byteReadBuf[0] == 0x1E && byteReadBuf[1] == 0x01)
                {
                    // Command 0x1E is shared: byte 1 tells a setFlashWritePoint acknowledgement
                    // (0x01) from a getFlashWritePoint read-back (0x00).
                    m_bSetFlashWritePoint = true;
                }
                else if (byteReadBuf[0] == 0x1E && byteReadBuf[1] == 0x00)
                {
                    getFlashWritePoint_CBFunc(byteReadBuf[1], byteReadBuf);
                    m_bGetFlashWritePoint = true;
                }
                else if (byteReadBuf[0] == 0x1F && byteReadBuf[1] == 0x34)
                {
                    // Acknowledgement for one writeToFlash chunk.
                    m_bWriteToFlash = true;
                }
                else if (byteReadBuf[0] == 0x53 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x01 || byteReadBuf[1] == 0x10 || byteReadBuf[1] == 0x11 || byteReadBuf[1] == 0xFF))
                {
                    // Acknowledgement for executeMacroFlash with subcommand 0x00, 0x01, 0x10, 0x11
                    // or 0xFF.
                    m_bExecuteMacroFlash = true;
                }
                else if (byteReadBuf[0] == 0x50 && (byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x10 || byteReadBuf[1] == 0x20 || byteReadBuf[1] == 0x55 || byteReadBuf[1] == 0x00 || byteReadBuf[1] == 0x01))
                {
                    // Acknowledgement for executeProfileFlashCmd.
                    m_bExecuteProfileFlashCmd = true;
                }
                else if (byteReadBuf[0] == 0x43 && byteReadBuf[1] >= 0x80 && byteReadBuf[1] <= 0x9F)
                {
                    // 0x43 replies are split by byte 1. The range 0x80–0x9F carries a key log for
                    // getKeyLog. 0x00 acknowledges setKeyEvent, and 0x01 is a key event from the
                    // device; both are handled below.
                    getKeyLog_CBFunc(byteReadBuf[1], byteReadBuf);
                    m_bGetKeyLog = true;
                }
                else if (byteReadBuf[0] == 0x43 && byteReadBuf[1] == 0x00)
                {
                    // Acknowledgement for setKeyEvent, whose request leaves byte 1 at 0x00.
                    m_bSetKeyEvent = true;
                }
                else if (byteReadBuf[0] == 0x43 && byteReadBuf[1] == 0x01)
                {
                    // Key event: byte 4 is widened to a 16-bit value and wrapped in a 16-entry
                    // BitArray. Its bit string is cut into a 3-character slice at position 13
                    // (iMDL) and a 5-character slice at position 8 (iKST). Each slice is
                    // left-padded with zeros to 8 characters and converted through Tools.GetBytes,
                    // and the pair indexes KEY_CODE as [iKST, iMDL].
                    byte[] byteBuff = BitConverter.GetBytes((short)byteReadBuf[4]);
                    BitArray bits = new BitArray(byteBuff);
                    int iMDL = Convert.ToInt32(Tools.getInstance().GetBytes("00000" + Tools.getInstance().ToBitString(bits).Substring(bits.Count - 3, 3))[0]);
                    int iKST = Convert.ToInt32(Tools.getInstance().GetBytes("000" + Tools.getInstance().ToBitString(bits).Substring(bits.Count - 8, 5))[0]);
                    int iKeyCode = KeyTable.KEY_CODE[iKST, iMDL];

                    byteBuff = BitConverter.GetBytes((short)byteReadBuf[5]);
                    bits = new BitArray(byteBuff);
                    // Byte 5 goes through the same bit-string step, and the one character at
                    // position 8 becomes iKeyState. The checks below act only when it is 1.
                    int iKeyState = Convert.ToInt32(Tools.getInstance().ToBitString(bits).Substring(bits.Count - 8, 1));

                    // Only KEY_CODE[8, 5] updates m_bFnKey: state 1 sets it and any other state
                    // clears it, so the flag follows the latest event for that key.
                    if (iKeyCode == KeyTable.KEY_CODE[8, 5])
                    {
                        if (iKeyState == 1)
                        {
                            m_bFnKey = true;
                        }
                        else
                        {
                            m_bFnKey = false;
                        }
                    }

                    // The UI change is queued to the thread pool and then posted to MainPage's
                    // Dispatcher, so the callback returns without waiting on the UI thread.
                    // iKeyCode and iKeyState are captured as locals, but m_bFnKey is read only
                    // when the posted action runs.
                    ThreadPool.QueueUserWorkItem((o) =>
                    {
                        MainPage.getInstance().Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // With state 1 and m_bFnKey set, six keys pick a row in lvProfileOnKb:
                            // KEY_CODE[0,6] → 0, [0,7] → 1, [1,1] → 2, [2,1] → 3, [3,1] → 4 and
                            // [4,1] → 5. Any other key changes nothing.
                            if (iKeyCode == KeyTable.KEY_CODE[0, 6] && iKeyState == 1 && m_bFnKey)
                            {
                                MainPage.getInstance().lvProfileOnKb.SelectedIndex = 0;
                            }
                            else if (iKeyCode == KeyTable.KEY_CODE[0, 7] && iKeyState == 1 && m_bFnKey)
                            {
                                MainPage.getInstance().lvProfileOnKb.SelectedIndex = 1;
                            }
                            else if (iKeyCode == KeyTable.KEY_CODE[1, 1] && iKeyState == 1 && m_bFnKey)
                            {
                                MainPage.getInstance().lvProfileOnKb.SelectedIndex = 2;
                            }
                            else if (iKeyCode == KeyTable.KEY_CODE[2, 1] && iKeyState == 1 && m_bFnKey)
                            {
                                MainPage.getInstance().lvProfileOnKb.SelectedIndex = 3;
                            }
                            else if (iKeyCode == KeyTable.KEY_CODE[3, 1] && iKeyState == 1 && m_bFnKey)
                            {
                                MainPage.getInstance().lvProfileOnKb.SelectedIndex = 4;
                            }
                            else if (iKeyCode == KeyTable.KEY_CODE[4, 1] && iKeyState == 1 && m_bFnKey)
                            {
                                MainPage.getInstance().lvProfileOnKb.SelectedIndex = 5;
                            }
                        }));
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 取得HID Device路徑
        /// </summary>
        /// <returns></returns>
        public string getDllPath()
        {
            return m_strDllPath;
        }

        /// <summary>
        /// 取得HID Device Handle直到成功
        /// </summary>
        /// <returns></returns>
        public bool getHidHandle()
        {
            // Records AP mode, then opens the device with the AP product ID. This requires
            // LoadClaymoreLibraryAP to have bound m_GetHidHandle first.
            MODE_TYPE = AP_MODE;
            return getHidHandle(VID, PID, USAGE, USAGEPAGE);
        }

        //IAP Mode
        public bool getHidHandle_IAP()
        {
            // Same as getHidHandle, but with PID_IAP for a device running in IAP mode.
            MODE_TYPE = IAP_MODE;
            return getHidHandle(VID, PID_IAP, USAGE, USAGEPAGE);
        }

        /// <summary>
        /// 關閉HID Device Handle
        /// </summary>
        /// <returns></returns>
        public void closeHidHandle()
        {
            // Calls the DLL's CloseHidHandle. The loaded module and the callback registration stay
            // in place.
            m_CloseHidHandle();
        }

        /// <summary>
        /// 取消HID Device DLL載入
        /// </summary>
        /// <returns></returns>
        public void freeHidLibrary()
        {
            // Unloads the module. The bound delegates then point into unloaded code, so no DLL
            // call may be made afterwards until LoadClaymoreLibraryAP loads it again.
            FreeLibrary(m_handle);
        }

        /// <summary>
        /// 取得HID裝置Handle
        /// </summary>
        /// <param name="iVid">Vendor ID</param>
        /// <param name="iPid">Product ID</param>
        /// <param name="iUsage">Usage</param>
        /// <param name="iUsagePage">Usage Page</param>
        /// <returns></returns>
        public bool getHidHandle(int iVid, int iPid, int iUsage, int iUsagePage)
        {
            // Pass-through to the DLL; its bool is returned unchanged.
            return m_GetHidHandle(iVid, iPid, iUsage, iUsagePage);
        }
        #region 產品韌體資訊
        /// <summary>
        /// InterruptIn Packet Sequence 0x12,iType
        /// iType 0x01:回傳第1-59 bytes
        /// iType 0x00:回傳第0-63 Byte
        /// </summary>
        /// <param name="iType"></param>
        /// <param name="byteIn"></param>
        private void getInfo_CBFunc(int iType, byte[] byteIn)
        {
            // A new ProtocolInfo is made for each reply, so only the fields for this subcommand
            // are filled and everything else keeps ProtocolInfo's defaults.
            m_kbInfo = new ProtocolInfo();

            if (iType == 0x00)
            {
                // Subcommand 0x00 layout: 0x08–0x17 (16 bytes) hardware setup, 0x18–0x19 layout,
                // 0x24–0x25 flash page size, 0x26–0x27 AP pages and 0x28–0x29 update data size.
                // For example, byteIn[0x26] lands in byteApPages[0].
                for (int i = 0x08; i < 0x18; i++)
                {
                    m_kbInfo.fwInfo.byteHwSetup[i - 0x08] = byteIn[i];
                }

                for (int i = 0x18; i < 0x1A; i++)
                {
                    m_kbInfo.fwInfo.byteLayout[i - 0x18] = byteIn[i];
                }

                for (int i = 0x24; i < 0x26; i++)
                {
                    m_kbInfo.fwInfo.byteFlashPageSize[i - 0x24] = byteIn[i];
                }

                for (int i = 0x26; i < 0x28; i++)
                {
                    m_kbInfo.fwInfo.byteApPages[i - 0x26] = byteIn[i];
                }

                //更新韌體大小(單位為bit) 
                //注意: Bootloader最大值為 x3FFF
                //      Application 最大值為 x5FFF
                for (int i = 0x28; i < 0x2A; i++)
                {
                    m_kbInfo.fwInfo.byteVerDataSize[i - 0x28] = byteIn[i];
                }
            }
            else if (iType == 0x01)
            {
                // Subcommand 0x01 supplies two bytes from 0x06–0x07.
                for (int i = 0x06; i < 0x08; i++)
                {
                    m_kbInfo.fwInfo.byteApFwInfo[i - 0x06] = byteIn[i];
                }
            }
            else if (iType == 0x02)
            {
                //0x80   : Flash區塊可以寫入AP韌體
                //0x40   : Flash區塊可以寫入BL 韌體
                //0x00   : Flash區塊是空的
                //其他為錯誤狀態0xFF 
                m_kbInfo.fwInfo.iMode = byteIn[0x04];
            }
            else if (iType == 0x20)
            {
                // Subcommand 0x20 copies the 60 bytes from 0x04 through 0x3F into
                // byteVersionPage0[0..59].
                for (int i = 0x04; i < 0x40; i++)
                {
                    m_kbInfo.fwInfo.byteVersionPage0[i - 0x04] = byteIn[i];
                }
            }
            else
            {
                // Any other subcommand, such as 0xA0 or 0x21 accepted through m_iGetInfoType,
                // fills release and def from 0x06–0x07. It also takes four version bytes from 0x08
                // and two size bytes from 0x3E, the last two bytes of the report.
                m_kbInfo.fwInfo.byteRelease = byteIn[0x06];
                m_kbInfo.fwInfo.byteDef = byteIn[0x07];
                Array.Copy(byteIn, 0x08, m_kbInfo.fwInfo.byteVersion, 0, 4);
                Array.Copy(byteIn, 0x3E, m_kbInfo.fwInfo.byteSizeThisPage, 0, 2);
            }
        }

        /// <summary>
        /// InterruptOut 
        /// Packet Sequence:
        /// 0x12,iType
        /// 
        /// iType:
        ///  0x00: 韌體資訊 1/4
        ///  0xA0: 韌體資訊 1/4
        ///  0x01: 韌體資訊 2/4
        ///  0x20: 韌體資訊 3/4
        ///  0x21: 韌體資訊 4/4
        /// </summary>
        public bool getInfo(int iType, out ProtocolInfo kbInfo)
        {
            // m_iGetInfoType is set before the write so that the callback accepts a 0x12 reply
            // carrying this subcommand.
            m_iGetInfoType = 0;
            m_bGetInfo = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x12;
            byteSend[1] = Convert.ToByte(iType);
            m_iGetInfoType = iType;
            // A failed write does not return early here; the wait below still runs.
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

            int timeCount = 0;
            // On timeout the out value is null and false is returned. Otherwise m_kbInfo from the
            // parser is handed out together with the write's result.
            while (!m_bGetInfo)
            {
                if (timeCount >= TIME_OUT)
                {
                    kbInfo = null;
                    OutputDebugString("[Claymore][getInfo] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }
            kbInfo = m_kbInfo;

            return bResult;
        }
        #endregion
        #region 重置功能
        /// <summary>
        /// 重置功能 (0x11)
        /// 0: 硬體設定重置後
        /// 1: 重置所有設定
        /// 2: 重置韌體更新狀態
        /// 3: 重置所有設備工作狀態，比如舊的LED，Timer計數
        /// 4: 重置到IAP模式
        /// 0xff: reboot
        /// </summary>
        /// <param name="iType"></param>
        /// <returns></returns>
        public bool reset(int iType)
        {
            // The callback has no branch for command 0x11, and this method does not wait; it
            // returns only whether the write succeeded.
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x11;
            byteSend[1] = Convert.ToByte(iType);

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            return bResult;
        }
        #endregion
        #region 取得靶機資訊(中上下)
        private void getTarget_CBFunc(int iType, byte[] byteIn)
        {
            // Subcommand 0x00 fills byteTargetIndex and 0x02 fills byteMaxTargetIndex, each from
            // the four bytes at 0x04–0x07.
            m_kbInfo = new ProtocolInfo();
            if (iType == 0x00)
            {
                for (int iTargetIndex = 0x04; iTargetIndex < 0x08; iTargetIndex++)
                {
                    m_kbInfo.target.byteTargetIndex[iTargetIndex - 0x04] = byteIn[iTargetIndex];
                }
            }
            else if (iType == 0x02)
            {
                for (int iMaxTargetIndex = 0x04; iMaxTargetIndex < 0x08; iMaxTargetIndex++)
                {
                    m_kbInfo.target.byteMaxTargetIndex[iMaxTargetIndex - 0x04] = byteIn[iMaxTargetIndex];
                }
            }
        }


        public bool applyLight_20P()
        {
            // Sends 0x40,0x92 with no payload and waits for the same pair in reply. A failed write
            // returns false without waiting.
            m_bApplyLight_20P = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x40;
            byteSend[1] = 0x92;

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            int timeCount = 0;
            while (!m_bApplyLight_20P)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][applyLight_20P] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }



            return bResult;
        }

        public bool getTarget(int iType, out ProtocolInfo kbInfo)
        {
            m_bGetTarget = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            try
            {
                byteSend[0] = 0x10;
                byteSend[1] = Convert.ToByte(iType);

                // The write result is not checked before the wait, unlike in setTarget.
                bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

                int timeCount = 0;
                while (!m_bGetTarget)
                {
                    if (timeCount >= TIME_OUT)
                    {
                        kbInfo = null;
                        OutputDebugString("[Claymore][getTarget] TIME OUT");
                        return false;
                    }
                    Thread.Sleep(WAIT_TIME);
                    timeCount += WAIT_TIME;
                }
            }
            catch (Exception ex)
            {
                // After an exception is logged, execution falls through and returns m_kbInfo and
                // bResult as they stand.
                OutputDebugString("[getTarget] Exception: " + ex.Message.ToString());
            }
            kbInfo = m_kbInfo;
            return bResult;
        }
        public bool setTarget(int iTargetIndex)
        {
            m_bSetTarget = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            try
            {
                byteSend[0] = 0x10;
                byteSend[1] = 0x01;
                // BitConverter yields the int in machine byte order, little-endian on x86/x64. For
                // example, 258 becomes 02 01 00 00 at 0x04–0x07.
                byte[] byteIndexTemp = BitConverter.GetBytes(iTargetIndex);
                for (int i = 0x04; i < 0x08; i++)
                {
                    byteSend[i] = byteIndexTemp[i - 0x04];
                }

                bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
                // A failed write returns at once without waiting.
                if (!bResult)
                    return bResult;
                int timeCount = 0;
                while (!m_bSetTarget)
                {
                    if (timeCount >= TIME_OUT)
                    {
                        OutputDebugString("[Claymore][setTarget] TIME OUT");
                        return false;
                    }
                    Thread.Sleep(WAIT_TIME);
                    timeCount += WAIT_TIME;
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[setTarget] Exception: " + ex.Message.ToString());
            }

            return bResult;
        }
        #endregion

        #region 遠端控制(遠端用)
        public bool enableRemoteControl(int iType)
        {
            m_bEnableRemoteControl = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x41;
            // Only the subcommand is sent. The callback treats 0x00–0x03 and 0x80 as the reply, so
            // any other value waits until timeout.
            byteSend[1] = Convert.ToByte(iType);

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            int timeCount = 0;
            while (!m_bEnableRemoteControl)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][enableRemoteControl] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }


            return bResult;
        }
        #endregion

        #region 取得設備常數 0x40
        private void getConstantValue_CBFunc(int iType, byte[] byteIn)
        {
            // Subcommand 0x00 reads four protocol-version bytes from 0x04–0x07.
            m_kbInfo = new ProtocolInfo();
            if (iType == 0x00)
            {
                for (int iProtocolVersion = 0x04; iProtocolVersion < 0x08; iProtocolVersion++)
                {
                    m_kbInfo.constantValue.byteProtocolVersion[iProtocolVersion - 0x04] = byteIn[iProtocolVersion];
                }
            }
            else if (iType == 0x20)
            {
                // 0x20 reports six one-byte sizes at 0x04–0x09, in order: profiles, macros per
                // profile, LED effect groups, effect modes, menu order and LED records.
                // byteSizeLedEffectMenuOrder is what getWritableData(0x29) later needs through
                // kbInfoIn.
                m_kbInfo.constantValue.byteSizeProfile = byteIn[0x04];

                m_kbInfo.constantValue.byteSizeMacroEachProfile = byteIn[0x05];

                m_kbInfo.constantValue.byteSizeLedEffectGroup = byteIn[0x06];


                m_kbInfo.constantValue.byteSizeLedEffectMode = byteIn[0x07];


                m_kbInfo.constantValue.byteSizeLedEffectMenuOrder = byteIn[0x08];


                m_kbInfo.constantValue.byteSizeLedRecords = byteIn[0x09];
            }
            else if (iType == 0x60)
            {
                // 0x60 supplies two bytes from 0x04–0x05.
                m_kbInfo.constantValue.byteConnected_20P[0] = byteIn[0x04];
                m_kbInfo.constantValue.byteConnected_20P[1] = byteIn[0x05];
            }
            else if (iType == 0x61)
            {

                // 0x61 completes with an empty ProtocolInfo.
                return;
            }
            else if (iType == 0x63)
            {
                // 0x63 reads the current profile and effect indices from 0x08 and 0x09.
                m_kbInfo.constantValue.workState.iProfileIndex = byteIn[0x08];
                m_kbInfo.constantValue.workState.iEffectIndex = byteIn[0x09];
            }
            else if (iType == 0x62)
            {
                //取得原始按鍵位元資訊
                byte[] byteKeyState = new byte[16];
                // 0x62: the 16 bytes at 0x04–0x13 are treated as key bitmaps, one byte per column
                // index.
                Array.Copy(byteIn, 0x04, byteKeyState, 0, 0x10);

                //取得按鍵名稱
                for (int i = 0; i < byteKeyState.Length; i++)
                {
                    // Convert.ToString(b, 2) drops leading zeros; the check below prefixes one '0'
                    // when the text is shorter than 8 characters.
                    string strBit = Convert.ToString(byteKeyState[i], 2);
                    //補齊8位
                    if (strBit.Length < 8)
                    {
                        strBit = "0" + strBit;
                    }

                    //由大到小找出現0的位置
                    for (int j = strBit.Length - 1; j >= 0; j--)
                    {
                        if (strBit[j] == '0')
                        {
                            m_kbInfo.constantValue.keyState.iCol = i;
                            m_kbInfo.constantValue.keyState.iRow = -(j - (strBit.Length - 1));
                            // iCol and iRow index KEY_NAME and KEY_CODE as [column, row].
                            m_kbInfo.constantValue.keyState.strKeyName = KeyTable.KEY_NAME[m_kbInfo.constantValue.keyState.iCol, m_kbInfo.constantValue.keyState.iRow];
                            m_kbInfo.constantValue.keyState.iKeyCode = KeyTable.KEY_CODE[m_kbInfo.constantValue.keyState.iCol, m_kbInfo.constantValue.keyState.iRow];
                            return;
                        }
                    }
                }
            }

        }
        public bool getConstantValue(int iType, out ProtocolInfo kbInfo)
        {
            // The write result is not checked before waiting. The reply must carry a subcommand
            // the callback accepts for 0x40: 0x00, 0x20 or 0x60–0x63.
            m_bGetConstantValue = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x40;
            byteSend[1] = Convert.ToByte(iType);

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

            int timeCount = 0;
            while (!m_bGetConstantValue)
            {
                if (timeCount >= TIME_OUT)
                {
                    kbInfo = null;
                    OutputDebugString("[Claymore][getConstantValue] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }
            kbInfo = m_kbInfo;
            return bResult;
        }
        #endregion 
        #region 寫入可寫入設定參數 0x51
        /// <summary>
        /// 寫入可寫入設定參數 0x51
        /// </summary>
        /// <param name="iType"></param>
        /// <param name="kbInfo"></param>
        /// <returns></returns>
        public bool setWritableData(int iType, ProtocolInfo kbInfo)
        {
            // The 0xA0 and 0xA8 branches run their own send-and-wait loops and return from inside
            // the branch, skipping the common send at the end; every other type uses that common
            // send.
            int timeCount = 0;
            m_bSetWritableData = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x51;
            byteSend[1] = Convert.ToByte(iType);
            // 0x00 writes the profile index at 0x04.
            if (iType == 0x00)
            {
                byteSend[0x04] = Convert.ToByte(kbInfo.profile.iProfileIndex);
            }
            else if (iType == 0x02)
            {
                // 0x02 sends back a whole buffer, such as the 64 bytes getWritableData(0x02)
                // stores, then restores bytes 0 and 1 that the copy overwrote. kbInfo.byteBuff
                // must hold at least 64 bytes.
                Array.Copy(kbInfo.byteBuff, byteSend, byteSend.Length);    //INDEX 0x02
                byteSend[0x00] = 0x51;
                byteSend[0x01] = Convert.ToByte(iType);
            }
            else if (iType == 0x10)
            {
                // 0x10 writes four key-set bytes at 0x04–0x07, then layout, speed-up enable, delay
                // and repeat at 0x08–0x0B.
                for (int i = 0x04; i < 0x08; i++)
                {
                    byteSend[i] = kbInfo.functionSet.byteKeySetBit[i - 0x04];
                }
                byteSend[0x08] = kbInfo.functionSet.byteKeyboardLayout;
                byteSend[0x09] = kbInfo.functionSet.byteSpeedUpEnable;
                byteSend[0x0a] = kbInfo.functionSet.byteSpeedUpDelay;
                byteSend[0x0b] = kbInfo.functionSet.byteSpeedUpRepeat;

            }
            else if (iType == 0x18)
            {
                // The two low-order bytes of the macro index go to 0x02–0x03 in machine byte
                // order.
                byte[] byteIndex = BitConverter.GetBytes(kbInfo.macroChoose.iMacroIndex);

                for (int i = 0x02; i < 0x04; i++)
                {
                    byteSend[i] = byteIndex[i - 0x02];
                }

                byteSend[0x04] = kbInfo.macroChoose.byteMacroKeyByte;
                // strMacroType, the literal "111" and strMacroKeyPage are joined, and
                // Tools.GetBytes turns the result into the byte at 0x05. A repeat count is written
                // only when iTimes is above zero; otherwise 0x06 stays 0.
                byte[] byteTemp = Tools.getInstance().GetBytes((kbInfo.macroChoose.strMacroType + "111" + kbInfo.macroChoose.strMacroKeyPage));
                byteSend[0x05] = byteTemp[0];
                if (kbInfo.macroChoose.iTimes > 0)
                {
                    byteSend[0x06] = Convert.ToByte(kbInfo.macroChoose.iTimes);
                }
            }
            else if (iType == 0x19)
            {
                // 0x19 goes out as subcommand 0x18 with the fixed values 0xFF and 0x03 at
                // 0x04–0x05.
                byteSend[0x01] = Convert.ToByte(0x18);
                byte[] byteIndex = BitConverter.GetBytes(kbInfo.macroChoose.iMacroIndex);

                for (int i = 0x02; i < 0x04; i++)
                {
                    byteSend[i] = byteIndex[i - 0x02];
                }

                byteSend[0x04] = 0xff;
                byteSend[0x05] = 0x03;
            }
            else if (iType == 0x28)
            {
                byteSend[0x04] = kbInfo.effectChoose.byteSelectedEffect;
            }
            else if (iType == 0x2C)
            {
                // 0x2C packs effect entries into 12-byte slots from 0x04: slot i spans 0x04+12i to
                // 0x0F+12i, and slot 4 ends at 0x3F. The 2-byte index at 0x02–0x03 is taken from
                // entry 0, which therefore must not be null.
                Array.Copy(kbInfo.effectModeData[0].byteIndex, 0, byteSend, 0x02, 0x02);
                for (int i = 0x00; i < kbInfo.effectModeData.Length; i++)
                {
                    if (kbInfo.effectModeData[i] == null)
                    {
                        // A null entry writes 0xFF at 0x10+12i, the first byte of the next slot,
                        // if that offset is still inside the packet. For example, i=0 marks 0x10,
                        // while i=4 would give 0x40 and is skipped.
                        if ((0x10 + (i * 12)) < 64)
                            byteSend[0x10 + (i * 12)] = 0xFF;
                        continue;
                    }
                    byteSend[0x04 + (i * 12)] = kbInfo.effectModeData[i].byteSelectedEffect;
                    byteSend[0x05 + (i * 12)] = kbInfo.effectModeData[i].byteSpeed;

                    // Four option strings are joined, and Tools.GetBytes turns them into the
                    // single flag byte at 0x06+12i.
                    byte[] byteTemp = Tools.getInstance().GetBytes(kbInfo.effectModeData[i].strRandColor + kbInfo.effectModeData[i].strBgSink +
                    kbInfo.effectModeData[i].strModeLightnessFade + kbInfo.effectModeData[i].strDirection);
                    byteSend[0x06 + (i * 12)] = byteTemp[0];

                    byteSend[0x07 + (i * 12)] = kbInfo.effectModeData[i].byteExt1;
                    byteSend[0x08 + (i * 12)] = kbInfo.effectModeData[i].byteExt2;

                    byteSend[0x09 + (i * 12)] = kbInfo.effectModeData[i].byteLightness;
                    byteSend[0x0a + (i * 12)] = kbInfo.effectModeData[i].byteColorR;
                    byteSend[0x0b + (i * 12)] = kbInfo.effectModeData[i].byteColorG;
                    byteSend[0x0c + (i * 12)] = kbInfo.effectModeData[i].byteColorB;

                    byteSend[0x0D + (i * 12)] = kbInfo.effectModeData[i].byteBackgroundR;
                    byteSend[0x0E + (i * 12)] = kbInfo.effectModeData[i].byteBackgroundG;
                    byteSend[0x0F + (i * 12)] = kbInfo.effectModeData[i].byteBackgroundB;
                }
            }
            else if (iType == 0xA0)
            {
                // 0xA0 sends the byteSelectEffect table (16 rows × 8) in three packets that share
                // the group index at 0x02–0x03 and byteRev at 0x06–0x07. The packets carry rows
                // 0–6 (56 bytes, 0x08–0x3F), rows 7–13, then rows 14–15 (16 bytes). Bytes 0x04 and
                // 0x05 hold the first row and the row count: 0/7, 7/7, then 14/2.
                byte[] byteGroupIndex = BitConverter.GetBytes(kbInfo.groupMap.iEffectGroupIndex);
                Array.Copy(byteGroupIndex, 0, byteSend, 0x02, 0x02);

                byteSend[0x04] = Convert.ToByte(0);     //START BIT
                byteSend[0x05] = Convert.ToByte(7);     //END BIT
                Array.Copy(kbInfo.groupMap.byteRev, 0, byteSend, 0x06, 0x02);

                int iCount = 0;
                for (int r = 0; r < 7; r++)
                {
                    for (int c = 0; c < 8; c++)
                    {
                        byteSend[0x08 + iCount] = kbInfo.groupMap.byteSelectEffect[r, c];
                        iCount++;
                    }
                }

                // Each packet clears the flag, sends and waits. A failed write returns false at
                // once, but a timeout only logs and breaks, so the next packet is still sent.
                m_bSetWritableData = false;
                bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
                if (!bResult)
                    return bResult;
                timeCount = 0;
                while (!m_bSetWritableData)
                {
                    if (timeCount >= TIME_OUT)
                    {
                        OutputDebugString("[Claymore][setWritableData] TIME OUT");
                        break;
                    }
                    Thread.Sleep(WAIT_TIME);
                    timeCount += WAIT_TIME;
                }

               



                // Second packet: rows 7–13 overwrite the same 56 bytes.
                byteSend[0x04] = Convert.ToByte(7);     //START BIT
                byteSend[0x05] = Convert.ToByte(7);     //END BIT

                iCount = 0;
                for (int r = 7; r < 14; r++)
                {
                    for (int c = 0; c < 8; c++)
                    {
                        byteSend[0x08 + iCount] = kbInfo.groupMap.byteSelectEffect[r, c];
                        iCount++;
                    }
                }

                m_bSetWritableData = false;
                bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
                if (!bResult)
                    return bResult;
                timeCount = 0;
                while (!m_bSetWritableData)
                {
                    if (timeCount >= TIME_OUT)
                    {
                        OutputDebugString("[Claymore][setWritableData] TIME OUT");
                        break;
                    }
                    Thread.Sleep(WAIT_TIME);
                    timeCount += WAIT_TIME;
                }




                // Third packet: rows 14–15 overwrite 0x08–0x17.
                byteSend[0x04] = Convert.ToByte(14);     //START BIT
                byteSend[0x05] = Convert.ToByte(2);     //END BIT

                iCount = 0;
                for (int r = 0x0E; r < 0x10; r++)
                {
                    for (int c = 0; c < 8; c++)
                    {
                        byteSend[0x08 + iCount] = kbInfo.groupMap.byteSelectEffect[r, c];
                        iCount++;
                    }
                }

                m_bSetWritableData = false;
                bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
                if (!bResult)
                    return bResult;
                timeCount = 0;
                while (!m_bSetWritableData)
                {
                    if (timeCount >= TIME_OUT)
                    {
                        OutputDebugString("[Claymore][setWritableData] TIME OUT");
                        break;
                    }
                    Thread.Sleep(WAIT_TIME);
                    timeCount += WAIT_TIME;
                }

                // Returns the result of the last write; timeouts do not change it.
                return bResult;
            }
            else if (iType == 0x20)
            {
                // 0x20 copies two source-key bytes to 0x02–0x03 and two target-key bytes to
                // 0x04–0x05.
                Array.Copy(kbInfo.keyChange.byteSourceKey, 0, byteSend, 0x02, 0x02);
                Array.Copy(kbInfo.keyChange.byteTargetKey, 0, byteSend, 0x04, 0x02);
            }
            else if (iType == 0x29)
            {
                // 0x29 copies the whole menu order array from 0x04. At most 60 bytes fit before
                // the packet ends; a longer array makes Array.Copy throw.
                Array.Copy(kbInfo.menuOrder.byteMenuOrder, 0, byteSend, 0x04, kbInfo.menuOrder.byteMenuOrder.Length);
            }
            else if (iType == 0x30)
            {
                // 0x30 writes the selected record at 0x04.
                byteSend[0x04] = kbInfo.multiColor.byteSelectedRecord;
            }
            else if (iType == 0xA8)
            {
                //每次交換3的倍數，固定每個Block傳52bytes 
                //所以每個Blocks共傳4組，最後不足一組就不送
                //Block(0)[(R,G,B)(R,G,B)(R,G,B)(R,G,B)(R,G,B)(R,G,B)(R,G,B)(R,G,B)(R,G,B)(R,G,B)(R,G,B)][R,G]
                //Block(1)[B,G,R]......
                //Block(2)[B][R,G,B]......
                //Block(3)[G,B]......,[(R,G,B)][0]
                //最後面的0padding
                int byteSendIndex = 0x04;
                // 0xA8 streams the 16×8 RGB table (128 colors, 384 bytes) 16 colors per packet.
                // Triples fill 0x04–0x33, and when the write index reaches 52 the packet is sent
                // with iBlockIndex at 0x02–0x03. Color [1,0], the 9th, sits at offset 4 + 8×3 = 28
                // of packet 0.
                int iBlockIndex = 0;
                for (int i = 0; i < 0x10; i++)
                {
                    for (int j = 0; j < 0x08; j++)
                    {
                        if (byteSendIndex < 52)
                        {
                            byteSend[byteSendIndex + 0] = kbInfo.multiColor.byteColor[i, j, 0];
                            byteSend[byteSendIndex + 1] = kbInfo.multiColor.byteColor[i, j, 1];
                            byteSend[byteSendIndex + 2] = kbInfo.multiColor.byteColor[i, j, 2];
                            byteSendIndex = byteSendIndex + 3;
                        }

                        // Checked after every triple, so a packet goes out as soon as the 16th
                        // triple ends at offset 51. The index then restarts at 0x04, and the next
                        // packet overwrites the same bytes.
                        if (byteSendIndex >= 52)
                        {
                            byteSendIndex = 0x04;
                            byte[] byteIndex = BitConverter.GetBytes(iBlockIndex);
                            Array.Copy(byteIndex, 0, byteSend, 0x02, 0x02);
                            m_bSetWritableData = false;
                            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
                            if (!bResult)
                                return bResult;
                            timeCount = 0;
                            while (!m_bSetWritableData)
                            {
                                if (timeCount >= TIME_OUT)
                                {
                                    OutputDebugString("[Claymore][setWritableData] TIME OUT");
                                    break;
                                }
                                Thread.Sleep(WAIT_TIME);
                                timeCount += WAIT_TIME;
                            }

                            // Block values advance by 2 per packet, so the 8 packets carry 0, 2, 4
                            // … 14.
                            iBlockIndex = iBlockIndex + 2;
                        }
                    }
                }

                // 128 colors divide evenly into 16-color packets, so no partial packet is left
                // after the loops; the last write's result is returned.
                return bResult;
            }
            else if (iType == 0x91)
            {
                // 0x91 takes entry 0's index for 0x02–0x03, then uses the first entry whose
                // selected effect is 0x07. If none matches, entry 0 is used.
                Array.Copy(kbInfo.effectModeData[0].byteIndex, 0, byteSend, 0x02, 0x02);

                int iEffectBreath = 0;
                for (int i = 0; i < kbInfo.effectModeData.Length; i++)
                {
                    if (kbInfo.effectModeData[i].byteSelectedEffect == 0x07)
                    {
                        iEffectBreath = i;
                        break;
                    }
                }

                // Six rows of RGB become 18 bytes from 0x04 to 0x15, row 1 first, each in R, G, B
                // order.
                byteSend[0x04] = kbInfo.effectModeData[iEffectBreath].byteColorR_Row1;
                byteSend[0x05] = kbInfo.effectModeData[iEffectBreath].byteColorG_Row1;
                byteSend[0x06] = kbInfo.effectModeData[iEffectBreath].byteColorB_Row1;
                byteSend[0x07] = kbInfo.effectModeData[iEffectBreath].byteColorR_Row2;
                byteSend[0x08] = kbInfo.effectModeData[iEffectBreath].byteColorG_Row2;
                byteSend[0x09] = kbInfo.effectModeData[iEffectBreath].byteColorB_Row2;
                byteSend[0x0a] = kbInfo.effectModeData[iEffectBreath].byteColorR_Row3;
                byteSend[0x0b] = kbInfo.effectModeData[iEffectBreath].byteColorG_Row3;
                byteSend[0x0c] = kbInfo.effectModeData[iEffectBreath].byteColorB_Row3;
                byteSend[0x0d] = kbInfo.effectModeData[iEffectBreath].byteColorR_Row4;
                byteSend[0x0e] = kbInfo.effectModeData[iEffectBreath].byteColorG_Row4;
                byteSend[0x0f] = kbInfo.effectModeData[iEffectBreath].byteColorB_Row4;
                byteSend[0x10] = kbInfo.effectModeData[iEffectBreath].byteColorR_Row5;
                byteSend[0x11] = kbInfo.effectModeData[iEffectBreath].byteColorG_Row5;
                byteSend[0x12] = kbInfo.effectModeData[iEffectBreath].byteColorB_Row5;
                byteSend[0x13] = kbInfo.effectModeData[iEffectBreath].byteColorR_Row6;
                byteSend[0x14] = kbInfo.effectModeData[iEffectBreath].byteColorG_Row6;
                byteSend[0x15] = kbInfo.effectModeData[iEffectBreath].byteColorB_Row6;
            }
            else if (iType == 0x90)
            {
                // 0x90 writes the breathing and color-cycle bytes at 0x04–0x05.
                byteSend[0x04] = kbInfo.frame.byteBreathing;
                byteSend[0x05] = kbInfo.frame.byteColorCycle;
            }

            // Common send for every type except 0xA0 and 0xA8. A failed write returns false, but a
            // timeout only logs, so a successful write still returns true.
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;
            timeCount = 0;
            while (!m_bSetWritableData)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][setWritableData] TIME OUT");
                    break;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }
            return bResult;
        }
        #endregion
        #region 取得可寫入設定參數 0x52
        private void getWritableData_CBFunc(int iType, byte[] byteIn)
        {
            // Each 0x52 reply replaces m_kbInfo. Subcommands 0x10 and 0x18 parse nothing. The
            // other accepted subcommands without a branch here (0x19, 0x20, 0x30, 0x91, 0xA0,
            // 0xA8) also leave the new object unfilled.
            m_kbInfo = new ProtocolInfo();
            if (iType == 0x00)
            {
                m_kbInfo.profile.iProfileIndex = Convert.ToInt32(byteIn[0x04]);
            }
            else if (iType == 0x10)
            {
            }
            else if (iType == 0x18)
            {
            }

            else if (iType == 0x90)
            {
                m_kbInfo.frame.byteBreathing = byteIn[0x04];
                m_kbInfo.frame.byteColorCycle = byteIn[0x05];
            }
            else if (iType == 0x28)
            {
                m_kbInfo.effectChoose.byteSelectedEffect = byteIn[0x04];
            }
            else if (iType == 0x2C)
            {
                // Only one effect entry is read back, from the slot at 0x04. Bytes 0x06–0x09 of
                // that slot (flags, extras, lightness) are not copied.
                m_kbInfo.effectModeData = new EffectModeData[0x01];
                for (int i = 0; i < m_kbInfo.effectModeData.Length; i++)
                {
                    m_kbInfo.effectModeData[i] = new EffectModeData();
                    m_kbInfo.effectModeData[i].byteSelectedEffect = byteIn[0x04 + (i * 12)];
                    m_kbInfo.effectModeData[i].byteSpeed = byteIn[0x05 + (i * 12)];
                    m_kbInfo.effectModeData[i].byteColorR = byteIn[0x0A + (i * 12)];
                    m_kbInfo.effectModeData[i].byteColorG = byteIn[0x0B + (i * 12)];
                    m_kbInfo.effectModeData[i].byteColorB = byteIn[0x0C + (i * 12)];

                    m_kbInfo.effectModeData[i].byteBackgroundR = byteIn[0x0D + (i * 12)];
                    m_kbInfo.effectModeData[i].byteBackgroundG = byteIn[0x0E + (i * 12)];
                    m_kbInfo.effectModeData[i].byteBackgroundB = byteIn[0x0F + (i * 12)];
                }
            }
            else if (iType == 0x29)
            {
                // Needs the m_kbInfoIn given to getWritableData, with constantValue filled in. If
                // it is null, the exception is swallowed by the callback and the read times out.
                int iMaxMenuOrder = Convert.ToInt32(m_kbInfoIn.constantValue.byteSizeLedEffectMenuOrder);
                m_kbInfo.menuOrder.byteMenuOrder = new byte[iMaxMenuOrder];
                Array.Copy(byteIn, 0x04, m_kbInfo.menuOrder.byteMenuOrder, 0, m_kbInfo.menuOrder.byteMenuOrder.Length);
            }
            else if (iType == 0x02)
            {
                // 0x02 keeps bytes 4–5 as text decoded with Encoding.Default and the whole reply
                // in a 64-byte buffer. A reply longer than 64 bytes makes the copy throw, and the
                // read then times out.
                m_kbInfo.strLayout = Encoding.Default.GetString(byteIn, 4, 2);
                m_kbInfo.byteBuff = new byte[64];
                Array.Copy(byteIn, m_kbInfo.byteBuff, byteIn.Length); //INDEX 0x2
            }
        }
        public bool getWritableData(int iType, out ProtocolInfo kbInfo, ProtocolInfo kbInfoIn = null)
        {
            // Stores the optional input for the 0x29 parser. The nested call made for 0x2C passes
            // none, so after that path m_kbInfoIn is null.
            m_kbInfoIn = kbInfoIn;
            m_bGetWritableData = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x52;
            byteSend[1] = Convert.ToByte(iType);

            if (iType == 0x2C)
            {
                ProtocolInfo kbInfoTemp = new ProtocolInfo();
                // 0x2C first reads the currently chosen effect with a nested getWritableData call,
                // then requests that effect's settings by putting it at 0x04. If the nested read
                // fails, the method returns false with a null result.
                getWritableData(ProtocolDefine.WRITABLE_DATA_EFFECT_CHOOSE, out kbInfoTemp);
                if (kbInfoTemp == null)
                {
                    kbInfo = null;
                    return false;
                }

                byteSend[0x04] = kbInfoTemp.effectChoose.byteSelectedEffect;
                // The nested reply already set m_bGetWritableData, so it is cleared again here.
                // Without this, the wait below would end at once and return the nested result.
                m_bGetWritableData = false;
            }

            // As in the other getters, the write result is not checked before waiting.
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

            int timeCount = 0;
            while (!m_bGetWritableData)
            {
                if (timeCount >= TIME_OUT)
                {
                    kbInfo = null;
                    OutputDebugString("[Claymore][getWritableData] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }
            kbInfo = m_kbInfo;
            return bResult;
        }
        #endregion 
        #region 寫入LED參數 0xC0
        public bool setLED(int iType, ProtocolInfo kbInfo)
        {
            m_bSetLED = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0xC0;
            byteSend[1] = Convert.ToByte(iType);

            if (iType == 0x00)
            {
                // 0x00 writes one RGB color at 0x04–0x06.
                byteSend[0x04] = kbInfo.fullColor.byteColor[0];
                byteSend[0x05] = kbInfo.fullColor.byteColor[1];
                byteSend[0x06] = kbInfo.fullColor.byteColor[2];
            }
            else if (iType == 0x01)
            {
                // 0x01 writes 1 at 0x02, the coordinate at 0x04 and its RGB at 0x05–0x07.
                byteSend[0x02] = Convert.ToByte(1);
                byteSend[0x04] = kbInfo.singleColor.byteCoordinate;
                byteSend[0x05] = kbInfo.singleColor.byteColor[0];
                byteSend[0x06] = kbInfo.singleColor.byteColor[1];
                byteSend[0x07] = kbInfo.singleColor.byteColor[2];
            }
            else if (iType == 0x02)
            {
                // 0x02 puts the column index's two low bytes at 0x02–0x03, then fills RGB triples
                // for rows iRowStartIndex to iRowEndIndex, with row r at 0x04+3r. For start 1, end
                // 2: index 7 (offset 3) writes 7–9 and jumps to 10, which writes 10–12; at 13 the
                // offset 9 is past 6, so nothing more is written.
                byte[] byteTemp = BitConverter.GetBytes(kbInfo.colorRange.iColIndex);

                for (int i = 0x02; i < 0x04; i++)
                {
                    byteSend[i] = byteTemp[i - 0x02];
                }

                for (int index = 0x04; index < 0x40; index++)
                {
                    if ((index - 0x04) >= kbInfo.colorRange.iRowStartIndex * 3 && (index - 0x04) <= kbInfo.colorRange.iRowEndIndex * 3)
                    {
                        byteSend[index] = kbInfo.colorRange.byteColor[0];
                        byteSend[index + 1] = kbInfo.colorRange.byteColor[1];
                        byteSend[index + 2] = kbInfo.colorRange.byteColor[2];
                        index = index + 2;
                    }

                }
            }
            else if (iType == 0xF0)
            {
                // 0xF0 sends the flush mode at 0x04.
                byteSend[0x04] = kbInfo.flush.byteFlushMode;
            }

            // Waits for a 0xC0 reply with the same subcommand; a failed write or a timeout returns
            // false.
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            int timeCount = 0;
            while (!m_bSetLED)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][setLED] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }


            return bResult;
        }
        #endregion 
        #region AddressCommand 封包 (0x1D)
        /// <summary>
        /// 修改esig
        /// </summary>
        /// <param name="byteIn"></param>
        private void addressCommand_CBFunc(int iType, byte[] byteIn)
        {
            // A subcommand 0x01 reply carries a 4-byte checksum at 0x04–0x07; a 0x00 reply leaves
            // the new ProtocolInfo unfilled.
            m_kbInfo = new ProtocolInfo();
            if (iType == 0x01)
            {
                Array.Copy(byteIn, 0x04, m_kbInfo.addressCmd.byteChecksum, 0, 4);
            }
        }
        public bool addressCommand(int iType, ProtocolInfo kbInfoIn, out ProtocolInfo kbInfoOut)
        {
            m_bAddressCommand = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];

            byteSend[0] = 0x1D;
            byteSend[1] = Convert.ToByte(iType);
            // Start address and length are four bytes each, copied as stored in kbInfoIn to
            // 0x04–0x07 and 0x08–0x0B.
            Array.Copy(kbInfoIn.addressCmd.byteAddressStart, 0, byteSend, 0x04, 0x04);
            Array.Copy(kbInfoIn.addressCmd.byteLength, 0, byteSend, 0x08, 0x04);

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

            int timeCount = 0;
            while (!m_bAddressCommand)
            {
                if (timeCount >= TIME_OUT)
                {
                    kbInfoOut = null;
                    OutputDebugString("[Claymore][addressCommand] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }
            kbInfoOut = m_kbInfo;
            return bResult;
        }
        #endregion 
        #region Flash操作
        #region 寫入資料區
        /// <summary>
        /// 設定韌體寫入點  0x1E
        /// </summary>
        public bool setFlashWritePoint(int iType, ProtocolInfo kbInfo)
        {
            m_bSetFlashWritePoint = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x1E;
            // Byte 1 is 0x01 whatever iType is; iType only picks the payload. For 0x00 the two
            // bytes of fwInfo.byteVerDataSize go to 0x04–0x05, and for 0x01 bytes 0x04–0x07 stay
            // zero.
            byteSend[1] = 0x01;
            if (iType == 0x00)
            {
                //更新韌體大小
                Array.Copy(kbInfo.fwInfo.byteVerDataSize, 0, byteSend, 0x04, 0x02);
            }
            else if (iType == 0x01)
            {
                for (int i = 0x04; i < 0x08; i++)
                {
                    byteSend[i] = 0x00;
                }
            }

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            int timeCount = 0;
            while (!m_bSetFlashWritePoint)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][setFlashWritePoint] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }


            return bResult;
        }
        private void getFlashWritePoint_CBFunc(int iType, byte[] byteIn)
        {
            m_kbInfo = new ProtocolInfo();
            // The write point is the four bytes at 0x04–0x07 of the reply.
            Array.Copy(byteIn, 0x04, m_kbInfo.flashWritePoint.byteFlashWritePoint, 0x00, 0x04);
        }

        /// <summary>
        /// 讀取韌體寫入點  0x1E
        /// </summary>
        public bool getFlashWritePoint(out ProtocolInfo kbInfo)
        {
            m_bGetFlashWritePoint = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x1E;
            byteSend[1] = 0x00;
            // The read request fills 0x04–0x07 with 0xFF.
            for (int i = 0x04; i < 0x08; i++)
            {
                byteSend[i] = 0xFF;
            }

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

            int timeCount = 0;
            while (!m_bGetFlashWritePoint)
            {
                if (timeCount >= TIME_OUT)
                {
                    kbInfo = null;
                    OutputDebugString("[Claymore][getFlashWritePoint] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }
            kbInfo = m_kbInfo;
            return bResult;
        }

        /// <summary>
        /// 寫入韌體資料(1/63) 0x1F
        /// </summary>
        public bool writeToFlash(byte[] byteData, int iDataIndex)
        {
            m_bWriteToFlash = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x1F;
            byteSend[1] = 0x34;

            // Sends up to 52 data bytes from iDataIndex into 0x04–0x37. A full chunk is copied in
            // one call; a shorter last chunk copies what remains and leaves the rest zero. For
            // example, 100 bytes at index 52 sends 48 bytes and leaves 0x34–0x37 at 0.
            if ((iDataIndex + 52) <= byteData.Length)
            {
                Array.Copy(byteData, iDataIndex, byteSend, 4, 52);
            }
            else
            {
                int index = iDataIndex;
                for (int i = 4; i < (4 + (byteData.Length - iDataIndex)); i++)
                {
                    byteSend[i] = byteData[index];
                    index++;
                }
            }

            // Each chunk waits for its own 0x1F,0x34 acknowledgement, so a caller stepping
            // iDataIndex by 52 sends the data one chunk at a time.
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            int timeCount = 0;
            while (!m_bWriteToFlash)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][writeToFlash] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }


            return bResult;
        }
        #endregion 
        #region 執行指令區
        /// <summary>
        /// 執行巨集寫入(0x53)
        /// </summary>
        /// <returns></returns>
        public bool executeMacroFlash(int iKey, ProtocolInfo kbInfo)
        {
            m_bExecuteMacroFlash = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x53;
            byteSend[1] = Convert.ToByte(iKey);
            // The first two bytes of nLength go to 0x02–0x03, except when iKey is 0xFF.
            byte[] byteLength = BitConverter.GetBytes(kbInfo.macroFlash.nLength);
            if (iKey != 0xFF)
            {
                Array.Copy(byteLength, 0, byteSend, 0x02, 0x02);
            }
            if (iKey == 0x00 || iKey == 0x01)
            {
                // For 0x00 and 0x01, each macro step takes 4 bytes from 0x04: key byte, a flag
                // byte from strKeyEvent + "111" + strKeyPage via Tools.GetBytes, then two timer
                // bytes. Fifteen steps fill the packet exactly (0x04 + 15×4 = 64).
                for (int i = 0; i < kbInfo.macroFlash.nLength; i++)
                {
                    byteSend[0x04 + (i * 4)] = kbInfo.macroFlash.macroSettings[i].byteKeyByte;
                    byte[] byteTemp = Tools.getInstance().GetBytes((kbInfo.macroFlash.macroSettings[i].strKeyEvent + "111" + kbInfo.macroFlash.macroSettings[i].strKeyPage));
                    byteSend[0x05 + (i * 4)] = byteTemp[0];
                    byteSend[0x06 + (i * 4)] = kbInfo.macroFlash.macroSettings[i].byteTimer[0];
                    byteSend[0x07 + (i * 4)] = kbInfo.macroFlash.macroSettings[i].byteTimer[1];
                }
            }

            // The wait ends only on a 0x53 reply with 0x00, 0x01, 0x10, 0x11 or 0xFF.
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            int timeCount = 0;
            while (!m_bExecuteMacroFlash)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][executeMacroFlash] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }


            return bResult;
        }


        /// <summary>
        /// 執行Profile行為 (0x50)
        /// </summary>
        public bool executeProfileFlashCmd(int iKey, int iMode = 0)
        {
            m_bExecuteProfileFlashCmd = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x50;
            byteSend[1] = Convert.ToByte(iKey);
            // iMode, 0 by default, goes to 0x04. The reply is accepted for 0x50 with subcommand
            // 0x00, 0x01, 0x10, 0x20 or 0x55.
            byteSend[0x04] = Convert.ToByte(iMode);
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);
            if (!bResult)
                return bResult;

            int timeCount = 0;
            while (!m_bExecuteProfileFlashCmd)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][executeProfileFlashCmd] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }


            return bResult;
        }
        #endregion
        #endregion

        #region 讀取Interrupt IN Event封包(0x43)
        private void getKeyLog_CBFunc(int iType, byte[] byteIn)
        {
            // The 48 reply bytes from 0x04 become 24 values of two bytes each, widened to int
            // through a zeroed 4-byte buffer. On a little-endian machine, bytes 34 12 give 0x1234
            // = 4660, and every value stays within 0–65535.
            m_iKeyLog = new int[24];
            byte[] byteKeyLog = new byte[48];
            Array.Copy(byteIn, 0x04, byteKeyLog, 0x00, 48);
            int iIndex = 0;
            for (int index = 0; index < 48; index = index + 2)
            {
                byte[] byteTemp = new byte[4];
                Array.Copy(byteKeyLog, index, byteTemp, 0x00, 0x02);
                m_iKeyLog[iIndex++] = BitConverter.ToInt32(byteTemp, 0);
            }
        }
        public bool getKeyLog(int iKey, out int[] iKeyLog)
        {
            m_bGetKeyLog = false;
            bool bResult = false;
            byte[] byteSend = new byte[64];
            byteSend[0] = 0x43;
            // iKey must lie in 0x80–0x9F for the callback to route the reply to getKeyLog_CBFunc;
            // with other values the wait runs until timeout.
            byteSend[1] = Convert.ToByte(iKey);

            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

            int timeCount = 0;
            while (!m_bGetKeyLog)
            {
                if (timeCount >= TIME_OUT)
                {
                    iKeyLog = null;
                    OutputDebugString("[Claymore][getKeyLog] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }
            // Returns the array the callback built. A later key log reply replaces the field, not
            // this array.
            iKeyLog = m_iKeyLog;
            return bResult;
        }


        public bool setKeyEvent(bool bEnable)
        {
            m_bSetKeyEvent = false;
            bool bResult = false;

            byte[] byteSend = new byte[64];
            // Byte 1 stays 0x00, so the acknowledgement is the 0x43,0x00 reply. Byte 0x04 is 1 to
            // enable and 0 to disable.
            byteSend[0] = 0x43;
            if (bEnable)
            {
                byteSend[0x04] = 0x01;
            }
            else
            {
                byteSend[0x04] = 0x00;
            }

            // The write result is not checked before waiting; a timeout returns false.
            bResult = m_InterruptTransfer_Write(byteSend, byteSend.Length);

            int timeCount = 0;
            while (!m_bSetKeyEvent)
            {
                if (timeCount >= TIME_OUT)
                {
                    OutputDebugString("[Claymore][setKeyEvent] TIME OUT");
                    return false;
                }
                Thread.Sleep(WAIT_TIME);
                timeCount += WAIT_TIME;
            }

            return bResult;
        }

        #endregion  
        #endregion end 函式
    }
}
