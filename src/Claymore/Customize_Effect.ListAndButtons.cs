/*
 * Handles the two list views and the command buttons of the custom lighting editor, where a user
 * builds up effect groups and assigns keys to each. Picking an entry in lvAddEffect appends a new
 * group: one Setting, one color picker and one index entry are added side by side, and the group
 * list is shown again. Selecting a group in lvEffect works out its effect id and refills its
 * Setting, either from loaded profile data or from the loaded speed, direction and color fields.
 * It then shows that effect's panel and pushes the result through LoadSettings and SetEffectArray.
 * OnClick drives back, add, delete and save. Delete removes the selected group from every parallel
 * list at the same index, and save builds protocol data for new or changed groups before running
 * TaskCEEvent on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Claymore
{
    public partial class Customize_Effect : UserControl
    {
        /// <summary>
        /// LaunchPad 自定義燈效選擇處理
        /// Launchpad custom effect selection handle.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each error raised inside, including a Convert failure on a non-numeric stored color,
            // is caught below and only written to debug output, so a failing step leaves the
            // remaining steps of this call undone.
            try
            {
                // Choosing an entry in the "add" list creates a new group at the end of lvEffect;
                // selecting an entry in lvEffect loads that group for editing.
                if (sender == lvAddEffect)
                {
                    // A cleared selection reports -1, so both guards keep a deselect or an empty
                    // list from adding a phantom group.
                    if (lvAddEffect.Items.Count <= 0)
                        return;

                    if (lvAddEffect.SelectedIndex < 0)
                        return;

                    // The row index in lvAddEffect is turned into the value kept in
                    // ProtocolDefine.iEffect. Row 0 becomes 176, row 3 becomes 4, row 4 becomes 5
                    // and row 5 becomes 3. Rows 1, 2 and any higher row keep their own index, so
                    // row 2 stays 2.
                    ProtocolDefine.iEffect = lvAddEffect.SelectedIndex;

                    if (ProtocolDefine.iEffect == 0)
                    {
                        ProtocolDefine.iEffect = 176;
                    }
                    else if (ProtocolDefine.iEffect == 3)
                    {
                        ProtocolDefine.iEffect += 1;
                    }
                    else if (ProtocolDefine.iEffect == 4)
                    {
                        ProtocolDefine.iEffect += 1;
                    }
                    else if (ProtocolDefine.iEffect == 5)
                    {
                        ProtocolDefine.iEffect -= 2;
                    }

                    // customEffectIndexList, lvEffect.Items and m_settings all grow by one here,
                    // and the delete handler removes from them at the same position. Together with
                    // the other per-group lists, they must stay index-aligned with lvEffect.
                    customEffectIndexList.Add(lvAddEffect.SelectedIndex);
                    lvEffect.Items.Add(EFFECT[lvAddEffect.SelectedIndex]);
                    ListViewItem li = (ListViewItem)lvAddEffect.Items[lvAddEffect.SelectedIndex];

                    // Every entry whose text lacks the localized "Static" is disabled once added,
                    // so each such effect can be in the group list at most once. Static entries
                    // stay enabled and may be added repeatedly.
                    if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(
                       MainPage.getInstance().m_iLanguageCode, "Static")) == false)
                        li.IsEnabled = false;

                    // The text is saved before the item is deselected and the list hidden, because
                    // the Starry Night and Quicksand checks below still need it.
                    string lviSelectedValue = lvAddEffect.SelectedValue.ToString();

                    Setting s = new Setting();
                    // The new Setting is appended before AddColorPicker, so at index
                    // lvEffect.Items.Count - 1 the picker, the Setting and the list entry all
                    // describe the same group.
                    m_settings.Add(s);
                    AddColorPicker(lvAddEffect);
                    // The item is deselected so the same entry can raise a selection change when
                    // it is picked again; a repeat pick is how Static is added more than once.
                    li.IsSelected = false;

                    lvAddEffect.Visibility = Visibility.Hidden;
                    lvEffect.Visibility = Visibility.Visible;
                    // The new last group is selected, so m_settings[lvEffect.SelectedIndex] below
                    // refers to the Setting that was just added.
                    lvEffect.SelectedIndex = lvEffect.Items.Count - 1;

                    // For Starry Night, the sky and star swatches are painted from the new
                    // Setting's background and star colors. Each channel goes through
                    // Convert.ToByte, which throws if a value is outside 0..255.
                    if (lviSelectedValue.Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Starry Night")))
                    {
                        rbSkyColor_StarryNight.IsChecked = true;
                        Rectangle rect = rbSkyColor_StarryNight.Template.FindName("Rect", rbSkyColor_StarryNight) as Rectangle;
                        // The swatch is the element named "Rect" inside the radio button's
                        // template; if the template has no such Rectangle, the as-cast gives null
                        // and setting Fill throws into the catch below.
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iBackground[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iBackground[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iBackground[2])));

                        rect = rbStarColor_StarryNight.Template.FindName("Rect", rbStarColor_StarryNight) as Rectangle;
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[2])));
                    }

                    else if (lviSelectedValue.Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Quicksand")))
                    {
                        // For Quicksand, the six row swatches are painted in turn from iColorRow1
                        // through iColorRow6 of the new Setting, following the same
                        // FindName-and-fill pattern.
                        rbColorRow1_Quicksand.IsChecked = true;
                        Rectangle rect = rbColorRow1_Quicksand.Template.FindName("Rect", rbColorRow1_Quicksand) as Rectangle;
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow1[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow1[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow1[2])));

                        rect = rbColorRow2_Quicksand.Template.FindName("Rect", rbColorRow2_Quicksand) as Rectangle;
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow2[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow2[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow2[2])));

                        rect = rbColorRow3_Quicksand.Template.FindName("Rect", rbColorRow3_Quicksand) as Rectangle;
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow3[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow3[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow3[2])));

                        rect = rbColorRow4_Quicksand.Template.FindName("Rect", rbColorRow4_Quicksand) as Rectangle;
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow4[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow4[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow4[2])));

                        rect = rbColorRow5_Quicksand.Template.FindName("Rect", rbColorRow5_Quicksand) as Rectangle;
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow5[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow5[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow5[2])));

                        rect = rbColorRow6_Quicksand.Template.FindName("Rect", rbColorRow6_Quicksand) as Rectangle;
                        rect.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow6[0]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow6[1]),
                                                                             Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow6[2])));
                    }

                    // Save is enabled after any add, so the new group can be written even before
                    // any key is checked for it.
                    btnSave.IsEnabled = true;
                }
                else if (sender == lvEffect)
                {
                    // Both guards stop the handler when nothing is selected, for example after the
                    // last group is deleted or the list is cleared.
                    if (lvEffect.Items.Count <= 0)
                        return;

                    if (lvEffect.SelectedItem == null)
                        return;

                    btnSave.IsEnabled = true;
                    // Walks every group's key map over COL columns and 8 rows. Keys owned by the
                    // selected group are enabled and checked, and keys owned by any other group
                    // are disabled, so one key cannot be assigned to two groups. Keys no group
                    // owns are left as they are.
                    for (int i = 0; i < EFFECT_SIZE; i++)
                    {
                        for (int x = 0; x < COL; x++)
                        {
                            for (int y = 0; y < 8; y++)
                            {
                                // lvEffect.SelectedIndex = i : Switch to current mode.  Show mode i's check key.
                                //                                                       Forbid key operations.
                                // lvEffect.SelectedIndex != i : Show another mode, Load mode i's check key.                                                   
                                if (lvEffect.SelectedIndex == i)
                                {
                                    if (m_bCheckedKey[i, x, y])
                                    {
                                        ckKey[x, y].IsEnabled = true;
                                        ckKey[x, y].IsChecked = true;
                                    }
                                }
                                else
                                {
                                    if (m_bCheckedKey[i, x, y])
                                        ckKey[x, y].IsEnabled = false;
                                }
                            }
                        }
                    }
                    // Each branch below matches the selected text exactly against the localized
                    // effect name. It then records a numeric id in m_iEffectId for this group:
                    // Static 0, Breathing 1, Color Cycle 2, Reactive 3, Wave 4, Ripple 5, Starry
                    // Night 6 and Quicksand 7. ShowEffect is passed the same number.
                    CheckGamingPreset();
                    //static effect mode
                    if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Static")))
                    {
                        // Static is the only branch that does not call LoadSettings. It fills the
                        // color picker and the R, G and B sliders directly, and m_bSwitchStatic is
                        // true only while these controls are being set.
                        m_iEffectId[lvEffect.SelectedIndex] = 0;
                        ShowEffect(0);
                        m_bSwitchStatic = true;

                        // The picker is fed the color held before any loaded values are copied, so
                        // with m_bLoadStatic set the picker can show the older color while the
                        // sliders show the loaded one.
                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColor[0],
                                                                       m_settings[lvEffect.SelectedIndex].iColor[1],
                                                                       m_settings[lvEffect.SelectedIndex].iColor[2]);

                        if (m_bLoadStatic)
                        {
                            // Loaded colors come from customEffectSettings at 8 * load_i + load_j,
                            // a row-major index with 8 entries per row. For example, load_i = 1
                            // and load_j = 2 read entry 10. The color strings must parse as
                            // integers or Convert.ToInt32 throws.
                            m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorR);
                            m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorG);
                            m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorB);
                        }
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[2]);
                        m_bSwitchStatic = false;
                    }

                    //breathe effect mode
                    else if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Breathing")))
                    {
                        // When m_bLoadBreathing is set, the stored color and the loaded breathing
                        // speed replace the Setting's values. LoadSettings(1) then applies them to
                        // the Breathing panel.
                        m_iEffectId[lvEffect.SelectedIndex] = 1;
                        ShowEffect(1);
                        if (m_bLoadBreathing)
                        {
                            m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorR);
                            m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorG);
                            m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorB);
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Breath;
                        }
                        LoadSettings(1);
                    }

                    //color cycle effect mode
                    else if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Color Cycle")))
                    {
                        // Color Cycle takes only a loaded speed and no color, so a loaded profile
                        // changes just iSpeed here.
                        m_iEffectId[lvEffect.SelectedIndex] = 2;
                        ShowEffect(2);
                        if (m_bLoadColorCycle == true)
                        {
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_ColorCycle;
                        }
                        LoadSettings(2);
                    }

                    //wave effect mode
                    else if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Wave")))
                    {
                        m_iEffectId[lvEffect.SelectedIndex] = 4;
                        ShowEffect(4);

                        // Pattern loading wins over plain color loading when both flags are set.
                        // rbColorPattern_Wave is unchecked first and checked last, so it raises
                        // Checked again even if it was already on, after speed, direction and the
                        // chosen pattern are in place.
                        if (m_bLoadWave_Pattern)
                        {
                            rbColorPattern_Wave.IsChecked = false;
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Wave;
                            m_settings[lvEffect.SelectedIndex].iDirection = iDirection;
                            // iIniColorPatternIndex picks one of three pattern buttons, 0, 1 or 2.
                            // Any other value leaves all three as they were before the outer
                            // button is re-checked.
                            if (iIniColorPatternIndex == 0)
                                rbColorPattern0_Wave.IsChecked = true;
                            else if (iIniColorPatternIndex == 1)
                                rbColorPattern1_Wave.IsChecked = true;
                            else if (iIniColorPatternIndex == 2)
                                rbColorPattern2_Wave.IsChecked = true;

                            rbColorPattern_Wave.IsChecked = true;
                        }

                        //wave color
                        else if (m_bLoadWave == true)
                        {
                            // In the single-color path, all three pattern buttons and the color
                            // button are cleared first. Re-checking rbColor_Wave at the end then
                            // fires after the Setting holds the loaded color, speed and direction.
                            rbColor_Wave.IsChecked = false;
                            rbColorPattern0_Wave.IsChecked = false;
                            rbColorPattern1_Wave.IsChecked = false;
                            rbColorPattern2_Wave.IsChecked = false;
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Wave;
                            m_settings[lvEffect.SelectedIndex].iDirection = iDirection;
                            m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorR);
                            m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorG);
                            m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorB);

                            rbColor_Wave.IsChecked = true;
                        }
                        LoadSettings(4);
                    }

                    //ripple effect mode
                    else if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Ripple")))
                    {
                        m_iEffectId[lvEffect.SelectedIndex] = 5;
                        ShowEffect(5);

                        // iType2_ColorOrRandom is 1 for random and 0 for a fixed color. The random
                        // load keeps the Setting's current color and sets only the mode, buttons
                        // and speed.
                        if (m_bLoadRipple_Random)
                        {
                            m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom = 1;
                            rbRandom_Ripple.IsChecked = true;
                            rbColor_Ripple.IsChecked = false;
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Ripple;
                        }
                        else if (m_bLoadRipple)
                        {
                            // The fixed-color load copies the stored RGB entry at 8 * load_i +
                            // load_j and the loaded ripple speed.
                            m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom = 0;
                            m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorR);
                            m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorG);
                            m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorB);
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Ripple;
                        }
                        LoadSettings(5);
                    }

                    //reactive effect mode
                    else if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Reactive")))
                    {
                        m_iEffectId[lvEffect.SelectedIndex] = 3;
                        ShowEffect(3);
                        // Reactive follows the Breathing pattern: loaded color and speed first,
                        // then LoadSettings(3).
                        if (m_bLoadReactive == true)
                        {
                            m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorR);
                            m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorG);
                            m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * load_i + load_j].strColorB);
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Reactive;

                        }
                        LoadSettings(3);
                    }

                    else if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Starry Night")))
                    {
                        m_iEffectId[lvEffect.SelectedIndex] = 6;
                        ShowEffect(6);
                        // The loaded sky color is applied only when m_bStarryNightChangeFlag is
                        // also set. The radio button is cleared and re-checked around the copy so
                        // its Checked handling runs with the new background.
                        if (m_bLoadStarry_Sky == true && m_bStarryNightChangeFlag)
                        {
                            rbSkyColor_StarryNight.IsChecked = false;
                            m_settings[lvEffect.SelectedIndex].iBackground[0] = iColorStarrySky[0];
                            m_settings[lvEffect.SelectedIndex].iBackground[1] = iColorStarrySky[1];
                            m_settings[lvEffect.SelectedIndex].iBackground[2] = iColorStarrySky[2];
                            rbSkyColor_StarryNight.IsChecked = true;
                        }

                        // The star color uses the same clear, copy and re-check steps, guarded by
                        // m_bLoadStarry_Star and the same change flag.
                        if (m_bLoadStarry_Star == true && m_bStarryNightChangeFlag)
                        {
                            rbStarColor_StarryNight.IsChecked = false;
                            m_settings[lvEffect.SelectedIndex].iColor[0] = iColorStarryStar[0];
                            m_settings[lvEffect.SelectedIndex].iColor[1] = iColorStarryStar[1];
                            m_settings[lvEffect.SelectedIndex].iColor[2] = iColorStarryStar[2];
                            rbStarColor_StarryNight.IsChecked = true;
                        }

                        // An all-zero background, as in a fresh Setting, is treated as unset and
                        // becomes full red (255, 0, 0). The star color check below does the same.
                        if ((m_settings[lvEffect.SelectedIndex].iBackground[0] == 0) &&
                            (m_settings[lvEffect.SelectedIndex].iBackground[1] == 0) &&
                            (m_settings[lvEffect.SelectedIndex].iBackground[2] == 0))
                        {
                            m_settings[lvEffect.SelectedIndex].iBackground[0] = 255;
                            m_settings[lvEffect.SelectedIndex].iBackground[1] = 0;
                            m_settings[lvEffect.SelectedIndex].iBackground[2] = 0;
                        }

                        if ((m_settings[lvEffect.SelectedIndex].iColor[0] == 0) &&
                            (m_settings[lvEffect.SelectedIndex].iColor[1] == 0) &&
                            (m_settings[lvEffect.SelectedIndex].iColor[2] == 0))
                        {
                            m_settings[lvEffect.SelectedIndex].iColor[0] = 255;
                            m_settings[lvEffect.SelectedIndex].iColor[1] = 0;
                            m_settings[lvEffect.SelectedIndex].iColor[2] = 0;
                        }

                        // Unlike the colors, the sky on/off switch, the star mode and the speed
                        // are copied from the current fields on every selection, whether or not a
                        // load flag is set.
                        m_settings[lvEffect.SelectedIndex].iType3_SkyOnOrSkyOff = iStarryswitch_Sky;

                        m_settings[lvEffect.SelectedIndex].iType4_StarOnOrRandom = iRandom;

                        m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Starrynight;

                        LoadSettings(6);
                    }

                    else if (lvEffect.SelectedValue.ToString().Equals(MultiLang.getInstance().getLanguageString(
                        MainPage.getInstance().m_iLanguageCode, "Quicksand")))
                    {
                        m_iEffectId[lvEffect.SelectedIndex] = 7;
                        ShowEffect(7);
                        // Quicksand loading also needs m_bQuickSandChangeFlag. It copies speed,
                        // the random/color mode taken from iRandom, and the six row colors from
                        // iColorSandRow1 through iColorSandRow6, checking each row's button as
                        // that row is filled.
                        if (m_bLoadQuicksand_colorRow == true && m_bQuickSandChangeFlag)
                        {
                            //quicksand speed
                            m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Quicksand;

                            //row 1
                            rbColorRow1_Quicksand.IsChecked = false;
                            m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom = iRandom;
                            rbColorRow1_Quicksand.IsChecked = true;
                            m_settings[lvEffect.SelectedIndex].iColorRow1[0] = iColorSandRow1[0];
                            m_settings[lvEffect.SelectedIndex].iColorRow1[1] = iColorSandRow1[1];
                            m_settings[lvEffect.SelectedIndex].iColorRow1[2] = iColorSandRow1[2];



                            //row 2
                            rbColorRow2_Quicksand.IsChecked = true;
                            m_settings[lvEffect.SelectedIndex].iColorRow2[0] = iColorSandRow2[0];
                            m_settings[lvEffect.SelectedIndex].iColorRow2[1] = iColorSandRow2[1];
                            m_settings[lvEffect.SelectedIndex].iColorRow2[2] = iColorSandRow2[2];
                            

                            //row 3
                            rbColorRow3_Quicksand.IsChecked = true;
                            m_settings[lvEffect.SelectedIndex].iColorRow3[0] = iColorSandRow3[0];
                            m_settings[lvEffect.SelectedIndex].iColorRow3[1] = iColorSandRow3[1];
                            m_settings[lvEffect.SelectedIndex].iColorRow3[2] = iColorSandRow3[2]; 

                            //row 4
                            rbColorRow4_Quicksand.IsChecked = true;
                            m_settings[lvEffect.SelectedIndex].iColorRow4[0] = iColorSandRow4[0];
                            m_settings[lvEffect.SelectedIndex].iColorRow4[1] = iColorSandRow4[1];
                            m_settings[lvEffect.SelectedIndex].iColorRow4[2] = iColorSandRow4[2];    

                            //row 5
                            rbColorRow5_Quicksand.IsChecked = true;
                            m_settings[lvEffect.SelectedIndex].iColorRow5[0] = iColorSandRow5[0];
                            m_settings[lvEffect.SelectedIndex].iColorRow5[1] = iColorSandRow5[1];
                            m_settings[lvEffect.SelectedIndex].iColorRow5[2] = iColorSandRow5[2];

                            //row 6
                            rbColorRow6_Quicksand.IsChecked = true;
                            m_settings[lvEffect.SelectedIndex].iColorRow6[0] = iColorSandRow6[0];
                            m_settings[lvEffect.SelectedIndex].iColorRow6[1] = iColorSandRow6[1];
                            m_settings[lvEffect.SelectedIndex].iColorRow6[2] = iColorSandRow6[2];
                            rbColorRow6_Quicksand.IsChecked = false;


                            // bRandom is read from the Setting and not from iRandom. It decides
                            // whether the random button or the color button ends up checked, and
                            // the random button is cleared first so that checking it raises
                            // Checked again.
                            if (m_settings[lvEffect.SelectedIndex].bRandom)
                            {
                                rbRandom_Quicksand.IsChecked = false;
                                m_settings[lvEffect.SelectedIndex].iSpeed = iSpeed_Quicksand;
                                rbRandom_Quicksand.IsChecked = true;                               
                            }
                            else
                            {
                                rbColor_Quicksand.IsChecked = true;                              
                            }
                        }

                        LoadSettings(7);
                    }

                    //use profile index = lvEffect.SelectedIndex and switch current lvEffect.SelectedIndex profile
                    if (lvEffect.SelectedIndex > -1)
                    {
                        // After any branch, the selected group's data is pushed through
                        // SetEffectArray. An unmatched name still reaches this call with the
                        // effect id left unchanged.
                        SetEffectArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace is dropped.
                OutputDebugString("[Claymore][Customize_Effect][OnSelectionChanged] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// LaunchPad 內建燈型按鈕處理
        /// LaunchPad effect mode button handle.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            // As in the selection handler, an error here is caught and logged, and the steps after
            // the failing one are skipped.
            try
            {
                // Back stops the running custom effect and resets the group map to EFFECT_SIZE
                // fresh EffectModeData entries before telling the agent to stop.
                if (sender == btnBack)
                {
                    MainPage.getInstance().StopCustomEffect();

                    // The old array is replaced, not cleared, so any code still holding the
                    // previous array keeps the old data.
                    m_protocolInfo.groupMap.effectModeData = new EffectModeData[EFFECT_SIZE];
                    for (int i = 0; i < EFFECT_SIZE; i++)
                        m_protocolInfo.groupMap.effectModeData[i] = new EffectModeData();

                    //Send stop effect command to Claymore agent.
                    SendDataToAgent.getInstance().SendCopyData(28681, "0");
                }
                else if (sender == btnAdd)
                {
                    // Add only swaps which list is visible; the group itself is created when an
                    // entry is picked in lvAddEffect.
                    lvEffect.Visibility = Visibility.Hidden;
                    lvAddEffect.Visibility = Visibility.Visible;
                }
                else if (sender == btnDelete)
                {
                    // m_bMultiSaveflag is set even when nothing is selected and nothing is
                    // deleted.
                    m_bMultiSaveflag = true;
                    if (lvEffect.SelectedIndex > -1)
                    {
                        // The sliders are zeroed and the group's key array emptied before the
                        // per-group lists drop their entry at the selected index. Every RemoveAt
                        // uses the same index, which keeps the lists aligned with lvEffect.
                        m_colorR[lvEffect.SelectedIndex].setValue(0);
                        m_colorG[lvEffect.SelectedIndex].setValue(0);
                        m_colorB[lvEffect.SelectedIndex].setValue(0);
                        EmptyEffectArray(lvEffect.SelectedIndex);
                        m_settings.RemoveAt(lvEffect.SelectedIndex);
                        m_colorPicker.RemoveAt(lvEffect.SelectedIndex);
                        m_colorR.RemoveAt(lvEffect.SelectedIndex);
                        m_colorG.RemoveAt(lvEffect.SelectedIndex);
                        m_colorB.RemoveAt(lvEffect.SelectedIndex);

                        // Re-enables the first add-list entry whose text appears within the
                        // deleted group's text. Only one entry is released, so a non-Static effect
                        // can be added again.
                        for (int i = 0; i < lvAddEffect.Items.Count; i++)
                        {
                            ListViewItem li = (ListViewItem)lvAddEffect.Items[i];
                            if (lvEffect.SelectedValue.ToString().Contains(li.Content.ToString()) == true)
                            {
                                li.IsEnabled = true;
                                break;
                            }
                        }

                        // checkGamePresetDet receives the index while customEffectIndexList still
                        // holds that group's entry. The list item is removed last because that
                        // removal changes lvEffect.SelectedIndex, which every earlier step relies
                        // on.
                        checkGamePresetDet(lvEffect.SelectedIndex);
                        customEffectIndexList.RemoveAt(lvEffect.SelectedIndex);
                        lvEffect.Items.RemoveAt(lvEffect.SelectedIndex);
                        // When groups remain, the first is selected so a group is shown again.
                        // When none remain, every effect panel is hidden.
                        if (lvEffect.Items.Count > 0)
                        {
                            lvEffect.SelectedIndex = 0;
                        }
                        else
                        {
                            Canvas_Static.Visibility = Visibility.Hidden;
                            Canvas_Breathing.Visibility = Visibility.Hidden;
                            Canvas_ColorCycle.Visibility = Visibility.Hidden;
                            Canvas_Wave.Visibility = Visibility.Hidden;
                            Canvas_Ripple.Visibility = Visibility.Hidden;
                            Canvas_Reactive.Visibility = Visibility.Hidden;
                            Canvas_StarryNight.Visibility = Visibility.Hidden;
                            Canvas_Quicksand.Visibility = Visibility.Hidden;

                        }
                        // The stored group count is rewritten after each deletion; save later
                        // compares lvEffect against this count to find new groups.
                        IniHelper.getInstance().setCEProfile("Profile", "Group Listview Count", lvEffect.Items.Count.ToString());
                        // m_bDeleteEffect is true only while EmptyCheckBoxState runs.
                        m_bDeleteEffect = true;
                        EmptyCheckBoxState();
                        m_bDeleteEffect = false;
                    }
                }
                else if (sender == btnSave)
                {
                    // With no group selected, save clears the list items through deleteLvItems and
                    // stops there, so no parameters are built or sent.
                    if (lvEffect.SelectedIndex < 0)
                    {
                        deleteLvItems();
                        return;
                    }

                    // The loading indicator is shown and back and save are disabled before work
                    // starts, so the user cannot start a second save or leave while it runs.
                    loadingCEanimation.Visibility = Visibility.Visible;
                    btnBack.IsEnabled = false;
                    btnSave.IsEnabled = false;

                    // The count saved at the last delete decides which groups are new. For
                    // example, a stored count of 2 with 4 groups selects and processes indexes 2
                    // and 3 in turn; otherwise only the selected group is processed.
                    int iLvCount = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Group Listview Count"));

                    if (lvEffect.Items.Count > iLvCount)
                    {
                        for (int i = iLvCount; i < lvEffect.Items.Count; i++)
                        {
                            // Each new group is selected first because SetEffectGroupParameters
                            // reads the current selection. The result replaces m_protocolInfo on
                            // every pass, and SetGroupEffectColor is then called for that group
                            // index.
                            lvEffect.SelectedIndex = i;
                            m_protocolInfo = SetEffectGroupParameters();

                            SetGroupEffectColor(ProtocolDefine.iProfile, ProtocolDefine.iEffect, i);
                        }
                    }
                    else
                    {
                        m_protocolInfo = SetEffectGroupParameters();

                        SetGroupEffectColor(ProtocolDefine.iProfile, ProtocolDefine.iEffect, lvEffect.SelectedIndex);
                    }

                    // iSameIndex records the selection at the end of save, which after the loop is
                    // the last processed group.
                    iSameIndex = lvEffect.SelectedIndex;

                    // TaskCEEvent runs on a separate thread, so this handler returns at once;
                    // errors thrown on that thread are not caught by this try block.
                    System.Threading.Thread tb1 = new System.Threading.Thread(new System.Threading.ThreadStart(TaskCEEvent));
                    tb1.Start();
                }
            }
            catch (Exception ex)
            {
                // Errors in any of the button paths end up here and are only logged to debug
                // output.
                OutputDebugString("[Claymore][Customize_Effect][OnClick] Exception: " + ex.Message.ToString());
            }
        }
    }
}
