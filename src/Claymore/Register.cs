/*
 * Lets MainPage react to notifications sent as WM_COPYDATA messages. RegistFormMessage adds
 * WndProc as a hook on the window that hosts the MainPage singleton. The page must already be in a
 * shown window, or no hook is added. WndProc reads the COPYDATASTRUCT and dispatches on its dwData
 * id to show or hide the sync mask or to switch language.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using PluginInterface;

namespace Claymore
{
    /// <summary>
    /// Hooks MainPage's window for the ROG Armoury agent's WM_COPYDATA messages and hands them to MainPage.
    /// </summary>
    public class Register
    {
        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string message);

        public void RegistFormMessage()
        {
            try
            {
                // PresentationSource.FromVisual gives null while the page is not connected to a
                // window.
                HwndSource source = PresentationSource.FromVisual(MainPage.getInstance()) as HwndSource;
                if (source != null)
                {
                    source.AddHook(WndProc);
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Register][RegistFormMessage] Exception: " + ex.Message.ToString());
            }
        }

        private IntPtr WndProc(IntPtr hWnd, int iMsg, IntPtr wParam, IntPtr lParam, ref bool bHandled)
        {
            if (iMsg != SendDataToAgent.WM_COPYDATA)
            {
                return IntPtr.Zero;
            }

            SendDataToAgent.COPYDATASTRUCT data = Marshal.PtrToStructure<SendDataToAgent.COPYDATASTRUCT>(lParam);
            // Reads UTF-16 text up to its null terminator; cbData is not consulted.
            string strData = (data.lpData == IntPtr.Zero) ? string.Empty : Marshal.PtrToStringUni(data.lpData);
            // Unknown ids leave bHandled false, so WPF passes the message on.
            switch (data.dwData.ToInt32())
            {
                case NotificationMessageId.SC_SYNC_ON:
                    MainPage.getInstance().ShowSyncMask();
                    bHandled = true;
                    break;
                case NotificationMessageId.SC_SYNC_OFF:
                    MainPage.getInstance().HideSyncMask();
                    bHandled = true;
                    break;
                case NotificationMessageId.SC_LANGUAGE:
                    int iLanguageCode;
                    // Text that is not a number still marks the message handled but changes
                    // nothing.
                    if (int.TryParse(strData, out iLanguageCode))
                    {
                        MainPage.getInstance().SetLanguage(iLanguageCode);
                        MainPage.getInstance().LoadMultiLanguages(iLanguageCode);
                    }
                    bHandled = true;
                    break;
            }
            return IntPtr.Zero;
        }
    }
}
