/*
 * Confirmation dialog shown before a firmware update. Its texts come from MultiLang in the
 * language MainPage currently holds, OK and Cancel set DialogResult, and the skip checkbox stores
 * a CheckFirmware preference in the current user's registry.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;

namespace Claymore
{
    /// <summary>
    /// Upgrade_Warning.xaml 的互動邏輯
    /// </summary>
    public partial class Upgrade_Warning : Window
    {
        public Upgrade_Warning()
        {
            InitializeComponent();
            // Each English text is passed as the lookup key together with MainPage's
            // m_iLanguageCode.
            lblTitle.Content = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "ROG Update Tool");
            tbContent.Text = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "We're going to update your firmware. To continue, press NEXT.");
            ckSkip.Content = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Skip checking for firmware updates. You can enable this function in SETTINGS.");
            btnCancel.Content = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "CANCEL");
            btnOk.Content = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "OK");
        }

        #region GUI

        public void DragWindow(object sender, MouseButtonEventArgs args)
        {
            this.DragMove();
        }

        private void Skip_Checked(object sender, RoutedEventArgs e)
        {
            // Returns early if the handler runs before ckSkip has been assigned.
            if (ckSkip == null)
                return;
            // The first two blocks create the vendor key under Software and then its application
            // subkey; CreateSubKey opens a key that already exists, so repeated runs reuse it. The
            // path is then opened again, writable, to reach the key that receives the value.
            RegistryKey key = Registry.CurrentUser;
            key = key.OpenSubKey("Software", true);
            key = key.CreateSubKey("BRIVERIA");

            key = Registry.CurrentUser;
            key = key.OpenSubKey("Software", true);
            key = key.OpenSubKey("BRIVERIA", true);
            key = key.CreateSubKey("ROG Armoury");

            key = Registry.CurrentUser;
            key = key.OpenSubKey("Software", true);
            key = key.OpenSubKey("BRIVERIA", true);
            key = key.OpenSubKey("ROG Armoury", true);

            RegistryKey keyROG = Registry.CurrentUser;
            keyROG = keyROG.OpenSubKey("Software", true);
            keyROG = keyROG.OpenSubKey("BRIVERIA", true);
            keyROG = keyROG.OpenSubKey("ROG Armoury", true);

            // Writes the string "FALSE" when ticked and "TRUE" in any other state, so the stored
            // value follows whatever the box shows when this handler runs.
            if (ckSkip.IsChecked == true && ckSkip.IsChecked != null)
            {
                keyROG.SetValue("CheckFirmware", "FALSE");
            }
            else
            {
                keyROG.SetValue("CheckFirmware", "TRUE");
            }
        }

        private void OnClick(object sender, EventArgs e)
        {
            if (sender == btnOk)
            {
                DialogResult = true;
            }
            else if (sender == btnCancel)
            {
                DialogResult = false;
            }
        }

        #endregion
    }
}
