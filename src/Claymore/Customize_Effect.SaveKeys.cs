/*
 * Writes the custom-effect editor back to a profile: the XML key records, each key's INI effect
 * entry, the INI group list and profile flags, and then the gaming presets. SaveKeys reads the
 * profile's XML first, so keys outside group iIndex keep their stored colours and speeds. It
 * rewrites every key's group fields from m_bCheckedKey and m_iEffectId, and copies group iIndex's
 * settings into that group's keys only. The Effect_List codes are the values stored in strEffect
 * and in the List View entries that LoadProfile maps back to list rows.
 */
using System;
using System.IO;

namespace Claymore
{
    /// <summary>
    /// Customize_Effect: the effect codes, speed and direction indexes, and the save of one effect group.
    /// </summary>
    public partial class Customize_Effect
    {
        // The keyboard's effect codes, as m_iEffectId holds them.
        private enum Effect_List
        {
            Static_Color = 0,
            Breathing = 1,
            Color_Cycle = 2,
            Reactive = 3,
            Wave = 4,
            Ripple = 5,
            StarryNight = 6,
            Quicksand = 7,
        }

        private enum SpeedElements
        {
            Slow = 0,
            Normal = 1,
            Fast = 2,
        }

        private enum DirectionElements
        {
            Right = 0,
            Left = 1,
            Down = 2,
            Up = 3,
        }

