/*
 * Restores the custom-effect editor from a saved profile: the XML key records of MainPage's
 * current profile, plus the INI group list and gaming presets. LoadProfile first replays the
 * stored group effect codes into lvAddEffect. It then walks every key record by column and row,
 * and for each ticked key it selects the key's group in lvEffect before ticking ckKey. Around each
 * selection it raises the matching m_bLoad* flag and records load_i and load_j. It fills the
 * colour controls with bDoNotTriggerTextChange raised before setValue and lowered after.
 */
using System;
using System.Windows.Controls;

namespace Claymore {
    public partial class Customize_Effect : UserControl {
        /// <summary>
        /// Every stored value goes through Convert.ToInt32, so a null string reads as 0 and
        /// non-numeric text throws FormatException, which this method does not catch.
        /// </summary>
        public void LoadProfile() {
            // The profile comes from MainPage's iProfileIndex rather than a parameter; each key's
            // record is one entry of customEffectSettings.
            m_customEffectInfo = XmlHelper.getInstance().ReadCustomEffectProfile(MainPage.getInstance().iProfileIndex);
            // Holds the lvEffect row of the last static group seen; static keys whose group
            // matches the previous one reuse it.
            var index = 0;
            var iEffect = 0;
            var iCheck = 0;
            int numbersGroup;
            int qwerGroup;
            int fnKeysGroup;
            int arrowKeysGroup;
            int allGroup;
            int wasdGroup;
            // Each effect's group number is kept from the last key of that effect, so a later key
            // with the same effect overwrites it before its own selection.
            var breathGroup = 0;
            var colorCycleGroup = 0;
            var waveGroup = 0;
            var rippleGroup = 0;
            var reactiveGroup = 0;
            var starrynightGroup = 0;
            var quicksandGroup = 0;
            string tempstring = null;
            // The number of groups SaveKeys stored; a missing entry reads as 0 and skips the
            // replay.
            var count = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Group Listview Count"));
            // Seeds the static comparison with entry 0's static group, so the first static key
            // reselects only when that group is non-zero or differs.
            var staticGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[0].strGroup_Static);
            // Each pass overwrites lvAddEffect's selection, so after the loop the last group's row
            // stays selected.
            for (var k = 0; k < count; k++) {
                tempstring = IniHelper.getInstance().getCEProfile("List View", "Index" + (k + 1));
                // List rows are not in code order: codes 0, 1 and 2 map to rows 0 to 2, Wave (4)
                // to row 3, Ripple (5) to row 4, Reactive (3) to row 5, and 6 and 7 to rows 6 and
                // 7. Any other text leaves the selection as it was.
                if (tempstring == "0") {
                    lvAddEffect.SelectedIndex = 0;
                }
                else if (tempstring == "1") {
                    lvAddEffect.SelectedIndex = 1;
                }
                else if (tempstring == "2") {
                    lvAddEffect.SelectedIndex = 2;
                }
                else if (tempstring == "4") {
                    lvAddEffect.SelectedIndex = 3;
                }
                else if (tempstring == "5") {
                    lvAddEffect.SelectedIndex = 4;
                }
                else if (tempstring == "3") {
                    lvAddEffect.SelectedIndex = 5;
                }
                else if (tempstring == "6") {
                    lvAddEffect.SelectedIndex = 6;
                }
                else if (tempstring == "7") {
                    lvAddEffect.SelectedIndex = 7;
                }
            }
            // Clears the group selection so assigning the first group's row below is a change of
            // selection, even if that row was selected before.
            lvEffect.SelectedIndex = -1;
            // Key (l, m) lives at entry 8 * l + m, so column 2, row 3 is entry 19; SaveKeys writes
            // entry ROW * iCol + iRow, so the two agree only while ROW is 8.
            for (var l = 0; l < COL; l++) {
                for (var m = 0; m < 8; m++) {
                    // strEffect is the Effect_List code SaveKeys wrote, or 999 for a key that no
                    // group ticks; strIscheck is 1 for a ticked key.
                    iEffect = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strEffect);
                    iCheck = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strIscheck);
                    if (iEffect == 0) {
                        load_i = l;
                        load_j = m;
                        m_bLoadStatic = true;
                        // Reselects only when this static key's group differs from the last one
                        // seen, or for the very first key when its group is non-zero. Example:
                        // entry 0 has static group 2, so the first key picks row 1, later keys in
                        // group 2 keep row 1, and a key in group 3 switches to row 2.
                        if ((staticGroup != Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Static)) || ((l == 0) && (m == 0) && (staticGroup != 0))) {
                            staticGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Static);
                            // SaveKeys stores static groups one-based (group 0 as 1), so
                            // subtracting one gives the lvEffect row.
                            index = staticGroup - 1;
                            lvEffect.SelectedIndex = index;
                        }
                        else {
                            // Same group as before: the remembered row is assigned again while
                            // m_bLoadStatic is raised for this key.
                            lvEffect.SelectedIndex = index;
                        }
                        // A box is ticked only after its group is selected and is never unticked
                        // here, so keys already ticked before the load stay ticked.
                        if (iCheck == 1) {
                            ckKey[l, m].IsChecked = true;
                        }
                        // The flag is lowered before the colours are set, so it covers only the
                        // selection and the tick.
                        m_bLoadStatic = false;
                        // All three channels are guarded before any setValue and released after
                        // all three.
                        ucColorR_Static.bDoNotTriggerTextChange = true;
                        ucColorG_Static.bDoNotTriggerTextChange = true;
                        ucColorB_Static.bDoNotTriggerTextChange = true;
                        ucColorR_Static.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorR));
                        ucColorG_Static.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorG));
                        ucColorB_Static.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorB));
                        ucColorR_Static.bDoNotTriggerTextChange = false;
                        ucColorG_Static.bDoNotTriggerTextChange = false;
                        ucColorB_Static.bDoNotTriggerTextChange = false;
                    }
                    else if (iEffect == 999) {
                        m_bLoadStatic = false;
                    }
                    // Breathing reads its speed before the selection. Its group number is the
                    // zero-based index SaveKeys wrote and is used as the row directly.
                    if (iEffect == 1) {
                        load_i = l;
                        load_j = m;
                        iSpeed_Breath = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strSpeed);
                        m_bLoadBreathing = true;
                        if (m_bLoadBreathing) {
                            breathGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Breath);
                        }
                        // The flag is lowered only for a ticked key; for an unticked breathing key
                        // it stays raised into the next key's pass.
                        if (iCheck == 1) {
                            lvEffect.SelectedIndex = breathGroup;
                            m_bLoadBreathing = false;
                            ckKey[l, m].IsChecked = true;
                        }
                        // Breathing colours are set for every breathing key, ticked or not, so the
                        // controls end with the last such key's colour.
                        ucColorR_Breathing.bDoNotTriggerTextChange = true;
                        ucColorG_Breathing.bDoNotTriggerTextChange = true;
                        ucColorB_Breathing.bDoNotTriggerTextChange = true;
                        ucColorR_Breathing.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorR));
                        ucColorG_Breathing.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorG));
                        ucColorB_Breathing.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorB));
                        ucColorR_Breathing.bDoNotTriggerTextChange = false;
                        ucColorG_Breathing.bDoNotTriggerTextChange = false;
                        ucColorB_Breathing.bDoNotTriggerTextChange = false;
                    }
                    // Colour Cycle restores only its speed and group; it sets no colour controls
                    // here.
                    if (iEffect == 2) {
                        load_i = l;
                        load_j = m;
                        iSpeed_ColorCycle = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strSpeed);
                        m_bLoadColorCycle = true;
                        if (m_bLoadColorCycle) {
                            colorCycleGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Colorcycle);
                        }
                        if (iCheck == 1) {
                            lvEffect.SelectedIndex = colorCycleGroup;
                            m_bLoadColorCycle = false;
                            ckKey[l, m].IsChecked = true;
                        }
                    }
                    // Wave reads its colour-or-pattern, direction, speed and pattern index before
                    // the selection, so these are in place when the row changes.
                    if (iEffect == 4) {
                        iColorPattern = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Partern);
                        iDirection = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strDirection);
                        iSpeed_Wave = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strSpeed);
                        iIniColorPatternIndex = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Partern_Index);
                        load_i = l;
                        load_j = m;
                        m_bLoadWave = true;
                        if (m_bLoadWave) {
                            waveGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Wave);
                        }
                        if (iCheck == 1) {
                            // Pattern value 1 becomes -1 and raises m_bLoadWave_Pattern instead of
                            // m_bLoadWave, while value 0 keeps m_bLoadWave raised. Both flags drop
                            // once the row is selected.
                            if (iColorPattern == 1) {
                                iColorPattern = -1;
                                m_bLoadWave_Pattern = true;
                                m_bLoadWave = false;
                            }
                            else if (iColorPattern == 0) {
                                m_bLoadWave_Pattern = false;
                                m_bLoadWave = true;
                            }
                            lvEffect.SelectedIndex = waveGroup;
                            m_bLoadWave = false;
                            m_bLoadWave_Pattern = false;
                            ckKey[l, m].IsChecked = true;
                        }
                    }
                    if (iEffect == 5) {
                        load_i = l;
                        load_j = m;
                        iSpeed_Ripple = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strSpeed);
                        iRandom = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Random);
                        m_bLoadRipple = true;
                        if (m_bLoadRipple) {
                            rippleGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Ripple);
                        }
                        // The radio buttons are set for every ripple key, ticked or not. An
                        // iRandom of 1 ticks Random and raises m_bLoadRipple_Random, 0 ticks Color
                        // and keeps m_bLoadRipple, and any other value leaves both as they were.
                        if (iRandom == 1) {
                            m_bLoadRipple = false;
                            m_bLoadRipple_Random = true;
                            rbRandom_Ripple.IsChecked = true;
                            rbColor_Ripple.IsChecked = false;
                        }
                        else if (iRandom == 0) {
                            m_bLoadRipple = true;
                            m_bLoadRipple_Random = false;
                            rbColor_Ripple.IsChecked = true;
                            rbRandom_Ripple.IsChecked = false;
                        }
                        // Both ripple flags drop after the selection, and only for a ticked key.
                        if (iCheck == 1) {
                            lvEffect.SelectedIndex = rippleGroup;
                            m_bLoadRipple_Random = false;
                            m_bLoadRipple = false;
                            ckKey[l, m].IsChecked = true;
                        }
                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorG_Ripple.bDoNotTriggerTextChange = true;
                        ucColorB_Ripple.bDoNotTriggerTextChange = true;
                        ucColorR_Ripple.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorR));
                        ucColorG_Ripple.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorG));
                        ucColorB_Ripple.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorB));
                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorG_Ripple.bDoNotTriggerTextChange = false;
                        ucColorB_Ripple.bDoNotTriggerTextChange = false;
                    }
                    // Reactive follows the breathing pattern with its own speed, group and colour
                    // controls.
                    if (iEffect == 3) {
                        load_i = l;
                        load_j = m;
                        iSpeed_Reactive = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strSpeed);
                        m_bLoadReactive = true;
                        if (m_bLoadReactive) {
                            reactiveGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Reactive);
                        }
                        if (iCheck == 1) {
                            lvEffect.SelectedIndex = reactiveGroup;
                            m_bLoadReactive = false;
                            ckKey[l, m].IsChecked = true;
                        }
                        ucColorR_Reactive.bDoNotTriggerTextChange = true;
                        ucColorG_Reactive.bDoNotTriggerTextChange = true;
                        ucColorB_Reactive.bDoNotTriggerTextChange = true;
                        ucColorR_Reactive.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorR));
                        ucColorG_Reactive.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorG));
                        ucColorB_Reactive.setValue(Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColorB));
                        ucColorR_Reactive.bDoNotTriggerTextChange = false;
                        ucColorG_Reactive.bDoNotTriggerTextChange = false;
                        ucColorB_Reactive.bDoNotTriggerTextChange = false;
                    }
                    // m_bStarryNightChangeFlag is raised here and never lowered in this method.
                    if (iEffect == 6) {
                        load_i = l;
                        load_j = m;
                        iSpeed_Starrynight = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strSpeed);
                        iStarryswitch_Sky = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Sky_ON_OFF);
                        // iRandom is shared with Ripple and Quicksand, so it holds the value of
                        // the last such key read.
                        iRandom = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Random);
                        m_bStarryNightChangeFlag = true;
                        m_bLoadStarrynight = true;
                        if (m_bLoadStarrynight) {
                            starrynightGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Starrynight);
                        }
                        // Sky and star colours go into the arrays before the selection, for ticked
                        // and unticked keys alike.
                        iColorStarrySky[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Sky_ColorR);
                        iColorStarrySky[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Sky_ColorG);
                        iColorStarrySky[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Sky_ColorB);
                        iColorStarryStar[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Star_ColorR);
                        iColorStarryStar[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Star_ColorG);
                        iColorStarryStar[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Star_ColorB);
                        // A sky switch of 0 raises m_bLoadStarry_Sky, and an iRandom of 0 raises
                        // m_bLoadStarry_Star, for the selection only; both drop right after it,
                        // together with m_bLoadStarrynight.
                        if (iCheck == 1) {
                            if (iStarryswitch_Sky == 0) {
                                m_bLoadStarry_Sky = true;
                            }
                            else if (iStarryswitch_Sky == 1) {
                                m_bLoadStarry_Sky = false;
                            }
                            if (iRandom == 0) {
                                m_bLoadStarry_Star = true;
                            }
                            else if (iRandom == 1) {
                                m_bLoadStarry_Star = false;
                            }
                            lvEffect.SelectedIndex = starrynightGroup;
                            m_bLoadStarry_Sky = false;
                            m_bLoadStarry_Star = false;
                            m_bLoadStarrynight = false;
                            ckKey[l, m].IsChecked = true;
                        }
                    }
                    // Quicksand loads its six row colours with m_bLoadQuicksand_colorRow raised;
                    // m_bQuickSandChangeFlag stays raised after this method.
                    if (iEffect == 7) {
                        load_i = l;
                        load_j = m;
                        iSpeed_Quicksand = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strSpeed);
                        iRandom = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_Random);
                        m_bQuickSandChangeFlag = true;
                        m_bLoadQuicksand = true;
                        if (m_bLoadQuicksand) {
                            quicksandGroup = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strGroup_Quicksand);
                        }
                        m_bLoadQuicksand_colorRow = true;
                        iColorSandRow1[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow1_ColorR);
                        iColorSandRow1[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow1_ColorG);
                        iColorSandRow1[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow1_ColorB);
                        iColorSandRow2[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow2_ColorR);
                        iColorSandRow2[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow2_ColorG);
                        iColorSandRow2[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow2_ColorB);
                        iColorSandRow3[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow3_ColorR);
                        iColorSandRow3[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow3_ColorG);
                        iColorSandRow3[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow3_ColorB);
                        iColorSandRow4[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow4_ColorR);
                        iColorSandRow4[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow4_ColorG);
                        iColorSandRow4[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow4_ColorB);
                        iColorSandRow5[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow5_ColorR);
                        iColorSandRow5[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow5_ColorG);
                        iColorSandRow5[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow5_ColorB);
                        iColorSandRow6[0] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow6_ColorR);
                        iColorSandRow6[1] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow6_ColorG);
                        iColorSandRow6[2] = Convert.ToInt32(m_customEffectInfo.customEffectSettings[(8 * l) + m].strColor_sandrow6_ColorB);
                        if (iCheck == 1) {
                            lvEffect.SelectedIndex = quicksandGroup;
                            m_bLoadQuicksand_colorRow = false;
                            m_bLoadQuicksand = false;
                            ckKey[l, m].IsChecked = true;
                        }
                        // bRandom is written into m_settings at the group number for ticked and
                        // unticked keys alike, after the selection. An iRandom of 0 leaves
                        // m_bLoadQuicksand_colorRow raised.
                        if (iRandom == 0) {
                            m_settings[quicksandGroup].bRandom = false;
                            m_bLoadQuicksand_colorRow = true;
                        }
                        else if (iRandom == 1) {
                            m_settings[quicksandGroup].bRandom = true;
                            m_bLoadQuicksand_colorRow = false;
                        }
                        if (iRandom == 0) {
                            rbColor_Quicksand.IsChecked = true;
                        }
                        else if (iRandom == 1) {
                            rbRandom_Quicksand.IsChecked = true;
                        }
                    }
                }
            }
            // Gaming presets store a one-based group, with 0 meaning off, so a stored 3 selects
            // row 2 and ticks the box. Each preset that is set overwrites the selection, so the
            // last one set in this order, ending with ckAll, decides the final row.
            if (Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckWASD")) > 0) {
                wasdGroup = Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckWASD"));
                lvEffect.SelectedIndex = wasdGroup - 1;
                ckWASD.IsChecked =true;
            }
            if (Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckQWER")) > 0) {
                qwerGroup = Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckQWER"));
                lvEffect.SelectedIndex = qwerGroup - 1;
                ckQWER.IsChecked = true;
            }
            if (Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckNumbers")) > 0) {
                numbersGroup = Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckNumbers"));
                lvEffect.SelectedIndex = numbersGroup - 1;
                ckNumbers.IsChecked = true;
            }
            if (Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckFnKeys")) > 0) {
                fnKeysGroup = Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckFnKeys"));
                lvEffect.SelectedIndex = fnKeysGroup - 1;
                ckFnKeys.IsChecked =true;
            }
            if (Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckArrowKeys")) > 0) {
                arrowKeysGroup = Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckArrowKeys"));
                lvEffect.SelectedIndex = arrowKeysGroup - 1;
                ckArrowKeys.IsChecked = true;
            }
            if (Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckAll")) > 0) {
                allGroup = Convert.ToInt32(IniHelper.getInstance().getCEProfile("GamingPresets", "ckAll"));
                lvEffect.SelectedIndex = allGroup - 1;
                ckAll.IsChecked = true;
            }
        }
    }
}
