using System;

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
        /// Keeps effect group iIndex in the custom-effect profile: each key it ticks with the group's
        /// effect and settings (XML), the key's effect and the group list (INI), as LoadProfile reads them.
        /// </summary>
        private void inifunction_ckKey(int iProfile, int iIndex)
        {
            try
            {
                if (m_customEffectInfo == null || m_customEffectInfo.customEffectSettings == null)
                {
                    CEDefault();
                }

                int iEffect = m_iEffectId[iIndex];
                string strEffect = iEffect.ToString();
                string strGroup = iEffect_Group[iIndex].ToString();
                Setting setting = m_settings[iIndex];

                for (int iCol = 0; iCol < COL; iCol++)
                {
                    for (int iRow = 0; iRow < ROW; iRow++)
                    {
                        CustomEffectSettings key = m_customEffectInfo.customEffectSettings[ROW * iCol + iRow];
                        if (m_bCheckedKey[iIndex, iCol, iRow])
                        {
                            key.strEffect = strEffect;
                            key.strIscheck = "1";
                            key.strGroup_Static = (iEffect == (int)Effect_List.Static_Color) ? strGroup : "0";
                            key.strGroup_Breath = (iEffect == (int)Effect_List.Breathing) ? strGroup : "0";
                            key.strGroup_Colorcycle = (iEffect == (int)Effect_List.Color_Cycle) ? strGroup : "0";
                            key.strGroup_Wave = (iEffect == (int)Effect_List.Wave) ? strGroup : "0";
                            key.strGroup_Ripple = (iEffect == (int)Effect_List.Ripple) ? strGroup : "0";
                            key.strGroup_Reactive = (iEffect == (int)Effect_List.Reactive) ? strGroup : "0";
                            key.strGroup_Starrynight = (iEffect == (int)Effect_List.StarryNight) ? strGroup : "0";
                            key.strGroup_Quicksand = (iEffect == (int)Effect_List.Quicksand) ? strGroup : "0";

                            key.strColorR = iCEColor[iIndex, 0].ToString();
                            key.strColorG = iCEColor[iIndex, 1].ToString();
                            key.strColorB = iCEColor[iIndex, 2].ToString();
                            key.strSpeed = setting.iSpeed.ToString();
                            key.strDirection = setting.iDirection.ToString();
                            key.strColor_Partern = setting.iType1_ColorOrPattern.ToString();
                            key.strColor_Partern_Index = iColorPatternIndex.ToString();
                            key.strColor_Random = ((iEffect == (int)Effect_List.StarryNight) ? setting.iType4_StarOnOrRandom : setting.iType2_ColorOrRandom).ToString();
                            key.strColor_Sky_ON_OFF = setting.iType3_SkyOnOrSkyOff.ToString();
                            SetColorStrings(iColorStarrySky, c => key.strColor_Sky_ColorR = c, c => key.strColor_Sky_ColorG = c, c => key.strColor_Sky_ColorB = c);
                            SetColorStrings(iColorStarryStar, c => key.strColor_Star_ColorR = c, c => key.strColor_Star_ColorG = c, c => key.strColor_Star_ColorB = c);
                            SetColorStrings(iColorSandRow1, c => key.strColor_sandrow1_ColorR = c, c => key.strColor_sandrow1_ColorG = c, c => key.strColor_sandrow1_ColorB = c);
                            SetColorStrings(iColorSandRow2, c => key.strColor_sandrow2_ColorR = c, c => key.strColor_sandrow2_ColorG = c, c => key.strColor_sandrow2_ColorB = c);
                            SetColorStrings(iColorSandRow3, c => key.strColor_sandrow3_ColorR = c, c => key.strColor_sandrow3_ColorG = c, c => key.strColor_sandrow3_ColorB = c);
                            SetColorStrings(iColorSandRow4, c => key.strColor_sandrow4_ColorR = c, c => key.strColor_sandrow4_ColorG = c, c => key.strColor_sandrow4_ColorB = c);
                            SetColorStrings(iColorSandRow5, c => key.strColor_sandrow5_ColorR = c, c => key.strColor_sandrow5_ColorG = c, c => key.strColor_sandrow5_ColorB = c);
                            SetColorStrings(iColorSandRow6, c => key.strColor_sandrow6_ColorR = c, c => key.strColor_sandrow6_ColorG = c, c => key.strColor_sandrow6_ColorB = c);
                        }
                        else if (strEffect == key.strEffect && strGroup == GroupOf(key, iEffect))
                        {
                            // A key this group held and no longer ticks; the other groups keep theirs.
                            key.strEffect = "999";
                            key.strIscheck = "0";
                        }
                        else
                        {
                            continue;
                        }
                        IniHelper.getInstance().setCEProfile("KeyAssignment-" + iCol + "," + iRow, "Effect", key.strEffect);
                    }
                }
                XmlHelper.getInstance().WriteCustomEffectProfile(iProfile + 1, m_customEffectInfo);

                int iCount = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Group Listview Count"));
                IniHelper.getInstance().setCEProfile("List View", "Index" + (iIndex + 1), strEffect);
                IniHelper.getInstance().setCEProfile("Profile", "Group Listview Count", Math.Max(iCount, iIndex + 1).ToString());
                IniHelper.getInstance().setCEProfile("Profile", "Customize Effect", "1");
                IniHelper.getInstance().setCEProfile("Profile", "Default", "0");
                GamePresetini(iIndex);
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][inifunction_ckKey] Exception: " + ex.Message.ToString());
            }
        }

        private static string GroupOf(CustomEffectSettings key, int iEffect)
        {
            switch ((Effect_List)iEffect)
            {
                case Effect_List.Static_Color: return key.strGroup_Static;
                case Effect_List.Breathing: return key.strGroup_Breath;
                case Effect_List.Color_Cycle: return key.strGroup_Colorcycle;
                case Effect_List.Wave: return key.strGroup_Wave;
                case Effect_List.Ripple: return key.strGroup_Ripple;
                case Effect_List.Reactive: return key.strGroup_Reactive;
                case Effect_List.StarryNight: return key.strGroup_Starrynight;
                default: return key.strGroup_Quicksand;
            }
        }

        private static void SetColorStrings(int[] iColor, Action<string> setR, Action<string> setG, Action<string> setB)
        {
            setR(iColor[0].ToString());
            setG(iColor[1].ToString());
            setB(iColor[2].ToString());
        }
    }
}
