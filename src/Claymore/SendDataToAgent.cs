/*
 * Sends an id and a text to the window titled "ROG Armoury Agent" as a WM_COPYDATA message.
 * SendCopyData looks up that window and returns quietly when it is absent. Otherwise it copies the
 * text into unmanaged UTF-16 memory, puts the id in dwData, and sends the message. SendMessage
 * returns only after the receiving window has processed the message, so the buffer is freed after
 * the receiver has read it. Register reads the same structure in the other direction.
 */
using System;
using System.Runtime.InteropServices;

namespace Claymore
{
    /// <summary>
    /// Sends the ROG Armoury agent a WM_COPYDATA message: an id and a text (Singleton).
    /// Nothing happens when no agent runs.
    /// </summary>
    public class SendDataToAgent
    {
        public const int WM_COPYDATA = 0x004A;
        public const string AGENT_WINDOW_NAME = "ROG Armoury Agent";

        /// <summary>
        /// Sequential layout keeps the fields in the Win32 COPYDATASTRUCT order; dwData and lpData
        /// are pointer-sized on both 32-bit and 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        private static SendDataToAgent m_instance = null;

        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string message);

        [DllImport("User32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int iMsg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        public static SendDataToAgent getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new SendDataToAgent();
            }
            return m_instance;
        }

        public void SendCopyData(int iId, string strData)
        {
            IntPtr pData = IntPtr.Zero;
            try
            {
                // A null class name matches a window of any class, so only the title decides.
                IntPtr hWnd = FindWindow(null, AGENT_WINDOW_NAME);
                if (hWnd == IntPtr.Zero)
                {
                    return;
                }

                pData = Marshal.StringToHGlobalUni(strData);
                COPYDATASTRUCT data = new COPYDATASTRUCT();
                data.dwData = new IntPtr(iId);
                // The size is in bytes and includes the UTF-16 null terminator; for example, "abc"
                // gives (3 + 1) * 2 = 8.
                data.cbData = (strData.Length + 1) * 2;
                data.lpData = pData;
                SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref data);
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][SendDataToAgent][SendCopyData] Exception: " + ex.Message.ToString());
            }
            finally
            {
                // pData stays zero when no agent window was found or allocation failed, so nothing
                // is freed.
                if (pData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pData);
                }
            }
        }
    }
}
