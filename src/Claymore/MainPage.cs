/*
 * Hosts the keyboard tool's main page: it places the Customize, Lighting, effect-editor and
 * link-program panels on its canvas, lists six profiles (five user profiles plus Default) read
 * through IniHelper, and applies the selected one to the device through Interface. Each time the
 * page becomes visible it checks the device, may run firmware upgrade dialogs, enables lighting on
 * newer firmware and, on the first showing only, registers messages and restores the saved profile
 * selection. Profile name edits are written straight to the ini through IniHelper's current
 * profile index, which OnSelectionChanged keeps in step with the list selection.
 * LoadMultiLanguages refreshes the captions of this page and the other singleton panels together.
 * Errors are caught per handler and only sent to the debugger output.
 */
namespace Claymore {
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// MainPage.xaml 的互動邏輯
    /// </summary>
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Sends text to an attached debugger; every catch block in this page reports through it
        /// and nowhere else, so failures are invisible without a debug viewer.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "OutputDebugString")]
        public static extern void OutputDebugString(string message);

        /// <summary>
        /// COL and ROW set the 16 by 8 grid that OnSelectionChanged walks, calling
        /// updateSelectedMode for all 128 cells after a user profile is loaded.
        /// </summary>
        private const int COL = 16;  //Keyboard 2.0 鍵盤分成 16 等分
        private const int ROW = 8;   //Keyboard 2.0 鍵盤分成 8 等分

        /// <summary>
        /// One-based number of the selected profile, set in OnSelectionChanged as SelectedIndex +
        /// 1, so the Default row at index 5 gives 6.
        /// </summary>
        public int iProfileIndex;

        /// <summary>
        /// Unicode wrappers for the Win32 private-profile (ini) write and read functions.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Win32 lookup of a top-level window by class name and/or title, returning its handle or
        /// zero.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Six entries whose order matches the rows of lvProfileOnKb; row i is ini profile i + 1,
        /// and the "Default" row is applied to the device as profile 0 instead of 6.
        /// </summary>
        public static string[] PROFILE = new string[] { "Profile 1", "Profile 2", "Profile 3", "Profile 4", "Profile 5", "Default" };
        private List<string> profileOnKbList = new List<string>();

        public delegate void KeyboardCallback(int cmd);
        /// <summary>
        /// Guards the one-time setup in _IsVisibleChanged so registration and the saved-profile
        /// restore run only on the first showing.
        /// </summary>
        private bool bInit;
        /// <summary>
        /// True while the sync mask is shown; on showing, it skips both the firmware check and the
        /// lighting enable call.
        /// </summary>
        public bool bSync;
        public int m_iLanguageCode;
        /// <summary>
        /// These four arrays hold six entries each, one per PROFILE row, taken from each list
        /// item's template by InitProfileOnKb; an index here is the same as the row index in
        /// lvProfileOnKb.
        /// </summary>
        public TextBox[] tbContent = new TextBox[6];
        public Image[] imgApply = new Image[6];
        public Button[] btnLink = new Button[6];
        public ToolTip[] tipLink = new ToolTip[6];
        public String strAppliedIniPath = string.Empty;

        Button lvItemProfileOnPcAddBtn = new Button();
        ListViewItem lvItemSelectedProfileOnPC = new ListViewItem();
        /// <summary>
        /// Holds the first constructed page; later constructions do not replace it.
        /// </summary>
        private static MainPage instance;

        /// <summary>
        /// Returns null until the constructor has reached the assignment of instance, for example
        /// if InitializeComponent throws first.
        /// </summary>
        public static MainPage getInstance()
        {
            return instance;
        }