        /// <summary>
        /// Leaves the custom-effect profile as the editor holds it, saving group iIndex: each key a group
        /// ticks gets that group's effect and number in the XML, and its effect in the INI as CEDefault has it,
        /// with group iIndex's settings; the keys of the other groups keep theirs; a key no group ticks is
        /// cleared; the group list follows the editor.
        /// </summary>
        private void SaveKeys(int iProfile, int iIndex)
        {
            // Any exception, such as a short record set or a bad group index, is logged through
            // OutputDebugString and ends the save; INI writes already made stay in place.
            try
            {
                // This profile's own keys, not those of the last profile loaded.
                try
                {
                    // The XML profile number is iProfile + 1, so iProfile is zero-based here.
                    m_customEffectInfo = XmlHelper.getInstance().ReadCustomEffectProfile(iProfile + 1);
                }
                catch (FileNotFoundException)
                {
                    m_customEffectInfo = null;
                }
                // A missing file or an empty record set falls back to CEDefault; the loop below
                // needs m_customEffectInfo filled after this point.
                if (m_customEffectInfo == null || m_customEffectInfo.customEffectSettings == null)
                {
                    CEDefault();
                }

                int iGroups = customEffectIndexList.Count;
                Setting setting = m_settings[iIndex];

                for (int iCol = 0; iCol < COL; iCol++)
                {
                    for (int iRow = 0; iRow < ROW; iRow++)
                    {
                        CustomEffectSettings key = m_customEffectInfo.customEffectSettings[ROW * iCol + iRow];
                        int iGroup = 0;
                        // The first group that ticks a key wins. Example: with three groups, a key
                        // ticked by groups 1 and 2 gets group 1, and a key that none ticks ends
                        // with iGroup == 3, effect 999 and strIscheck "0".
                        while (iGroup < iGroups && !m_bCheckedKey[iGroup, iCol, iRow])
                        {
                            iGroup++;
                        }
                        int iEffect = (iGroup < iGroups) ? m_iEffectId[iGroup] : 999;
                        // Static groups are written one-based and other effects zero-based: static
                        // group 0 is stored as "1", breathing group 0 as "0". LoadProfile
                        // subtracts one only for static.
                        string strGroup = ((iEffect == (int)Effect_List.Static_Color) ? iGroup + 1 : iGroup).ToString();

                        key.strEffect = iEffect.ToString();
                        key.strIscheck = (iGroup < iGroups) ? "1" : "0";
                        // Only the group field of the key's own effect holds its number and the
                        // others become "0", so a key that changes effect keeps no old group.
                        key.strGroup_Static = (iEffect == (int)Effect_List.Static_Color) ? strGroup : "0";
                        key.strGroup_Breath = (iEffect == (int)Effect_List.Breathing) ? strGroup : "0";
                        key.strGroup_Colorcycle = (iEffect == (int)Effect_List.Color_Cycle) ? strGroup : "0";
                        key.strGroup_Wave = (iEffect == (int)Effect_List.Wave) ? strGroup : "0";
                        key.strGroup_Ripple = (iEffect == (int)Effect_List.Ripple) ? strGroup : "0";
                        key.strGroup_Reactive = (iEffect == (int)Effect_List.Reactive) ? strGroup : "0";
                        key.strGroup_Starrynight = (iEffect == (int)Effect_List.StarryNight) ? strGroup : "0";
                        key.strGroup_Quicksand = (iEffect == (int)Effect_List.Quicksand) ? strGroup : "0";

                        // Colours, speed and the effect-specific fields are rewritten only for
                        // keys of group iIndex. Keys of other groups, and unticked keys (iGroup ==
                        // iGroups), keep the values read from the XML.
                        if (iGroup == iIndex)
                        {
                            key.strColorR = iCEColor[iIndex, 0].ToString();
                            key.strColorG = iCEColor[iIndex, 1].ToString();
                            key.strColorB = iCEColor[iIndex, 2].ToString();
                            key.strSpeed = setting.iSpeed.ToString();
                            key.strDirection = setting.iDirection.ToString();
                            key.strColor_Partern = setting.iType1_ColorOrPattern.ToString();
                            // iColorPatternIndex and iStarryswitch_Sky are page fields, not
                            // per-group settings.
                            key.strColor_Partern_Index = iColorPatternIndex.ToString();
                            key.strColor_Random = setting.bRandom ? "1" : "0";
                            key.strColor_Sky_ON_OFF = iStarryswitch_Sky.ToString();
                            SetColorStrings(setting.iBackground, c => key.strColor_Sky_ColorR = c, c => key.strColor_Sky_ColorG = c, c => key.strColor_Sky_ColorB = c);
                            SetColorStrings(setting.iColor, c => key.strColor_Star_ColorR = c, c => key.strColor_Star_ColorG = c, c => key.strColor_Star_ColorB = c);
                            SetColorStrings(setting.iColorRow1, c => key.strColor_sandrow1_ColorR = c, c => key.strColor_sandrow1_ColorG = c, c => key.strColor_sandrow1_ColorB = c);
                            SetColorStrings(setting.iColorRow2, c => key.strColor_sandrow2_ColorR = c, c => key.strColor_sandrow2_ColorG = c, c => key.strColor_sandrow2_ColorB = c);
                            SetColorStrings(setting.iColorRow3, c => key.strColor_sandrow3_ColorR = c, c => key.strColor_sandrow3_ColorG = c, c => key.strColor_sandrow3_ColorB = c);
                            SetColorStrings(setting.iColorRow4, c => key.strColor_sandrow4_ColorR = c, c => key.strColor_sandrow4_ColorG = c, c => key.strColor_sandrow4_ColorB = c);
                            SetColorStrings(setting.iColorRow5, c => key.strColor_sandrow5_ColorR = c, c => key.strColor_sandrow5_ColorG = c, c => key.strColor_sandrow5_ColorB = c);
                            SetColorStrings(setting.iColorRow6, c => key.strColor_sandrow6_ColorR = c, c => key.strColor_sandrow6_ColorG = c, c => key.strColor_sandrow6_ColorB = c);
                        }
                        // The INI holds only each key's effect code, in the section
                        // KeyAssignment-column,row.
                        IniHelper.getInstance().setCEProfile("KeyAssignment-" + iCol + "," + iRow, "Effect", key.strEffect);
                    }
                }
                XmlHelper.getInstance().WriteCustomEffectProfile(iProfile + 1, m_customEffectInfo);

                // Index entries are one-based. Entries beyond iGroups left by a longer list are
                // not removed; Group Listview Count bounds what LoadProfile reads.
                for (int i = 0; i < iGroups; i++)
                {
                    IniHelper.getInstance().setCEProfile("List View", "Index" + (i + 1), m_iEffectId[i].ToString());
                }
                IniHelper.getInstance().setCEProfile("Profile", "Group Listview Count", iGroups.ToString());
                IniHelper.getInstance().setCEProfile("Profile", "Customize Effect", "1");
                IniHelper.getInstance().setCEProfile("Profile", "Default", "0");
                GamePresetini(iIndex);
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][SaveKeys] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes elements 0, 1 and 2 as R, G and B through the setters, so one helper fills any of
        /// the differently named colour fields; the array needs at least three entries.
        /// </summary>
        private static void SetColorStrings(int[] iColor, Action<string> setR, Action<string> setG, Action<string> setB)
        {
            setR(iColor[0].ToString());
            setG(iColor[1].ToString());
            setB(iColor[2].ToString());
        }
    }
}
