/*
 * Handles user edits on the custom-effect page. It covers preset checkboxes that tick or clear
 * fixed groups of key cells, color pickers and RGB text boxes for static, breathing and wave
 * effects, and speed radio buttons for breathing and color-cycle effects. Each edit writes into
 * the m_settings entry for lvEffect.SelectedIndex and enables btnSave; preset and static-color
 * changes are also pushed on at once through SetEffectArray and SetMultiStaticColor. deleteLvItems
 * resets the stored list, key checks and preset keys in the INI and XML profiles. TaskCEEvent
 * saves pending list entries and sends them through Interface, then clears the save flags,
 * re-enables btnBack and hides the loading animation on the dispatcher. The picker handlers set
 * m_bUsingPicker around their writes, and the text-changed handlers skip validation while it is
 * set.
 */
namespace Claymore
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Customize_Effect.xaml 的互動邏輯
    /// </summary>
    public partial class Customize_Effect
    {
        // check Select All
        private void OnCheck(object sender, RoutedEventArgs e)
        {
            // Every handler wraps its body in try and only logs exceptions through
            // OutputDebugString, so a failure stops the handler wherever it was.
            try
            {
                // Any preset change marks the page as changed and sets m_bGamePresetflag, which
                // TaskCEEvent clears again once saving is done.
                btnSave.IsEnabled = true;
                m_bGamePresetflag = true;

                // The sender decides which group is touched and only its branch runs; a sender
                // that matches none still falls through to the apply step at the end.
                if (sender == this.ckAll)
                {
                    if (this.ckAll.IsChecked == true)
                    {
                        // Select All records its own two flags and ticks the five group boxes; the
                        // per-group flags are set only inside their own branches.
                        m_bckAllflag = true;
                        m_bckAllChecked = true;

                       this.ckWASD.IsChecked = true;
                        this.ckQWER.IsChecked = true;
                        this.ckNumbers.IsChecked = true;
                        this.ckFnKeys.IsChecked = true;
                        this.ckArrowKeys.IsChecked = true;
                        // Walks the whole grid, COL columns by 8 rows; cells whose
                        // KeyTable.KEY_CODE is 0 are skipped, so ckKey is never touched at
                        // positions that have no key code.
                        for (int i = 0; i < COL; ++i)
                        {
                            for (int j = 0; j < 8; ++j)
                            {
                                if (KeyTable.KEY_CODE[i, j] == 0) continue;
                                ckKey[i, j].IsChecked = true;
                            }
                        }

                    }
                    else
                    {
                        // Clearing Select All resets its flags and all five group boxes whatever
                        // m_bDeleteEffect holds; only clearing the key grid depends on it.
                        m_bckAllChecked = false;
                        m_bckAllflag = false;
                        ckWASD.IsChecked = false;
                        ckQWER.IsChecked = false;
                        ckNumbers.IsChecked = false;
                        ckFnKeys.IsChecked = false;
                        ckArrowKeys.IsChecked = false;
                        // While m_bDeleteEffect is set, the key checkboxes keep their state and
                        // only the preset boxes are cleared.
                        if (!m_bDeleteEffect)
                        {
                            for (int i = 0; i < COL; ++i)
                            {
                                for (int j = 0; j < 8; ++j)
                                {
                                    if (KeyTable.KEY_CODE[i, j] == 0) continue;
                                    // A key that is checked but disabled stays checked; every
                                    // other key with a code is unchecked. For example, a disabled,
                                    // checked ckKey[3,2] survives, while an enabled one is
                                    // cleared.
                                    if ((ckKey[i, j].IsChecked == true) && (ckKey[i, j].IsEnabled == false)) continue;
                                    ckKey[i, j].IsChecked = false;
                                }
                            }
                        }
                    }

                }
                else if (sender == this.ckWASD)
                {

                    // WASD ticks four fixed cells: [1,7], [2,6], [2,7] and [1,3].
                    if (this.ckWASD.IsChecked == true)
                    {
                        m_bckWASDChecked = true;
                        m_bckWASDflag = true;
                        this.ckKey[1, 7].IsChecked = true;
                        this.ckKey[2, 6].IsChecked = true;
                        this.ckKey[2, 7].IsChecked = true;
                        this.ckKey[1, 3].IsChecked = true;
                    }
                    else if (!m_bDeleteEffect)
                    {
                        // Unchecking follows the Select All rule: each of the four cells is
                        // cleared unless it is both checked and disabled. The group flags are
                        // reset only here, so unchecking while m_bDeleteEffect is set leaves
                        // m_bckWASDChecked true.
                        m_bckWASDChecked = false;
                        m_bckWASDflag = false;
                        // The if has an empty statement as its body and the else does the work, so
                        // the cell is unchecked exactly when it is not both checked and disabled.
                        if ((this.ckKey[1, 7].IsChecked == true) && (this.ckKey[1, 7].IsEnabled == false)) ;
                        else this.ckKey[1, 7].IsChecked = false;
                        if ((this.ckKey[2, 6].IsChecked == true) && (this.ckKey[2, 6].IsEnabled == false)) ;
                        else this.ckKey[2, 6].IsChecked = false;
                        if ((this.ckKey[2, 7].IsChecked == true) && (this.ckKey[2, 7].IsEnabled == false)) ;
                        else this.ckKey[2, 7].IsChecked = false;
                        if ((this.ckKey[1, 3].IsChecked == true) && (this.ckKey[1, 3].IsEnabled == false)) ;
                        else this.ckKey[1, 3].IsChecked = false;
                    }
                }
                else if (sender == this.ckQWER)
                {
                    // QWER ticks [1,6], [1,7], [1,2] and [2,2]; [1,7] is also in the WASD set.
                    if (this.ckQWER.IsChecked == true)
                    {
                        m_bckQWERChecked = true;
                        m_bckQWERflag = true;
                        this.ckKey[1, 6].IsChecked = true;
                        this.ckKey[1, 7].IsChecked = true;
                        this.ckKey[1, 2].IsChecked = true;
                        this.ckKey[2, 2].IsChecked = true;
                    }
                    else if (!m_bDeleteEffect)
                    {
                        m_bckQWERChecked = false;
                        m_bckQWERflag = false;

                        if ((this.ckKey[1, 6].IsChecked == true) && (this.ckKey[1, 6].IsEnabled == false)) ;
                        else this.ckKey[1, 6].IsChecked = false;
                        // Because [1,7] is shared, unchecking QWER clears it even while WASD is
                        // still checked, unless the cell is checked and disabled.
                        if ((this.ckKey[1, 7].IsChecked == true) && (this.ckKey[1, 7].IsEnabled == false)) ;
                        else this.ckKey[1, 7].IsChecked = false;
                        if ((this.ckKey[1, 2].IsChecked == true) && (this.ckKey[1, 2].IsEnabled == false)) ;
                        else this.ckKey[1, 2].IsChecked = false;
                        if ((this.ckKey[2, 2].IsChecked == true) && (this.ckKey[2, 2].IsEnabled == false)) ;
                        else this.ckKey[2, 2].IsChecked = false;
                    }
                }
                else if (sender == this.ckNumbers)
                {
                    // Numbers ticks ten cells: [0,6], [0,7], and row 1 of columns 1 through 8.
                    if (this.ckNumbers.IsChecked == true)
                    {
                        m_bckNumbersChecked = true;
                        m_bckNumbersflag = true;
                        this.ckKey[0, 6].IsChecked = true;
                        this.ckKey[0, 7].IsChecked = true;
                        for (int i = 1; i <= 8; ++i)
                            this.ckKey[i, 1].IsChecked = true;
                    }
                    else if (!m_bDeleteEffect)
                    {
                        m_bckNumbersChecked = false;
                        m_bckNumbersflag = false;
                        if ((this.ckKey[0, 6].IsChecked == true) && (this.ckKey[0, 6].IsEnabled == false)) ;
                        else this.ckKey[0, 6].IsChecked = false;
                        if ((this.ckKey[0, 7].IsChecked == true) && (this.ckKey[0, 7].IsEnabled == false)) ;
                        else this.ckKey[0, 7].IsChecked = false;
                        // Mirrors the checking loop, i from 1 to 8 inclusive in row 1, so the same
                        // ten cells are considered for clearing.
                        for (int i = 1; i <= 8; ++i)
                        {
                            if ((this.ckKey[i, 1].IsChecked == true) && (this.ckKey[i, 1].IsEnabled == false)) ;
                            else this.ckKey[i, 1].IsChecked = false;
                        }
                    }
                }
                else if (sender == this.ckFnKeys)
                {
                    // Function keys tick twelve cells: row 0 of columns 1 through 10, plus [5,6]
                    // and [5,7].
                    if (this.ckFnKeys.IsChecked == true)
                    {
                        m_bckFnKeysChecked = true;
                        m_bckFnKeysflag = true;
                        for (int i = 1; i <= 10; ++i)
                            this.ckKey[i, 0].IsChecked = true;
                        this.ckKey[5, 6].IsChecked = true;
                        this.ckKey[5, 7].IsChecked = true;
                    }
                    else if (!m_bDeleteEffect)
                    {
                        m_bckFnKeysChecked = false;
                        m_bckFnKeysflag = false;
                        for (int i = 1; i <= 10; ++i)
                        {
                            if ((this.ckKey[i, 0].IsChecked == true) && (this.ckKey[i, 0].IsEnabled == false)) ;
                            else this.ckKey[i, 0].IsChecked = false;
                        }
                        if ((this.ckKey[5, 6].IsChecked == true) && (this.ckKey[5, 6].IsEnabled == false)) ;
                        else this.ckKey[5, 6].IsChecked = false;
                        if ((this.ckKey[5, 7].IsChecked == true) && (this.ckKey[5, 7].IsEnabled == false)) ;
                        else this.ckKey[5, 7].IsChecked = false;
                    }
                }
                else if (sender == this.ckArrowKeys)
                {
                    // Arrow keys tick [10,7], [10,6], [11,5] and [11,4].
                    if (this.ckArrowKeys.IsChecked == true)
                    {
                        m_bckArrowKeysChecked = true;
                        m_bckArrowKeysflag = true;
                        this.ckKey[10, 7].IsChecked = true;
                        this.ckKey[10, 6].IsChecked = true;
                        this.ckKey[11, 5].IsChecked = true;
                        this.ckKey[11, 4].IsChecked = true;
                    }
                    else if (!m_bDeleteEffect)
                    {
                        m_bckArrowKeysChecked = false;
                        m_bckArrowKeysflag = false;
                        if ((this.ckKey[10, 7].IsChecked == true) && (this.ckKey[10, 7].IsEnabled == false)) ;
                        else this.ckKey[10, 7].IsChecked = false;
                        if ((this.ckKey[10, 6].IsChecked == true) && (this.ckKey[10, 6].IsEnabled == false)) ;
                        else this.ckKey[10, 6].IsChecked = false;
                        if ((this.ckKey[11, 5].IsChecked == true) && (this.ckKey[11, 5].IsEnabled == false)) ;
                        else this.ckKey[11, 5].IsChecked = false;
                        if ((this.ckKey[11, 4].IsChecked == true) && (this.ckKey[11, 4].IsEnabled == false)) ;
                        else this.ckKey[11, 4].IsChecked = false;
                    }
                }

                // Changes are applied only when an effect is selected. With SelectedIndex -1 the
                // checkbox states change, but SetEffectArray and SetMultiStaticColor are not
                // called.
                if (this.lvEffect.SelectedIndex > -1)
                {
                    this.SetEffectArray();
                    this.SetMultiStaticColor();
                }
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnCheck] Exception: " + ex.Message.ToString()); }
        }

        // ListView MouseDown event
        private void OnMouseLeftButtonDown_ListView(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // listview is Listview after MouseDown ListView                
                this.lvEffect.Visibility = Visibility.Visible;
                // Clicking the list swaps back from lvAddEffect to lvEffect, so after the click
                // only lvEffect is shown.
                this.lvAddEffect.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_ListView] Exception: " + ex.Message.ToString()); }
        }

        /// <summary>
        /// For each preset box that is both checked and enabled, writes "0" under its key in the
        /// GamingPresets section; boxes that are unchecked or disabled keep their stored value.
        /// </summary>
        private void checkGamePresetDet(int Index)
        {
            if ((this.ckAll.IsChecked == true) && (this.ckAll.IsEnabled == true)) IniHelper.getInstance().setCEProfile("GamingPresets", "ckAll", "0");
            if ((this.ckWASD.IsChecked == true) && (this.ckWASD.IsEnabled == true)) IniHelper.getInstance().setCEProfile("GamingPresets", "ckWASD", "0");
            if ((this.ckQWER.IsChecked == true) && (this.ckQWER.IsEnabled == true)) IniHelper.getInstance().setCEProfile("GamingPresets", "ckQWER", "0");
            if ((this.ckNumbers.IsChecked == true) && (this.ckNumbers.IsEnabled == true)) IniHelper.getInstance().setCEProfile("GamingPresets", "ckNumbers", "0");
            if ((this.ckFnKeys.IsChecked == true) && (this.ckFnKeys.IsEnabled == true)) IniHelper.getInstance().setCEProfile("GamingPresets", "ckFnKeys", "0");
            if ((this.ckArrowKeys.IsChecked == true) && (this.ckArrowKeys.IsEnabled == true)) IniHelper.getInstance().setCEProfile("GamingPresets", "ckArrowKeys", "0");
        }

        private void deleteLvItems()
        {
            // The stored count sets how many list entries are cleared; with a count of 3, keys
            // Index1, Index2 and Index3 are each set to "-1".
            int iTotal = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Group Listview Count"));
            for (int j = 0; j < iTotal; ++j)
                IniHelper.getInstance().setCEProfile("List View", "Index" + (j + 1).ToString(), "-1");

            for (int i = 0; i < COL; ++i)
            {
                for (int j = 0; j < 8; ++j)
                {
                    // customEffectSettings is flat with eight entries per column, so cell [i, j]
                    // sits at 8 * i + j; for example, [2,3] is entry 19. Only entries whose
                    // strIscheck parses to 1 are reset to "0".
                    int itemp = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * i + j].strIscheck);
                    if (itemp == 1)      // iscck == true
                    {
                        m_customEffectInfo.customEffectSettings[8 * i + j].strIscheck = "0";     // iscck == false
                    }
                }
            }
            // The cleared key checks are written to the XML profile of MainPage's current profile
            // index before the in-memory effect numbers and checkbox state are reset.
            XmlHelper.getInstance().WriteCustomEffectProfile(MainPage.getInstance().iProfileIndex, m_customEffectInfo);
            // Zeroes every one of the EFFECT_SIZE slots in iEffect_Number.
            for (int i = 0; i < EFFECT_SIZE; ++i)
                iEffect_Number[i] = 0;

            this.EmptyCheckBoxState();
            // All six preset keys and the list count are reset to "0", so a later read of "Group
            // Listview Count" sees an empty list and the clearing loop above does nothing.
            IniHelper.getInstance().setCEProfile("GamingPresets", "ckAll", "0");
            IniHelper.getInstance().setCEProfile("GamingPresets", "ckWASD", "0");
            IniHelper.getInstance().setCEProfile("GamingPresets", "ckQWER", "0");
            IniHelper.getInstance().setCEProfile("GamingPresets", "ckNumbers", "0");
            IniHelper.getInstance().setCEProfile("GamingPresets", "ckFnKeys", "0");
            IniHelper.getInstance().setCEProfile("GamingPresets", "ckArrowKeys", "0");
            IniHelper.getInstance().setCEProfile("Profile", "Group Listview Count", "0");

        }

        private void TaskCEEvent()
        {
            // The stored count is how many list entries were already saved. If lvEffect has that
            // many items, only the entry at iSameIndex is saved again; if it has more, each new
            // entry is saved in turn. For example, a stored 2 with 4 items saves indexes 2 and 3.
            // With fewer items than stored, nothing is saved.
            int iIndex = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Group Listview Count"));
            if (this.lvEffect.Items.Count == iIndex)
                this.SaveKeys(ProtocolDefine.iProfile, iSameIndex);
            else
            {
                while (this.lvEffect.Items.Count > iIndex)
                {
                    this.SaveKeys(ProtocolDefine.iProfile, iIndex);
                    ++iIndex;
                }
            }
            
            // setMultiStatic is sent at most once, and only if some slot of m_iEffectId holds 0;
            // the break stops at the first such slot.
            for (int i = 0; i < EFFECT_SIZE; i++)
            {
                if ( m_iEffectId[i] == 0)
                {                    
                    Interface.getInstance().setMultiStatic(m_protocolInfo);
                    break;
                }
            }
            
            // The effect group is sent after the per-entry saves and the optional static color,
            // using the same m_protocolInfo.
            Interface.getInstance().setEffectGroup(m_protocolInfo);
            // The reset is queued to the thread pool and then posted with BeginInvoke to the
            // window's Dispatcher. It therefore runs asynchronously on the UI thread rather than
            // inside this call, since WPF controls such as btnBack may only be changed on that
            // thread.
            ThreadPool.QueueUserWorkItem(delegate
            {
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    m_bMultiSaveflag = false;
                    m_bGamePresetflag = false;
                    this.btnBack.IsEnabled = true;
                    this.loadingCEanimation.Visibility = Visibility.Collapsed;
                }), null);
            });

        }

        // Mouse 'LeftMouseDown' event handler of Static effects
        private void OnMouseLeftButtonDown_Static(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // m_bUsingPicker stays set while the RGB boxes are written, so
                // OnTextChanged_Static returns at once and does not check the new values against
                // the triangle or reset them.
                m_bUsingPicker = true;
                // The selected effect's picker position is converted from HSL to RGB. The same
                // three values go into the text boxes and into iColor[0], [1] and [2] as red,
                // green and blue.
                ColorElements color = this.m_colorPicker[this.lvEffect.SelectedIndex].HSLtoRGB();
                this.m_colorR[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.R));
                this.m_colorG[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.G));
                this.m_colorB[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.B));
                this.m_settings[this.lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(color.R);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(color.G);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(color.B);
                // Static colors are pushed on at once; the breathing and wave handlers only store
                // the color.
                this.SetMultiStaticColor();
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_Static] Exception: " + ex.Message.ToString()); }
        }

        // Mouse 'PreviewMouseMove' event handler of Static effects
        private void OnPreviewMouseMove_Static(object sender, MouseEventArgs e)
        {
            try
            {
                // Moves count only while the left button is held, so hovering over the picker
                // changes nothing.
                if (e.LeftButton != MouseButtonState.Pressed) return;

                m_bUsingPicker = true;
                ColorElements color = this.m_colorPicker[this.lvEffect.SelectedIndex].HSLtoRGB();
                this.m_colorR[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.R));
                this.m_colorG[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.G));
                this.m_colorB[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.B));
                this.m_settings[this.lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(color.R);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(color.G);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(color.B);
                this.SetMultiStaticColor();
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnPreviewMouseMove_Static] Exception: " + ex.Message.ToString()); }
        }

        // Click event handler of Static effects
        private void OnClick_Static(object sender, EventArgs e)
        {

        }

        // TextChanged event handler of Static effects
        private void OnTextChanged_Static(object Sender, TextChangedEventArgs e)
        {
            try
            {
                // The early return keeps picker-driven writes from being validated here; the check
                // below always runs with the flag clear.
                if (m_bUsingPicker) return;
                if (!m_bUsingPicker)
                {
                    // A negative value in any box restores all three boxes to the last accepted
                    // color before the conversion.
                    if (this.ucColorR_Static.getValue() < 0 || this.ucColorG_Static.getValue() < 0 || this.ucColorB_Static.getValue() < 0)
                    {
                        ucColorR_Static.setValue(m_iLastColorR_Static);
                        ucColorG_Static.setValue(m_iLastColorG_Static);
                        ucColorB_Static.setValue(m_iLastColorB_Static);
                    }
                    // A typed color is accepted only if its picker position lies inside the
                    // triangle. The X range widens with Y: at Y = 0 both bounds round to 47, so
                    // only X = 47 passes, and at Y = 50 X may run from 18 to 76. Y must also lie
                    // between 0 and the height of TriangleGrid.
                    Point pos = ucColorPicker_Static.RGBtoHSL(ucColorR_Static.getValue(), ucColorG_Static.getValue(), ucColorB_Static.getValue());
                    if (pos.X >= Math.Round((81.4 - pos.Y) / 1.732, 0) && pos.X <= Math.Round((pos.Y + 81.404) / 1.732, 0) && pos.Y >= 0 && pos.Y <= ucColorPicker_Static.TriangleGrid.Height)
                    {
                        // An accepted color becomes the fallback for later rejected input.
                        m_iLastColorR_Static = ucColorR_Static.getValue();
                        m_iLastColorG_Static = ucColorG_Static.getValue();
                        m_iLastColorB_Static = ucColorB_Static.getValue();
                    }
                    else if (!ucColorR_Static.bDoNotTriggerTextChange)
                    {
                        ucColorR_Static.setValue(m_iLastColorR_Static);
                        ucColorG_Static.setValue(m_iLastColorG_Static);
                        ucColorB_Static.setValue(m_iLastColorB_Static);
                    }
                    else
                        return;
                }
                // Reached after an accepted color or a restore, so the static color sent matches
                // what the boxes show.
                SetMultiStaticColor();
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnTextChanged_Static] Exception: " + ex.Message.ToString()); }
        }

        // Mouse 'LeftMouseDown' event handler of Breathing effects
        private void OnMouseLeftButtonDown_Breathing(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Follows the same flow as the static handler, but the breathing color is only
                // stored in m_settings and not sent on.
                m_bUsingPicker = true;
                ColorElements color = this.m_colorPicker[this.lvEffect.SelectedIndex].HSLtoRGB();
                this.m_colorR[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.R));
                this.m_colorG[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.G));
                this.m_colorB[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.B));
                this.m_settings[this.lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(color.R);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(color.G);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(color.B);
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_Breathing] Exception: " + ex.Message.ToString()); }
        }

        // Mouse 'PreviewMouseMove' event handler of Breathing effects
        private void OnPreviewMouseMove_Breathing(object sender, MouseEventArgs e)
        {
            try
            {
                // As in the static handler, only drags with the left button held update the color,
                // once per move event.
                if (e.LeftButton != MouseButtonState.Pressed) return;

                m_bUsingPicker = true;
                ColorElements color = this.m_colorPicker[this.lvEffect.SelectedIndex].HSLtoRGB();
                this.m_colorR[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.R));
                this.m_colorG[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.G));
                this.m_colorB[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.B));
                this.m_settings[this.lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(color.R);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(color.G);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(color.B);
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnPreviewMouseMove_Breathing] Exception: " + ex.Message.ToString()); }
        }

        // 'Click' event handler of 'rbSpeed' RadionButton of Breathing effects 
        private void OnCheck_RadioButton_Breathing(object sender, RoutedEventArgs e)
        {
            try
            {
                // Speed is stored on the selected effect as 0 for slow, 1 for normal and 2 for
                // fast; only the button that raised the event writes a value, and only if it is
                // now checked.
                if (sender == this.rbSpeed_Slow_Breathing)
                {
                    if (this.rbSpeed_Slow_Breathing.IsChecked == true)
                        this.m_settings[this.lvEffect.SelectedIndex].iSpeed = 0;
                }
                else if (sender == this.rbSpeed_Normal_Breathing)
                {
                    if (this.rbSpeed_Normal_Breathing.IsChecked == true)
                        this.m_settings[this.lvEffect.SelectedIndex].iSpeed = 1;
                }
                else if (sender == this.rbSpeed_Fast_Breathing)
                {
                    if (this.rbSpeed_Fast_Breathing.IsChecked == true)
                        this.m_settings[this.lvEffect.SelectedIndex].iSpeed = 2;
                }
                // btnSave is enabled even when the sender matched none of the three buttons.
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnCheck_RadioButton_Breathing] Exception: " + ex.Message.ToString()); }
        }

        // Click event handler of Breathing effects
        private void OnClick_Breathing(object sender, EventArgs e)
        {

        }

        // TextChanged event handler of Breathing effects
        private void OnTextChanged_Breathing(object Sender, TextChangedEventArgs e)
        {
            try
            {
                // Mirrors OnTextChanged_Static using the breathing boxes and fallback fields with
                // the same triangle bounds, but never calls SetMultiStaticColor.
                if (m_bUsingPicker) return;
                if (!m_bUsingPicker)
                {
                    if (this.ucColorR_Breathing.getValue() < 0 || this.ucColorG_Breathing.getValue() < 0 || this.ucColorB_Breathing.getValue() < 0)
                    {
                        ucColorR_Breathing.setValue(m_iLastColorR_Breathing);
                        ucColorG_Breathing.setValue(m_iLastColorG_Breathing);
                        ucColorB_Breathing.setValue(m_iLastColorB_Breathing);
                    }
                    Point pos = ucColorPicker_Breathing.RGBtoHSL(ucColorR_Breathing.getValue(), ucColorG_Breathing.getValue(), ucColorB_Breathing.getValue());
                    if (pos.X >= Math.Round((81.4 - pos.Y) / 1.732, 0) && pos.X <= Math.Round((pos.Y + 81.404) / 1.732, 0) && pos.Y >= 0 && pos.Y <= ucColorPicker_Breathing.TriangleGrid.Height)
                    {
                        m_iLastColorR_Breathing = ucColorR_Breathing.getValue();
                        m_iLastColorG_Breathing = ucColorG_Breathing.getValue();
                        m_iLastColorB_Breathing = ucColorB_Breathing.getValue();
                    }
                    else if (!ucColorR_Breathing.bDoNotTriggerTextChange)
                    {
                        ucColorR_Breathing.setValue(m_iLastColorR_Breathing);
                        ucColorG_Breathing.setValue(m_iLastColorG_Breathing);
                        ucColorB_Breathing.setValue(m_iLastColorB_Breathing);
                    }
                    else
                        return;
                }
                // Only accepted or restored colors enable save; the bDoNotTriggerTextChange path
                // has already returned.
                btnSave.IsEnabled = true;
            }
            catch (Exception ex){ OutputDebugString("[Claymore][Customize_Effect][OnTextChanged_Breathing] Exception: " + ex.Message.ToString()); }
        }

        // 'Click' event handler of 'rbSpeed' RadionButton of ColorCcle effects 
        private void OnCheck_RadioButton_ColorCycle(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the same 0, 1, 2 speed encoding as the breathing buttons, written to the
                // selected entry of m_settings.
                if (sender == this.rbSpeed_Slow_ColorCycle)
                {
                    if (this.rbSpeed_Slow_ColorCycle.IsChecked == true)
                        this.m_settings[this.lvEffect.SelectedIndex].iSpeed = 0;
                }
                else if (sender == this.rbSpeed_Normal_ColorCycle)
                {
                    if (this.rbSpeed_Normal_ColorCycle.IsChecked == true)
                        this.m_settings[this.lvEffect.SelectedIndex].iSpeed = 1;
                }
                else if (sender == this.rbSpeed_Fast_ColorCycle)
                {
                    if (this.rbSpeed_Fast_ColorCycle.IsChecked == true)
                        this.m_settings[this.lvEffect.SelectedIndex].iSpeed = 2;
                }
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnCheck_RadioButton_ColorCycle] Exception: " + ex.Message.ToString()); }
        }

        // Mouse 'LeftMouseDown' event handler of Wave effects
        private void OnMouseLeftButtonDown_Wave(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Follows the breathing flow: convert the picker's HSL point to RGB, fill the
                // three boxes and iColor, and store without sending.
                m_bUsingPicker = true;
                ColorElements color = this.m_colorPicker[this.lvEffect.SelectedIndex].HSLtoRGB();
                this.m_colorR[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.R));
                this.m_colorG[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.G));
                this.m_colorB[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.B));
                this.m_settings[this.lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(color.R);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(color.G);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(color.B);
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_Wave] Exception: " + ex.Message.ToString()); }
        }

        // Mouse 'PreviewMouseMove' event handler of Wave effects
        private void OnPreviewMouseMove_Wave(object sender, MouseEventArgs e)
        {
            try
            {
                // Hovering without the left button is ignored; a drag rewrites the wave color on
                // every move event.
                if (e.LeftButton != MouseButtonState.Pressed) return;

                m_bUsingPicker = true;
                ColorElements color = this.m_colorPicker[this.lvEffect.SelectedIndex].HSLtoRGB();
                this.m_colorR[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.R));
                this.m_colorG[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.G));
                this.m_colorB[this.lvEffect.SelectedIndex].setValue(Convert.ToInt32(color.B));
                this.m_settings[this.lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(color.R);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(color.G);
                this.m_settings[this.lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(color.B);
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex) { OutputDebugString("[Claymore][Customize_Effect][OnPreviewMouseMove_Wave] Exception: " + ex.Message.ToString()); }
        }

    }
}