        /// <summary>
        /// Order matters: the library load and visibility hook come first, InitProfileOnKb must
        /// fill tipLink before LoadMultiLanguages writes into it, and the singleton panels are
        /// added to MainCanvas so they overlay this page.
        /// </summary>
        public MainPage()
        {
            try
            {
                InitializeComponent();
                // Loads the device library before any handler can call Protocol or Interface.
                Protocol.getInstance().LoadClaymoreLibraryAP();
                // All device checking is deferred to visibility changes rather than done during
                // construction.
                this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(_IsVisibleChanged);

                if (instance == null)
                {
                    instance = this;
                }

                // Builds the six profile rows and fills tbContent, imgApply, btnLink and tipLink,
                // which later handlers index directly.
                InitProfileOnKb();

                // Customize and Lighting share the same spot 85 units below the top of the canvas;
                // OnCheck decides which of them is visible.
                Canvas.SetTop(Customize.getInstance(), 85);
                Canvas.SetTop(Lighting.getInstance(), 85);
                MainCanvas.Children.Add(Customize.getInstance());
                MainCanvas.Children.Add(Lighting.getInstance());
                MainCanvas.Children.Add(Customize_Effect.getInstance());

                // The link-program panel is placed at (350, 250) and stays hidden until OnClick
                // shows it.
                Canvas.SetLeft(LinkProgram.getInstance(), 350);
                Canvas.SetTop(LinkProgram.getInstance(), 250);
                MainCanvas.Children.Add(LinkProgram.getInstance());

                // Applies the fixed code 1033 at construction; the code stored by SetLanguage is
                // applied later, on the first showing.
                LoadMultiLanguages(1033);
            }
            catch(Exception e) {
                // Any failure here only logs, and the steps after the failing one are skipped.
                OutputDebugString("[Claymore][MainPage] Exception: " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Acts only when the page becomes visible; hiding it does nothing.
        /// </summary>
        private void _IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try {
                if (((bool)e.NewValue) == true)
                {
                    bool bResult = false;
                    // The canvas stays hidden until the device and firmware checks pass, so
                    // returning early leaves the page blank.
                    MainCanvas.Visibility = Visibility.Hidden;
                    // With no device attached nothing else runs, including the one-time setup,
                    // which then waits for a later showing.
                    if (DeviceInfo.getInstance().bNoDevice == true)
                    {
                        return;
                    }

                    // CheckFW returns true only when a local firmware update is available; in sync
                    // mode the check is skipped.
                    if (!bSync && CheckFW() == true)
                    {
                        // 若遇到進入鍵盤韌體升級模式，則顯示韌體升級對話框
                        if (DeviceInfo.getInstance().bBootloaderMode == true)
                        {
                            // In bootloader mode the upgrade dialog opens without asking; if it
                            // does not succeed the method returns with the canvas still hidden.
                            LocalUpgrade objUpgrade = new LocalUpgrade();
                            objUpgrade.ShowDialog();
                            bResult = objUpgrade.bSuccessful;
                            
                            if (!bResult) {
                                return;
                            }
                        }
                        else
                        {
                            // Outside bootloader mode the user is asked first; declining skips the
                            // upgrade and the page is shown as normal, while a failed upgrade
                            // returns with the canvas hidden.
                            Upgrade_Warning objUpgradeWarning = new Upgrade_Warning();
                            if (objUpgradeWarning.ShowDialog() == true)
                            {
                                LocalUpgrade objUpgrade = new LocalUpgrade();
                                objUpgrade.ShowDialog();
                                bResult = objUpgrade.bSuccessful;

                                if (!bResult)
                                {
                                    return;
                                }
                            }
                        }
                    }

                    MainCanvas.Visibility = Visibility.Visible;

                    // The firmware version is turned into a number by dropping the dots and
                    // joining the parts, e.g. "1.06.04" becomes "10604" and then 10604, which
                    // meets the threshold below; if the joined text is not a number,
                    // Convert.ToInt32 throws and the rest of this method is skipped.
                    var sFws = Interface.getInstance().getFwVersion(0).Split(".".ToCharArray());
                    string sFwNum = string.Empty;
                    for (int i = 0; i < sFws.Length; i++)
                    {
                        sFwNum += sFws[i];
                    }
                    var iFwNum = Convert.ToInt32(sFwNum);
                    // Lighting is enabled only on firmware numbers of at least 10604 and only when
                    // not in sync mode.
                    if (iFwNum >= 10604 && !bSync)
                    {
                        bResult = Interface.getInstance().EnableLight_20P(true);
                    }

                    // Called on every showing, before the one-time setup.
                    Protocol.getInstance().setKeyEvent(true);

                    if (bInit == false)
                    {
                        bInit = true;

                        Register register = new Register();
                        // Registration runs once, guarded by bInit.
                        register.RegistFormMessage();

                        // The stored "Profile" value is one-based, as written by
                        // OnSelectionChanged, so it is reduced by one to get the row: a stored 3
                        // selects row 2, "Profile 3".
                        lvProfileOnKb.SelectedIndex = Convert.ToInt32(IniHelper.getInstance().getConfig("Config", "Profile")) - 1;

                        // Checking Customize makes it the panel shown after the first showing.
                        rbCustomize.IsChecked = true;

                        // Re-applies captions with the code saved by SetLanguage, replacing the
                        // ones set in the constructor.
                        LoadMultiLanguages(m_iLanguageCode);
                    }

                    // On later showings, this guarantees one of the two panels is selected if both
                    // radio buttons were cleared.
                    if ((rbCustomize != null) && (rbLighting != null))
                    {
                        if ((rbCustomize.IsChecked == false) && (rbLighting.IsChecked == false))
                        {
                            rbCustomize.IsChecked = true;
                        }
                    }
                }
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][_IsVisibleChanged] Exception: " + ex.Message.ToString());
            }

        }

        /// <summary>
        /// Returns true only when CheckLocalUpdate reports an update; it returns false early while
        /// an update is already running or when the registry flag turns checking off. A failed
        /// handle open is only logged, and CheckLocalUpdate still decides the result.
        /// </summary>
        private bool CheckFW()
        {
            // Determine which H/W should update firmware
            bool bResult = false;

            // 2014/10/23 Add Check Global Flag.
            if (Interface.getInstance().bUpdating == true)
            {
                return false;
            }

            if (DeviceInfo.getInstance().bBootloaderMode == true)
            {
                // In bootloader mode the device is opened through the IAP handle instead of the
                // normal one.
                bResult = Protocol.getInstance().getHidHandle_IAP();
                
                if (!bResult) {
                    OutputDebugString("[Claymore] Can not get handle(Bootloader)");
                }
            }
            else
            {
                // Creates the two nested keys under HKEY_CURRENT_USER\Software when absent
                // (CreateSubKey also opens an existing key), then reopens the innermost key
                // writable to read the CheckFirmware value.
                Microsoft.Win32.RegistryKey currUser = Microsoft.Win32.Registry.CurrentUser;
                currUser = currUser.OpenSubKey("Software", true);
		        currUser = currUser.CreateSubKey("BRIVERIA");
                currUser = Microsoft.Win32.Registry.CurrentUser;
                currUser = currUser.OpenSubKey("Software", true);
                currUser = currUser.OpenSubKey("BRIVERIA", true);
                currUser = currUser.CreateSubKey("ROG Armoury");
                currUser = Microsoft.Win32.Registry.CurrentUser;
                currUser = currUser.OpenSubKey("Software", true);
                currUser = currUser.OpenSubKey("BRIVERIA", true);
                currUser = currUser.OpenSubKey("ROG Armoury", true);
                currUser = Microsoft.Win32.Registry.CurrentUser;
                currUser = currUser.OpenSubKey("Software", true);
                currUser = currUser.OpenSubKey("BRIVERIA", true);
                currUser = currUser.OpenSubKey("ROG Armoury", true);

                // Only the exact text "FALSE" turns the check off; a missing value or any other
                // text goes on to open the device handle.
                if (currUser.GetValue("CheckFirmware") != null && currUser.GetValue("CheckFirmware").ToString() == "FALSE")
                {
                    return false;
                }
                else 
                {
                    bResult = Protocol.getInstance().getHidHandle();
                    if (!bResult) {
                        OutputDebugString("[Claymore] Can not get handle");
                    }
                }
            }

                       
            if (Interface.getInstance().CheckLocalUpdate())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Covers the page with the sync mask and sets bSync so the next showing skips the firmware
        /// check and the lighting enable.
        /// </summary>
        public void ShowSyncMask() {
            CvSyncMask.Visibility = Visibility.Visible;
            bSync = true;
        }

        /// <summary>
        /// Removes the mask and clears bSync, so the next showing runs the firmware checks again.
        /// </summary>
        public void HideSyncMask()
        {
            CvSyncMask.Visibility = Visibility.Hidden;
            bSync = false;
        }

        #region IsProcessExist
        /// <summary>
        /// Compares each running process name for an exact, case-sensitive match;
        /// Process.ProcessName has no ".exe", so the argument must omit it. Any exception is
        /// written to the console and reported as false.
        /// </summary>
        private bool IsProcessExist(string ProcessName)
        {

            Process[] allProcess;

            try
            {
                allProcess = Process.GetProcesses();

                foreach (Process p in allProcess)
                {
                    if (p.ProcessName == ProcessName)
                        return true;
                }

            }

            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }
            return false;

        }
        #endregion

        /// <summary>
        /// Builds one list row per PROFILE entry and wires its template parts; the row order here
        /// sets the index mapping used by every other handler.
        /// </summary>
        private void InitProfileOnKb() {
            for (int i = 0; i < PROFILE.Length; i++)
            { //Add profiles on Keyboard
                ListViewItem item = new ListViewItem();
                item.Style = (Style)this.FindResource("LvItemStyle_180x37_Red_Gradient_ApplyBtn");
                // The template must be applied before FindName, or the named parts are not yet
                // created and the lookups return null.
                item.ApplyTemplate();
                tbContent[i] = item.Template.FindName("txtContent", item) as TextBox;
                tbContent[i].MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(OnMouseDoubleClick);

                // IniHelper reads the profile at its current index, so the index is set to the
                // one-based row number first; after the loop it is left at 6, the Default row.
                IniHelper.getInstance().setProfileIndex(i + 1);
                // The name is filled before TextChanged is hooked, so this initial load does not
                // write the name back to the ini.
                tbContent[i].Text = IniHelper.getInstance().getProfile("Profile", "Name");

                tbContent[i].TextChanged += new TextChangedEventHandler(OnTextChanged);
                tbContent[i].PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown);
                tbContent[i].LostFocus += new RoutedEventHandler(OnLostFocus);

                imgApply[i] = item.Template.FindName("imgApply", item) as Image;
                imgApply[i].Visibility = Visibility.Hidden;
                btnLink[i] = item.Template.FindName("btnLink", item) as Button;
                // The apply image starts hidden and the link button visible; OnSelectionChanged
                // hides the apply images of all rows again on each profile change.
                btnLink[i].Visibility = Visibility.Visible;
                btnLink[i].Click += new RoutedEventHandler(OnClick);
                tipLink[i] = item.Template.FindName("tipLink", item) as ToolTip;
                // This English tooltip is replaced by LoadMultiLanguages_MainPage.
                tipLink[i].Content = "Link to program";

                lvProfileOnKb.Items.Add(item);
                // Only the file name without extension of the stored link path is passed on, e.g.
                // a link to "game.exe" gives "game".
                string sShortCutName = Path.GetFileNameWithoutExtension(IniHelper.getInstance().getProfile("Profile", "Link"));
                LinkProgram.getInstance().SetLinkProgram(i, sShortCutName);
            }
        }

