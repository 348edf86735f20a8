/*
 * Manages the per-effect key assignments and color controls of the effect editor. Effect slots are
 * held in parallel state: m_iEffectId and m_bCheckedKey are indexed by slot, and the m_colorR/G/B
 * lists and m_settings are indexed by lvEffect.SelectedIndex. AddColorPicker appends one effect's
 * color controls to those lists, and LoadSettings later reads them back by the selected index.
 * EmptyEffectArray deletes a slot and moves the later slots down by one. EmptyCheckBoxState clears
 * the group shortcut boxes once any member key is unchecked, and SetMultiStaticColor writes the
 * Static color into the shared per-key color buffer.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Claymore
{
    public partial class Customize_Effect : UserControl
    {
        /// <summary>
        /// Releases every key owned by slot iSelectedIndex, then deletes that slot from m_iEffectId
        /// and m_bCheckedKey so the later slots each move down one place and the last slot becomes
        /// empty.
        /// </summary>
        private void EmptyEffectArray(int iSelectedIndex)
        {
            // The first entry of lvAddEffect is re-enabled whichever slot is removed.
            ListViewItem tmpItem = (ListViewItem)lvAddEffect.Items[0];
            tmpItem.IsEnabled = true;

            // 해당 효과에서 체크되어 있는 key들 초기화
            for (int i = 0; i < COL; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Only keys flagged for the removed slot are touched, so keys owned by other
                    // slots keep their checkbox state and their m_byteSelectEffectArray value.
                    if (m_bCheckedKey[iSelectedIndex, i, j]) 	//체크가 되어있으면
                    {
                        // 배열을 비우고 값 초기화
                        m_byteSelectEffectArray[i, j] = 0xFE;
                        m_bCheckedKey[iSelectedIndex, i, j] = false;

                        // The checkbox is cleared and re-enabled, so the key can be selected again
                        // for another effect.
                        ckKey[i, j].IsChecked = false;
                        ckKey[i, j].IsEnabled = true;
                    }
                }
            }

            //선택된 ListView에서 해당 항목 제거
            int[] tmpIInt = new int[EFFECT_SIZE];
            // Example with EFFECT_SIZE 4 and iSelectedIndex 1: ids [0,4,5,2] become [0,5,2,-1].
            // Index 0 is kept, indexes 1 and 2 take the values from 2 and 3, and the last index
            // gets -1 as the empty marker.
            for (int i = 0; i < EFFECT_SIZE; i++)
            {
                // The branch order matters: indexes before the removed slot are kept, the final
                // index has no successor and is emptied, and every other index pulls from i + 1.
                if (i < iSelectedIndex)
                    tmpIInt[i] = m_iEffectId[i];
                else if (i + 1 >= EFFECT_SIZE)
                    tmpIInt[i] = -1;
                else
                    tmpIInt[i] = m_iEffectId[i + 1];

                // Writing in place works because index i + 1 is read before the loop reaches it
                // and overwrites it.
                m_iEffectId[i] = tmpIInt[i];
            }

            //추가된 효과 배열 복구
            bool[,,] tmpBool = new bool[EFFECT_SIZE, COL, 8];
            // Applies the same downward shift to the key flags, one COL x 8 plane per slot, so
            // each slot's flags stay aligned with its id in m_iEffectId.
            for (int k = 0; k < EFFECT_SIZE; k++)
            {
                for (int i = 0; i < COL; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        if (k < iSelectedIndex)//삭제될 항목보다 작으면 그대로
                            tmpBool[k, i, j] = m_bCheckedKey[k, i, j];
                        else if (k + 1 >= EFFECT_SIZE)//삭제될 항목이 배열 끝이면 false
                            tmpBool[k, i, j] = false;
                        else//삭제될 항목보다 크면 하나씩 위로 
                            tmpBool[k, i, j] = m_bCheckedKey[k + 1, i, j];

                        // After the loop the last plane is all false, so the freed slot owns no
                        // keys.
                        m_bCheckedKey[k, i, j] = tmpBool[k, i, j];
                    }
                }
            }
        }

        /// <summary>
        /// 효과 종류에 따른 리소스 추가
        /// </summary>
        private void AddColorPicker(ListView listView)
        {
            // Turns the selected entry's text into an effect number by matching localized names.
            // The numbers are the ones LoadSettings switches on: 0 Static, 1 Breathing, 2 Color
            // Cycle, 3 Reactive, 4 Wave, 5 Ripple, 6 Starry Night, 7 Quicksand. If no name
            // matches, iSwitch stays -1 and no list grows.
            int iSwitch = -1;
            // The names are tested with Contains in this fixed order, so the first name found in
            // the selected text decides the effect.
            if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Static")))
                iSwitch = 0;
            else if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Breathing")))
                iSwitch = 1;
            else if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Color Cycle")))
                iSwitch = 2;
            else if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Wave")))
                iSwitch = 4;
            else if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Ripple")))
                iSwitch = 5;
            else if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Reactive")))
                iSwitch = 3;
            else if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Starry Night")))
                iSwitch = 6;
            else if (lvAddEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Quicksand")))
                iSwitch = 7;

            // Each case appends one entry to each of the four lists. The new entries therefore
            // share an index, and LoadSettings later reads them through lvEffect.SelectedIndex.
            switch (iSwitch)
            {
                case 0: //정적
                    m_colorPicker.Add(ucColorPicker_Static);
                    m_colorR.Add(ucColorR_Static);
                    m_colorG.Add(ucColorG_Static);
                    m_colorB.Add(ucColorB_Static);
                    break;
                case 1: //호흡
                    m_colorPicker.Add(ucColorPicker_Breathing);
                    m_colorR.Add(ucColorR_Breathing);
                    m_colorG.Add(ucColorG_Breathing);
                    m_colorB.Add(ucColorB_Breathing);
                    break;
                case 2: //색상순환
                    m_colorPicker.Add(ucColorPicker_ColorCycle);
                    m_colorR.Add(ucColorR_ColorCycle);
                    m_colorG.Add(ucColorG_ColorCycle);
                    m_colorB.Add(ucColorB_ColorCycle);
                    break;
                case 4: //Wave
                    m_colorPicker.Add(ucColorPicker_Wave);
                    m_colorR.Add(ucColorR_Wave);
                    m_colorG.Add(ucColorG_Wave);
                    m_colorB.Add(ucColorB_Wave);
                    break;
                case 5: //Ripple
                    m_colorPicker.Add(ucColorPicker_Ripple);
                    m_colorR.Add(ucColorR_Ripple);
                    m_colorG.Add(ucColorG_Ripple);
                    m_colorB.Add(ucColorB_Ripple);
                    break;
                case 3: //Reactive
                    m_colorPicker.Add(ucColorPicker_Reactive);
                    m_colorR.Add(ucColorR_Reactive);
                    m_colorG.Add(ucColorG_Reactive);
                    m_colorB.Add(ucColorB_Reactive);
                    break;
                case 6: //별이 빛나는 밤
                    m_colorPicker.Add(ucColorPicker_StarryNight);
                    m_colorR.Add(ucColorR_StarryNight);
                    m_colorG.Add(ucColorG_StarryNight);
                    m_colorB.Add(ucColorB_StarryNight);
                    break;
                case 7: //Quicksand
                    m_colorPicker.Add(ucColorPicker_Quicksand);
                    m_colorR.Add(ucColorR_Quicksand);
                    m_colorG.Add(ucColorG_Quicksand);
                    m_colorB.Add(ucColorB_Quicksand);
                    break;
            }
        }

        /// <summary>
        /// Copies the stored settings of the selected list entry into the editor. It first loads
        /// the color into that entry's R/G/B controls, then sets the radio buttons for speed, type
        /// and direction according to iEffectId.
        /// </summary>
        private void LoadSettings(int iEffectId)
        {
            // Color Cycle (2) loads no color at all and only gets its speed radio set in the
            // switch below.
            if (iEffectId != 2) //색상순환을 제외하고 색은 한개만 불러오기
            {
                // Starry Night stores two colors. Each radio is checked before its color is
                // written, so any Checked handler for it runs first.
                if (iEffectId == 6)
                {
                    // Each if tests a radio that the line before has just checked, so the block
                    // runs unless a handler clears that radio. The star color is written last and
                    // is what the controls end up showing.
                    rbSkyColor_StarryNight.IsChecked = true;
                    if (rbSkyColor_StarryNight.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iBackground[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iBackground[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iBackground[2]);
                        rbStarColor_StarryNight.IsChecked = true;
                    }
                    if (rbStarColor_StarryNight.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[2]);
                        rbStarColor_StarryNight.IsChecked = false;
                    }
                }

                else if (iEffectId == 7)
                {
                    // Quicksand walks its six color rows as a chain. Each block checks row N's
                    // radio, writes row N's color, then checks row N+1's radio. As the code
                    // stands, row 6's color is what the R/G/B controls hold at the end.
                    rbColorRow1_Quicksand.IsChecked = true;
                    if (rbColorRow1_Quicksand.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow1[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow1[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow1[2]);
                        rbColorRow2_Quicksand.IsChecked = true;
                    }
                    if (rbColorRow2_Quicksand.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow2[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow2[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow2[2]);
                        rbColorRow3_Quicksand.IsChecked = true;
                    }
                    if (rbColorRow3_Quicksand.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow3[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow3[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow3[2]);
                        rbColorRow4_Quicksand.IsChecked = true;
                    }
                    if (rbColorRow4_Quicksand.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow4[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow4[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow4[2]);
                        rbColorRow5_Quicksand.IsChecked = true;
                    }
                    if (rbColorRow5_Quicksand.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow5[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow5[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow5[2]);
                        rbColorRow6_Quicksand.IsChecked = true;
                    }
                    if (rbColorRow6_Quicksand.IsChecked == true)
                    {
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow6[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow6[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow6[2]);
                        // Row 6 is unchecked once the chain is done.
                        rbColorRow6_Quicksand.IsChecked = false;
                    }
                }

                else
                {
                    // All other effects have one color, taken from iColor as three channel values.
                    m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[0]);
                    m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[1]);
                    m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[2]);
                }
            }

            // Speed follows the same mapping for every effect: 0 slow, 1 normal, 2 fast. A value
            // outside these leaves the speed radios as they were. Static (0) matches no case, so
            // it gets only its color.
            switch (iEffectId)
            {
                case 1: //호흡
                    if (m_settings[lvEffect.SelectedIndex].iSpeed == 0)
                        rbSpeed_Slow_Breathing.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 1)
                        rbSpeed_Normal_Breathing.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 2)
                        rbSpeed_Fast_Breathing.IsChecked = true;
                    break;
                case 2: //색상순환
                    if (m_settings[lvEffect.SelectedIndex].iSpeed == 0)
                        rbSpeed_Slow_ColorCycle.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 1)
                        rbSpeed_Normal_ColorCycle.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 2)
                        rbSpeed_Fast_ColorCycle.IsChecked = true;
                    break;
                case 4: //Wave 
                    // Wave type 0 checks the color radio and 1 checks the pattern radio.
                    if (m_settings[lvEffect.SelectedIndex].iType1_ColorOrPattern == 0)
                        rbColor_Wave.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iType1_ColorOrPattern == 1)
                        rbColorPattern_Wave.IsChecked = true;
                    if (m_settings[lvEffect.SelectedIndex].iSpeed == 0)
                        rbSpeed_Slow_Wave.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 1)
                        rbSpeed_Normal_Wave.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 2)
                        rbSpeed_Fast_Wave.IsChecked = true;
                    // Wave direction maps 0 right, 1 left, 2 down and 3 up. Any other value leaves
                    // the direction radios unchanged.
                    if (m_settings[lvEffect.SelectedIndex].iDirection == 0)
                        rbDirection_Right_Wave.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iDirection == 1)
                        rbDirection_Left_Wave.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iDirection == 2)
                        rbDirection_Down_Wave.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iDirection == 3)
                        rbDirection_Up_Wave.IsChecked = true;
                    break;
                case 5: //Ripple
                    // Ripple and Quicksand share iType2: 0 checks the color radio and 1 checks the
                    // random radio.
                    if (m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom == 0)
                        rbColor_Ripple.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom == 1)
                        rbRandom_Ripple.IsChecked = true;
                    if (m_settings[lvEffect.SelectedIndex].iSpeed == 0)
                        rbSpeed_Slow_Ripple.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 1)
                        rbSpeed_Normal_Ripple.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 2)
                        rbSpeed_Fast_Ripple.IsChecked = true;
                    break;
                case 3: //Reactive
                    if (m_settings[lvEffect.SelectedIndex].iSpeed == 0)
                        rbSpeed_Slow_Reactive.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 1)
                        rbSpeed_Normal_Reactive.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 2)
                        rbSpeed_Fast_Reactive.IsChecked = true;
                    break;
                case 6: //StarryNight
                    // Starry Night has two types: iType3 picks sky on (0) or off (1), and iType4
                    // picks star on (0) or random (1).
                    if (m_settings[lvEffect.SelectedIndex].iType3_SkyOnOrSkyOff == 0)
                        rbSkyOn_StarryNight.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iType3_SkyOnOrSkyOff == 1)
                        rbSkyOff_StarryNight.IsChecked = true;
                    if (m_settings[lvEffect.SelectedIndex].iType4_StarOnOrRandom == 0)
                        rbStarOn_StarryNight.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iType4_StarOnOrRandom == 1)
                        rbStarRandom_StarryNight.IsChecked = true;
                    if (m_settings[lvEffect.SelectedIndex].iSpeed == 0)
                        rbSpeed_Slow_StarryNight.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 1)
                        rbSpeed_Normal_StarryNight.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 2)
                        rbSpeed_Fast_StarryNight.IsChecked = true;
                    break;
                case 7: //Quicksand
                    if (m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom == 0)
                        rbColor_Quicksand.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom == 1)
                        rbRandom_Quicksand.IsChecked = true;
                    if (m_settings[lvEffect.SelectedIndex].iSpeed == 0)
                        rbSpeed_Slow_Quicksand.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 1)
                        rbSpeed_Normal_Quicksand.IsChecked = true;
                    else if (m_settings[lvEffect.SelectedIndex].iSpeed == 2)
                        rbSpeed_Fast_Quicksand.IsChecked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only ever clears group shortcut checkboxes and never sets them. An enabled group box is
        /// unchecked as soon as any key in its fixed set of ckKey positions is unchecked.
        /// </summary>
        private void EmptyCheckBoxState()
        {
            if (ckAll.IsEnabled)
            {
                for (int i = 0; i < COL; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        // IsChecked is a nullable bool, so a key in the indeterminate (null) state
                        // does not count as unchecked here.
                        if (ckKey[i, j].IsChecked == false)
                        {
                            ckAll.IsChecked = false;
                            // This break leaves only the inner j loop and the outer loop keeps
                            // going. The result is the same, because ckAll is only ever set to
                            // false.
                            break;
                        }
                    }
                }
            }
            if (ckWASD.IsEnabled)
            {
                // The groups use fixed positions in the key grid. The Arrow group reaches index 11
                // in the first dimension, so ckKey needs at least 12 rows there.
                if (ckKey[1, 7].IsChecked == false || ckKey[2, 6].IsChecked == false ||
                    ckKey[2, 7].IsChecked == false || ckKey[1, 3].IsChecked == false)
                    ckWASD.IsChecked = false;
            }
            if (ckQWER.IsEnabled)
            {
                if (ckKey[1, 6].IsChecked == false || ckKey[1, 7].IsChecked == false ||
                    ckKey[1, 2].IsChecked == false || ckKey[2, 2].IsChecked == false)
                    ckQWER.IsChecked = false;
            }
            if (ckNumbers.IsEnabled)
            {
                if (ckKey[0, 6].IsChecked == false || ckKey[0, 7].IsChecked == false)
                    ckNumbers.IsChecked = false;
                // The number group covers column 1 of rows 1 to 8, plus positions [0,6] and [0,7].
                for (int i = 1; i <= 8; i++)
                {
                    if (ckKey[i, 1].IsChecked == false)
                    {
                        ckNumbers.IsChecked = false;
                        break;
                    }
                }
            }
            if (ckFnKeys.IsEnabled)
            {
                // The function key group covers column 0 of rows 1 to 10, plus positions [5,6] and
                // [5,7].
                for (int i = 1; i <= 10; i++)
                {
                    if (ckKey[i, 0].IsChecked == false)
                    {
                        ckFnKeys.IsChecked = false;
                        break;
                    }
                }
                if (ckKey[5, 6].IsChecked == false || ckKey[5, 7].IsChecked == false)
                    ckFnKeys.IsChecked = false;
            }
            if (ckArrowKeys.IsEnabled)
            {
                if (ckKey[10, 7].IsChecked == false || ckKey[10, 6].IsChecked == false ||
                    ckKey[11, 5].IsChecked == false || ckKey[11, 4].IsChecked == false) 
                    ckArrowKeys.IsChecked = false;
            }
        }

        /// <summary>
        /// Runs only when the selected slot holds effect 0, which AddColorPicker maps to Static. It
        /// writes that slot's color into m_multiColor for every enabled key that is checked and
        /// black for every enabled key that is not.
        /// </summary>
        private void SetMultiStaticColor()
        {
            if (m_iEffectId[lvEffect.SelectedIndex] == 0)
            {
                for (int i = 0; i < COL; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        // Disabled checkboxes are skipped in both branches, so their existing
                        // m_multiColor entries stay as they are.
                        if (ckKey[i, j].IsChecked == true && ckKey[i, j].IsEnabled == true)
                        {
                            // Convert.ToByte throws an OverflowException for a channel outside 0
                            // to 255, so stored colors must stay within that range.
                            m_multiColor.byteColor[i, j, 0] = Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[0]);
                            m_multiColor.byteColor[i, j, 1] = Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[1]);
                            m_multiColor.byteColor[i, j, 2] = Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[2]);
                        }

                        // An enabled key whose IsChecked is null matches neither branch and keeps
                        // its previous color.
                        if (ckKey[i, j].IsChecked == false && ckKey[i, j].IsEnabled == true)
                        {
                            m_multiColor.byteColor[i, j, 0] = 0;
                            m_multiColor.byteColor[i, j, 1] = 0;
                            m_multiColor.byteColor[i, j, 2] = 0;
                        }
                    }
                }
            }
        }
    }
}
