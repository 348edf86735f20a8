/*
 * Manages the effects added to the custom-effect editor and the per-key settings behind them,
 * across the ListView, several parallel per-row lists, the INI profile and the XML profile.
 * clearLvitems takes the first listed effect out of the ListView and out of each parallel list,
 * and re-enables its entry in the add list. CEDefault and shiftIndex work on a grid of COL columns
 * by 8 rows, stored flat at index 8*column+row, where 999 marks a key with no effect.
 * GamePresetini writes one-shot gaming-preset flags to the INI file, and getSelectedEffect maps
 * the localized name of the selected effect to a numeric code.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Management;
using System.IO.Ports;
using System.Text.RegularExpressions;

#endregion

namespace Claymore
{
    /// <summary>
    /// Customize_Effect.xaml의 상호 작용 논리
    /// </summary>
    public partial class Customize_Effect : UserControl
    {
        private void clearLvitems()
        {
            // This method always works on the first row. Forcing the selection to 0 makes every
            // SelectedIndex below refer to index 0.
            lvEffect.SelectedIndex = 0;
            // The color channels are zeroed before their holders are dropped from the lists.
            m_colorR[lvEffect.SelectedIndex].setValue(0);
            m_colorG[lvEffect.SelectedIndex].setValue(0);
            m_colorB[lvEffect.SelectedIndex].setValue(0);

            //xml 초기화
            EmptyEffectArray(lvEffect.SelectedIndex);
            // m_settings, m_colorPicker and the three color lists are indexed like the lvEffect
            // rows, so the same index is removed from each of them to keep them aligned.
            m_settings.RemoveAt(lvEffect.SelectedIndex);
            m_colorPicker.RemoveAt(lvEffect.SelectedIndex);
            m_colorR.RemoveAt(lvEffect.SelectedIndex);
            m_colorG.RemoveAt(lvEffect.SelectedIndex);
            m_colorB.RemoveAt(lvEffect.SelectedIndex);

            // Re-enables the first add-list entry whose text occurs within the removed row's text,
            // so that effect can be added again. This is a substring match, not equality. It has
            // to read SelectedValue before the row is removed.
            for (int i = 0; i < lvAddEffect.Items.Count; i++)
            {
                ListViewItem item = (ListViewItem)lvAddEffect.Items[i];
                if (lvEffect.SelectedValue.ToString().Contains(item.Content.ToString()))
                {
                    item.IsEnabled = true;
                    break;
                }
            }

            // customEffectIndexList is trimmed before the row leaves lvEffect, because removing
            // the selected item changes the selection and so SelectedIndex.
            customEffectIndexList.RemoveAt(lvEffect.SelectedIndex);
            lvEffect.Items.Remove(lvEffect.SelectedItem);

            // If rows remain, the first one is reselected. If none remain, all eight effect
            // canvases are hidden, since no effect is shown.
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

            // m_bDeleteEffect is true only while EmptyCheckBoxState runs and is false again once
            // it returns.
            m_bDeleteEffect = true;
            EmptyCheckBoxState();
            m_bDeleteEffect = false;
        }

        /// <summary>
        /// Resets every key of the current profile to no effect (999) in both the INI and the XML
        /// profile. The settings list is created with COL*8 default entries only when it is
        /// missing. An existing list must hold at least COL*8 entries, or the indexing below
        /// throws.
        /// </summary>
        public void CEDefault()
        {

            if (m_customEffectInfo == null)
                m_customEffectInfo = new CustomEffectInfo();
            if (m_customEffectInfo.customEffectSettings == null)
            {
                m_customEffectInfo.customEffectSettings = new List<CustomEffectSettings>();

                for (int iCol = 0; iCol < COL; iCol++)
                {
                    for (int iRow = 0; iRow < 8; iRow++)
                    {
                        CustomEffectSettings customEffectsetting = new CustomEffectSettings();
                        m_customEffectInfo.customEffectSettings.Add(customEffectsetting);
                    }
                }
            }

            for (int iCol = 0; iCol < COL; iCol++)
            {
                for (int iRow = 0; iRow < 8; iRow++)
                {
                    // Keys are stored column by column, 8 rows each, so column 2, row 3 is entry
                    // 8*2+3 = 19. A non-numeric strEffect makes Convert.ToInt32 throw.
                    int iEffect = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8*iCol+iRow].strEffect);
                    // Only keys not already at 999 are rewritten, both in the INI section
                    // "KeyAssignment-col,row" and in memory.
                    if (iEffect != 999)
                    {
                        IniHelper.getInstance().setCEProfile("KeyAssignment-" +iCol.ToString() + "," + iRow.ToString(), "Effect", "999");
                        m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strEffect = "999";
                    }
                }
            }

            // The whole settings object, including untouched entries, is written out for the
            // profile index currently held by MainPage.
            XmlHelper.getInstance().WriteCustomEffectProfile(MainPage.getInstance().iProfileIndex, m_customEffectInfo);
        }

        /// <summary>
        /// The same rule applies to each of the six gaming presets (All, QWER, WASD, Numbers,
        /// FnKeys, ArrowKeys). A raised flag writes iKeyCount+1 to the preset's ck key and is then
        /// cleared, so it acts once. With the flag down and the preset unchecked, 0 is written.
        /// With the flag down but the preset checked, the stored value is left as it is. For
        /// example, iKeyCount 2 with m_bckWASDflag set stores ckWASD=3.
        /// </summary>
        private void GamePresetini(int iKeyCount)
        {
            if (m_bckAllflag)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckAll", (iKeyCount+1).ToString());
                m_bckAllflag = false;
            }
            else if (!m_bckAllflag && !m_bckAllChecked)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckAll", "0");
            }

            if (m_bckQWERflag)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckQWER", (iKeyCount+1).ToString());
                m_bckQWERflag = false;
            }
            else if (!m_bckQWERflag && !m_bckQWERChecked)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckQWER", "0");
            }

            if (m_bckWASDflag)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckWASD", (iKeyCount+1).ToString());
                m_bckWASDflag = false;
            }
            else if (!m_bckWASDflag && !m_bckWASDChecked)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckWASD", "0");
            }

            if (m_bckNumbersflag)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckNumbers", (iKeyCount+1).ToString());
                m_bckNumbersflag = false;
            }
            else if (!m_bckNumbersflag && !m_bckNumbersChecked)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckNumbers", "0");
            }

            if (m_bckFnKeysflag)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckFnKeys", (iKeyCount+1).ToString());
                m_bckFnKeysflag = false;
            }
            else if (!m_bckFnKeysflag && !m_bckFnKeysChecked)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckFnKeys", "0");
            }

            if (m_bckArrowKeysflag)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckArrowKeys", (iKeyCount+1).ToString());
                m_bckArrowKeysflag = false;
            }
            else if (!m_bckArrowKeysflag && !m_bckArrowKeysChecked)
            {
                IniHelper.getInstance().setCEProfile("GamingPresets", "ckArrowKeys", "0");
            }
        }

        /// <summary>
        /// Removes the "List View" entry Index(iIndex+1) by moving each later entry down one slot.
        /// The INI keys are 1-based, while iIndex is 0-based.
        /// </summary>
        private void shiftIndex(int iIndex)
        {
            string strEffectIndex;
            int iSelectId = 0;
            int iItemIndex = 0;
            int iListCount = 0;

            iListCount = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Group Listview Count"));
            // The effect id at the removed slot is read here, before the shift below overwrites
            // it.
            iSelectId = Convert.ToInt32(IniHelper.getInstance().getCEProfile("List View", "Index" + (iIndex + 1)));

            // For example, iIndex 1 with a count of 4 copies Index3 to Index2, Index4 to Index3
            // and Index5 to Index4. The last copy therefore reads one key past the count.
            for (int i = iIndex; i < iListCount; i++)
            {
                strEffectIndex = IniHelper.getInstance().getCEProfile("List View", "Index" + (i + 2));
                IniHelper.getInstance().setCEProfile("List View", "Index" + (i + 1), strEffectIndex);
            }

            // Scans every key assigned to the removed effect id and takes its first nonzero group
            // value, checked in the order Static, Breathing, Color Cycle, Wave, Ripple, Reactive,
            // Starry Night, Quicksand. A later matching key with a nonzero group overwrites
            // iItemIndex. A key whose groups are all zero leaves the earlier value in place.
            for (int iCol = 0; iCol < COL; iCol++)
            {
                for (int iRow = 0; iRow < 8; iRow++)
                {
                    if (iSelectId == Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strEffect))
                    {
                        if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Static) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Static); //0
                        else if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Breath) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Breath); //1
                        else if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Colorcycle) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Colorcycle); //2
                        else if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Wave) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Wave); //3
                        else if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Ripple) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Ripple); //4
                        else if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Reactive) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Reactive); //5
                        else if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Starrynight) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Starrynight); //6
                        else if (Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Quicksand) != 0)
                            iItemIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[8 * iCol + iRow].strGroup_Quicksand); //7
                    }
                }
            }
        }

        /// <summary>
        /// Compares the selected row's text, by exact equality, with each effect name in the
        /// current UI language and returns that effect's code. The codes do not follow the name
        /// order: Static gives 0xB0, Reactive gives 0x03 and Wave gives 0x04. Text that matches
        /// none of the names returns 0x00. A row must be selected, since SelectedValue is
        /// dereferenced in every comparison.
        /// </summary>
        private int getSelectedEffect()
        {
            string strStatic = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Static");
            string strBreath = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Breathing");
            string strColorCycle = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Color Cycle");
            string strWave = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Wave");
            string strRipple = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Ripple");
            string strReactive = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Reactive");
            string strStarryNight = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Starry Night");
            string strQuicksand = MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Quicksand");

            if (strStatic == lvEffect.SelectedValue.ToString())
                return 0xB0;
            else if (strBreath == lvEffect.SelectedValue.ToString())
                return 0x01;
            else if (strColorCycle == lvEffect.SelectedValue.ToString())
                return 0x02;
            else if (strWave == lvEffect.SelectedValue.ToString())
                return 0x04;
            else if (strRipple == lvEffect.SelectedValue.ToString())
                return 0x05;
            else if (strReactive == lvEffect.SelectedValue.ToString())
                return 0x03;
            else if (strStarryNight == lvEffect.SelectedValue.ToString())
                return 0x06;
            else if (strQuicksand == lvEffect.SelectedValue.ToString())
                return 0x07;
            else
                return 0x00;
        }
    }
}