        #region Button Event
        /// <summary>
        /// Shows the effect-editor overlay that the constructor added to MainCanvas.
        /// </summary>
        public void StartCustomEffect() {
            Customize_Effect.getInstance().Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the same overlay.
        /// </summary>
        public void StopCustomEffect() {
            Customize_Effect.getInstance().Visibility = Visibility.Hidden;
        }

        #endregion

        #region ListView Events
        /// <summary>
        /// Finds which row's link button was pressed and opens the link panel for that row's
        /// profile; if no button matches, row 0 is used.
        /// </summary>
        private void OnClick(object sender, System.EventArgs e) //LinkToPrograme Button按下觸發
        {
            try {
                int iClickID = 0;
                for (int i = 0; i < PROFILE.Length; i++)
                {
                    if (btnLink[i] != null && (Button)sender == btnLink[i])
                    {
                        iClickID = i;
                        break;
                    }
                }
                // Passes the row's current name and its one-based profile number, e.g. row 2 gives
                // profile 3.
                LinkProgram.getInstance().SetProfile(tbContent[iClickID].Text, iClickID + 1);  //給LinkProgram頁面的Profile的言詞
                LinkProgram.getInstance().Visibility = Visibility.Visible;  //開啟LinkProgram頁面
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][OnClick] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only the selected row's text box is returned to read-only with a hand cursor; with no
        /// selection (index -1) the lookup throws and is logged.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e) //改變profileID欄，使文字盒成唯獨模式
        {
            try {
                if ((TextBox)sender == tbContent[lvProfileOnKb.SelectedIndex])
                {
                    tbContent[lvProfileOnKb.SelectedIndex].IsReadOnly = true;
                    tbContent[lvProfileOnKb.SelectedIndex].Cursor = Cursors.Hand;
                }
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][OnLostFocus] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Unlocks the selected row, not the sender; this works because
        /// OnPreviewMouseLeftButtonDown has already selected the row that was clicked.
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) //profileID欄雙擊時，文字盒才取消唯獨模式，可以修改文字盒的內容
        {
            try {
                tbContent[lvProfileOnKb.SelectedIndex].IsReadOnly = false;
                tbContent[lvProfileOnKb.SelectedIndex].Cursor = Cursors.IBeam;
                // Puts the caret at the start of the name for editing.
                tbContent[lvProfileOnKb.SelectedIndex].CaretIndex = 0;
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][OnMouseDoubleClick] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// setProfile writes to IniHelper's current profile index, which OnSelectionChanged keeps
        /// equal to the selected row + 1, so each keystroke renames the selected profile.
        /// </summary>
        private void OnTextChanged(object Sender, TextChangedEventArgs e) //修改ProfileID欄時，將修改值寫入Ini檔的Name
        {
            try {
                IniHelper.getInstance().setProfile("Profile", "Name", tbContent[lvProfileOnKb.SelectedIndex].Text);
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][OnTextChanged] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs before the text box handles the press and selects the row the box belongs to, so
        /// the selection-based handlers above act on that row.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try {
                int iClickID = 0;
                for (int i = 0; i < PROFILE.Length; i++)
                {
                    if (tbContent[i] != null && (TextBox)sender == tbContent[i])
                    {
                        iClickID = i;
                        break;
                    }
                }

                // If the sender matches no box, row 0 is selected.
                lvProfileOnKb.SelectedIndex = iClickID; //選取Profile時，將ProfileID of lvProfileOnkb with iClickID 匹配後，套用給目前Selected的profileID
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][OnPreviewMouseLeftButtonDown] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Applies the newly selected row to the device, stores it, moves IniHelper to that profile
        /// and refreshes the panels; the Default row shows the fixed-profile masks instead of
        /// loading settings.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e) 
        {
            try {
                int iCheckCustomEffectID = 0;
                // ProtocolDefine.iProfile is the zero-based row and is set before the sender
                // check, so it updates even for other senders.
                ProtocolDefine.iProfile = lvProfileOnKb.SelectedIndex;
                if ((ListView)sender == lvProfileOnKb)
                {
                    // Waits 1.5 seconds on the calling thread before changing the device profile.
                    Thread.Sleep(1500);

                    // Returns every row to read-only with a hand cursor and hides all apply
                    // images, ending any name edit in progress.
                    for (int i=0; i < PROFILE.Length; i++)
                    {
                        tbContent[i].IsReadOnly = true;
                        tbContent[i].Cursor = Cursors.Hand;
                        imgApply[i].Visibility = Visibility.Hidden;
                    }

                    // Default goes to the device as profile 0; other rows as row + 1, e.g.
                    // "Profile 3" at row 2 is applied as 3.
                    if (PROFILE[lvProfileOnKb.SelectedIndex].Equals("Default"))
                    {
                        Interface.getInstance().applyProfile(0);
                    }
                    else
                    {
                        Interface.getInstance().applyProfile(lvProfileOnKb.SelectedIndex + 1);
                    }

                    // Saves the one-based selection that the first showing reads back into
                    // SelectedIndex.
                    IniHelper.getInstance().setConfig("Config", "Profile", (lvProfileOnKb.SelectedIndex + 1).ToString());
                    iProfileIndex = lvProfileOnKb.SelectedIndex + 1;
                    // Moves IniHelper to the selected profile; getProfile, setProfile and
                    // OnTextChanged all depend on this.
                    IniHelper.getInstance().setProfileIndex(iProfileIndex);

                    // Clears the Quicksand and Starry Night change flags before the custom-effect
                    // profile index is switched.
                    Customize_Effect.getInstance().m_bQuickSandChangeFlag = false;
                    Customize_Effect.getInstance().m_bStarryNightChangeFlag = false;
                    IniHelper.getInstance().setCEProfileIndex(iProfileIndex);

                    // The Default row only shows masks over both panels, so its settings are not
                    // loaded into Customize and the agent is not notified.
                    if (PROFILE[lvProfileOnKb.SelectedIndex].Equals("Default"))
                    {
                        Customize.getInstance().defaultMaskCanvas.Visibility = Visibility.Visible;
                        Lighting.getInstance().defaultMaskCanvas.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        Customize.getInstance().defaultMaskCanvas.Visibility = Visibility.Hidden;
                        Lighting.getInstance().defaultMaskCanvas.Visibility = Visibility.Hidden;
                        // Loads the selected profile into Customize and then refreshes every cell
                        // of the 16 by 8 grid.
                        Customize.getInstance().LoadProfile();
                        for (int i = 0; i < COL; i++)
                        {
                            for (int j = 0; j < ROW; j++)
                            {
                                Customize.getInstance().updateSelectedMode(i, j);
                            }
                        }

                        // Only when the Lighting panel is visible, the stored "Customize Effect"
                        // number of this profile (iProfile + 1, the same as iProfileIndex) is read
                        // and passed to Choice.
                        if (Lighting.getInstance().Visibility == Visibility.Visible)
                        {
                            IniHelper.getInstance().setCEProfileIndex(ProtocolDefine.iProfile + 1);
                            iCheckCustomEffectID = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Customize Effect"));
                            Lighting.getInstance().Choice(iCheckCustomEffectID);  //check which effect customize effect page was displaying. 
                        }

                        // Sends command 28677 with empty text through SendCopyData; this happens
                        // only for the five user profiles.
                        SendDataToAgent.getInstance().SendCopyData(28677, "");
                    }
                }
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][OnSelectionChanged] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Each panel's visibility follows its own radio button, so if neither is checked both
        /// panels are hidden.
        /// </summary>
        private void OnCheck(object sender, RoutedEventArgs e)
        {
            try {
                if (rbCustomize.IsChecked == true)
                {
                    Customize.getInstance().Visibility = Visibility.Visible;
                }
                else
                {
                    Customize.getInstance().Visibility = Visibility.Hidden;
                }

                if (rbLighting.IsChecked == true)
                {
                    Lighting.getInstance().Visibility = Visibility.Visible;
                }
                else
                {
                    Lighting.getInstance().Visibility = Visibility.Hidden;
                }
            } catch (Exception ex) {
                OutputDebugString("[Claymore][MainPage][OnCheck] Exception: " + ex.Message.ToString());
            }
        }
        #endregion

        #region MultiLanguages
        /// <summary>
        /// Only stores the code; it takes effect on the first showing or on the next
        /// LoadMultiLanguages call.
        /// </summary>
        public void SetLanguage(int iLanguageCode) {
            m_iLanguageCode = iLanguageCode;
        }

        /// <summary>
        /// Sets this page's tab captions, link tooltips and sync-mask text.
        /// </summary>
        private void LoadMultiLanguages_MainPage(int iLanguageCode)
        {
            try {
                rbCustomize.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Customize");
                rbLighting.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Lighting");

                // Needs tipLink filled by InitProfileOnKb; a null entry throws, and the sync text
                // below is then left unset.
                for (int i = 0; i < PROFILE.Length; i++)
                {
                    tipLink[i].Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Link to program");
                }

                TbSyncInfo.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "All the Armoury devices are in lighting synchronization mode. Please disable this in the SYNC section before customizing the lighting effects on each individual device.");
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][MainPage][LoadMultiLanguages_MainPage] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sets the Customize panel's captions, with DEFAULT forced to upper case.
        /// </summary>
        private void LoadMultiLanguages_Customize(int iLanguageCode)
        {
            try {
                Customize.getInstance().lblGamingMode.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "GAMING MODE");
                Customize.getInstance().btnDefault.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "DEFAULT").ToUpper();
                Customize.getInstance().btnSave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SAVE");
                Customize.getInstance().tbDefault.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "This is the Default Profile, all items are fixed. Please select Profile 1 to Profile 5 for customization");
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][MainPage][LoadMultiLanguages_Customize] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Translates the key-assignment panel; its three combo boxes are rebuilt from the KeyTable
        /// arrays rather than renamed.
        /// </summary>
        private void LoadMultiLanguages_KeyAssignment(int iLanguageCode)
        {
            try {
                int iSelectedIndex = -1;
                Customize_KeyAssignment.getInstance().tbDefault.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Default");
                Customize_KeyAssignment.getInstance().tbKbFunc.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Keyboard Function");
                Customize_KeyAssignment.getInstance().tbMsFunc.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Mouse Function");
                Customize_KeyAssignment.getInstance().tbMacro.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Macro");
                Customize_KeyAssignment.getInstance().tbLaunchProgram.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Launch Program");
                Customize_KeyAssignment.getInstance().tbMultiMedia.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Multi-media");
                Customize_KeyAssignment.getInstance().tbWinShortcuts.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Windows Shortcuts");
                Customize_KeyAssignment.getInstance().tbDisable.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "Disable");
                Customize_KeyAssignment.getInstance().rbLaunchPro.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "LAUNCH PROGRAM").ToUpper() + ":";
                Customize_KeyAssignment.getInstance().rbLaunchWeb.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "LAUNCH WEBSITE").ToUpper() + ":";

                // The selection is saved before Clear and restored after, e.g. index 3 is selected
                // again once the translated items are added, which holds while the KeyTable array
                // keeps its length and order.
                iSelectedIndex = Customize_KeyAssignment.getInstance().cbMouseFunc.SelectedIndex;
                Customize_KeyAssignment.getInstance().cbMouseFunc.Items.Clear();
                for (int i = 0; i < KeyTable.MOUSE_NAME.Length; i++)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, KeyTable.MOUSE_NAME[i]);
                    Customize_KeyAssignment.getInstance().cbMouseFunc.Items.Add(item);
                }
                Customize_KeyAssignment.getInstance().cbMouseFunc.SelectedIndex = iSelectedIndex;

                iSelectedIndex = Customize_KeyAssignment.getInstance().cbMultimedia.SelectedIndex;
                Customize_KeyAssignment.getInstance().cbMultimedia.Items.Clear();
                for (int i = 0; i < KeyTable.MULTIMEDIA.Length; i++) 
                {
                    ComboBoxItem item = new ComboBoxItem(); 
                    item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, KeyTable.MULTIMEDIA[i]);
                    Customize_KeyAssignment.getInstance().cbMultimedia.Items.Add(item);
                }
                Customize_KeyAssignment.getInstance().cbMultimedia.SelectedIndex = iSelectedIndex;

                iSelectedIndex = Customize_KeyAssignment.getInstance().cbWinShortcut.SelectedIndex;
                Customize_KeyAssignment.getInstance().cbWinShortcut.Items.Clear();
                for (int i = 0; i < KeyTable.WINDOWS_SHORTCUTS.Length; i++)
                {
                    ComboBoxItem item = new ComboBoxItem(); 
                    item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, KeyTable.WINDOWS_SHORTCUTS[i]);
                    Customize_KeyAssignment.getInstance().cbWinShortcut.Items.Add(item);
                }
                Customize_KeyAssignment.getInstance().cbWinShortcut.SelectedIndex = iSelectedIndex;

                Customize_KeyAssignment.getInstance().btnOK.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "OK");
                Customize_KeyAssignment.getInstance().btnCancel.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "CANCEL");
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][MainPage][LoadMultiLanguages_KeyAssignment] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Sets the link-program panel's title, buttons and tooltip.
        /// </summary>
        private void LoadMultiLanguages_Link(int iLanguageCode)
        {
            try {
                LinkProgram.getInstance().lblTitle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Link to program");
                LinkProgram.getInstance().btnOK.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "OK");
                LinkProgram.getInstance().btnCancel.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "CANCEL");
                LinkProgram.getInstance().tipLinkProgram.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Link to program");
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][MainPage][LoadMultiLanguages_Link] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The first call fills lvEffect with one item per Lighting.EFFECT name; later calls rename
        /// the existing items in place, so the list keeps its items and selection.
        /// </summary>
        private void LoadMultiLanguages_Lighting(int iLanguageCode)
        {
            try {
                if (Lighting.getInstance().lvEffect.Items.Count <= 0)
                {
                    for (int i = 0; (i < Lighting.EFFECT.Length); i++)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, Lighting.EFFECT[i]);
                        Lighting.getInstance().lvEffect.Items.Add(item);
                    }
                }
                else
                {
                    for (int i = 0; (i < Lighting.EFFECT.Length); i++)
                    {
                        ListViewItem item = Lighting.getInstance().lvEffect.Items[i] as ListViewItem;
                        if (item == null)
                        {
                            item = (Customize_Effect.getInstance().lvEffect.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem);
                        }
                        item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, Lighting.EFFECT[i]);
                    }
                }

                // Static, Breathing, Color Cycle and Off share the "COLOR" and "RANDOM" captions;
                // RANDOM and RAINBOW are forced to upper case.
                Lighting.getInstance().lblTitle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "EFFECTS");
                Lighting.getInstance().ckSync.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Sync lighting effects on Aura compatible keyboards and mice.");
                Lighting.getInstance().lblColor_Static.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().lblRandom_Static.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().lblColor_Breathing.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().lblRandom_Breathing.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().lblColor_ColorCycle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().lblRandom_ColorCycle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().rbColor_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().rbRainbow_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RAINBOW").ToUpper();
                Lighting.getInstance().rbColor_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().rbRandom_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().rbColor_Reactive.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().rbRandom_Reactive.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().rbColor_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().rbRandom_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().rbColor_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().rbRandom_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().lblCustomEffect_setting.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "CUSTOM EFFECT SETTINGS").ToUpper();
                Lighting.getInstance().lblColor_Off.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Lighting.getInstance().lblRandom_Off.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Lighting.getInstance().btnDefault.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "DEFAULT").ToUpper();
                Lighting.getInstance().btnSave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SAVE");
                Lighting.getInstance().tbDefault.Text = MultiLang.getInstance().getLanguageString(iLanguageCode, "This is the Default Profile, all items are fixed. Please select Profile 1 to Profile 5 for customization");
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][MainPage][LoadMultiLanguages_Lighting] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds or renames lvAddEffect from Customize_Effect.EFFECT in the same way, sets the
        /// editor captions, then renames the rows of lvEffect.
        /// </summary>
        private void LoadMultiLanguages_CustomEffect(int iLanguageCode)
        {
            try {
                if (Customize_Effect.getInstance().lvAddEffect.Items.Count <= 0)
                {
                    for (int i = 0; (i < Customize_Effect.EFFECT.Length); i++)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, Customize_Effect.EFFECT[i]);
                        Customize_Effect.getInstance().lvAddEffect.Items.Add(item);
                    }
                }
                else
                {
                    for (int i = 0; (i < Customize_Effect.EFFECT.Length); i++)
                    {
                        ListViewItem item = (ListViewItem)(Customize_Effect.getInstance().lvAddEffect.Items[i] as ListViewItem);
                        if (item == null)
                        {
                            item = (Customize_Effect.getInstance().lvAddEffect.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem);
                        }
                        item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, Customize_Effect.EFFECT[i]);
                    }
                }

                Customize_Effect.getInstance().lblCustomEffectSettings.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "CUSTOM EFFECT SETTINGS");
                Customize_Effect.getInstance().lblGamingPresets.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Gaming Presets");
                Customize_Effect.getInstance().lblEffect.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "EFFECTS");
                Customize_Effect.getInstance().lblColor_Static.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Customize_Effect.getInstance().lblColor_Breathing.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Customize_Effect.getInstance().lblSpeed_Breathing.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SPEED");
                Customize_Effect.getInstance().rbSpeed_Slow_Breathing.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Slow");
                Customize_Effect.getInstance().rbSpeed_Normal_Breathing.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Normal");
                Customize_Effect.getInstance().rbSpeed_Fast_Breathing.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Fast");
                Customize_Effect.getInstance().lblSpeed_ColorCycle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SPEED");
                Customize_Effect.getInstance().rbSpeed_Slow_ColorCycle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Slow");
                Customize_Effect.getInstance().rbSpeed_Normal_ColorCycle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Normal");
                Customize_Effect.getInstance().rbSpeed_Fast_ColorCycle.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Fast");
                Customize_Effect.getInstance().lblColor_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Customize_Effect.getInstance().lblColorPattern_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR PATTERN");
                Customize_Effect.getInstance().lblSpeed_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SPEED");
                Customize_Effect.getInstance().rbSpeed_Slow_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Slow");
                Customize_Effect.getInstance().rbSpeed_Normal_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Normal");
                Customize_Effect.getInstance().rbSpeed_Fast_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Fast");
                Customize_Effect.getInstance().lblDirection_Wave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "DIRECTION");
                Customize_Effect.getInstance().lblColor_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Customize_Effect.getInstance().lblRandom_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Customize_Effect.getInstance().lblSpeed_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SPEED");
                Customize_Effect.getInstance().rbSpeed_Slow_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Slow");
                Customize_Effect.getInstance().rbSpeed_Normal_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Normal");
                Customize_Effect.getInstance().rbSpeed_Fast_Ripple.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Fast");
                Customize_Effect.getInstance().lblColor_Reactive.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Customize_Effect.getInstance().lblSpeed_Reactive.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SPEED");
                Customize_Effect.getInstance().rbSpeed_Slow_Reactive.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Slow");
                Customize_Effect.getInstance().rbSpeed_Normal_Reactive.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Normal");
                Customize_Effect.getInstance().rbSpeed_Fast_Reactive.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Fast");
                Customize_Effect.getInstance().lblColor_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Customize_Effect.getInstance().lblSky_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Sky");
                Customize_Effect.getInstance().lblStar_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Star");
                Customize_Effect.getInstance().rbStarRandom_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Customize_Effect.getInstance().rbSkyOff_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Off");
                Customize_Effect.getInstance().lblSpeed_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SPEED");
                Customize_Effect.getInstance().rbSpeed_Slow_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Slow");
                Customize_Effect.getInstance().rbSpeed_Normal_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Normal");
                Customize_Effect.getInstance().rbSpeed_Fast_StarryNight.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Fast");
                Customize_Effect.getInstance().lblColor_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "COLOR");
                Customize_Effect.getInstance().lblRandom_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "RANDOM").ToUpper();
                Customize_Effect.getInstance().lblSpeed_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SPEED");
                Customize_Effect.getInstance().rbSpeed_Slow_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Slow");
                Customize_Effect.getInstance().rbSpeed_Normal_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Normal");
                Customize_Effect.getInstance().rbSpeed_Fast_Quicksand.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "Fast");
                Customize_Effect.getInstance().btnBack.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "BACK");
                Customize_Effect.getInstance().btnSave.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "SAVE");
                Customize_Effect.getInstance().ckAll.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "ALL");
                Customize_Effect.getInstance().ckNumbers.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "NUMBERS");
                Customize_Effect.getInstance().ckFnKeys.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "FN KEYS");
                Customize_Effect.getInstance().ckArrowKeys.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, "ARROW KEYS");

                // Stores the translated names of the eight effects in the shared EFFECT array;
                // this happens after lvAddEffect was filled from it above.
                Customize_Effect.EFFECT[0] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Static");
                Customize_Effect.EFFECT[1] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Breathing");
                Customize_Effect.EFFECT[2] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Color Cycle");
                Customize_Effect.EFFECT[3] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Wave");
                Customize_Effect.EFFECT[4] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Ripple");
                Customize_Effect.EFFECT[5] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Reactive");
                Customize_Effect.EFFECT[6] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Starry Night");
                Customize_Effect.EFFECT[7] = MultiLang.getInstance().getLanguageString(iLanguageCode, "Quicksand");
                
                // Row i of lvEffect shows effect number customEffectIndexList[i], e.g. a list of
                // [3, 0] gives row 0 the Wave name and row 1 the Static name.
                for (int i = 0; i < Customize_Effect.getInstance().customEffectIndexList.Count; i++) {
                    ListViewItem item = (ListViewItem)(Customize_Effect.getInstance().lvEffect.Items[i] as ListViewItem);
                    if (item == null)
                    {
                        item = (Customize_Effect.getInstance().lvEffect.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem);
                    }
                    item.Content = MultiLang.getInstance().getLanguageString(iLanguageCode, Customize_Effect.EFFECT[Customize_Effect.getInstance().customEffectIndexList[i]]);
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][MainPage][LoadMultiLanguages_CustomEffect] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Records the code and then translates each area in turn; each helper catches its own
        /// exceptions, so a failure in one area does not stop the areas after it.
        /// </summary>
        public void LoadMultiLanguages(int iLanguageCode)
        {
            m_iLanguageCode = iLanguageCode;
            LoadMultiLanguages_MainPage(iLanguageCode);
            LoadMultiLanguages_Customize(iLanguageCode);
            LoadMultiLanguages_KeyAssignment(iLanguageCode);
            LoadMultiLanguages_Link(iLanguageCode);
            LoadMultiLanguages_Lighting(iLanguageCode);
            LoadMultiLanguages_CustomEffect(iLanguageCode);
        }
        #endregion
    }
}
