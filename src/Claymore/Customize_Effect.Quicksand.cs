/*
 * Edits the Quicksand effect panel of Customize_Effect. Radio buttons choose which of six row
 * colors is being edited, color or random mode, and one of three speeds, while the R, G and B text
 * boxes write edited colors back into the settings entry of the effect selected in lvEffect. The
 * check handler loads the chosen row's stored RGB into the row swatch, the picker and the three
 * boxes, and raises m_bSwitchRowColor so the text handler does not write those loaded values back.
 * The text handler accepts a color only if the picker point it maps to passes a bounds test;
 * otherwise it restores the last accepted color. SetGroupEffectColor records, at slot iCount, the
 * selected effect number, a group value and the RGB from that effect's own boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Claymore
{
    public partial class Customize_Effect : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Runs for the Quicksand radio buttons and tells them apart by comparing sender by
        /// reference. Three independent groups are checked in turn: the six row buttons, the color
        /// and random pair, and the three speed buttons, so a sender matches at most one branch per
        /// group. Each branch acts only when its button's IsChecked is true, except the random
        /// button, which also clears bRandom when it is not checked.
        /// </summary>
        private void OnCheck_RadioButton_Quicksand(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared first and again at the end, so the flag is true only while a row's
                // stored color is being pushed into the picker and boxes below.
                m_bSwitchRowColor = false;
                System.Windows.Shapes.Rectangle rSelectedRow;
                // The flag goes up as soon as the sender is a row button, even when that button is
                // being unchecked, but the color is loaded only for the button that is now
                // checked.
                if(sender == rbColorRow1_Quicksand)
                {
                    // Raised before the setValue calls so OnTextChanged_Quicksand, if it runs
                    // during these updates, skips writing to the settings entry and does not treat
                    // the loaded values as a user edit.
                    m_bSwitchRowColor = true;
                    if (rbColorRow1_Quicksand.IsChecked == true)
                    {
                        // FindName looks up the element named Rect inside this button's applied
                        // template; the as cast yields null if it is missing or not a Rectangle,
                        // and the next line then throws into the catch.
                        rSelectedRow = rbColorRow1_Quicksand.Template.FindName("Rect", rbColorRow1_Quicksand) as System.Windows.Shapes.Rectangle;
                        // Convert.ToByte throws OverflowException for a stored component outside 0
                        // to 255, for example 300, which the catch logs, leaving the picker and
                        // boxes unchanged for this row.
                        rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow1[0]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow1[1]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow1[2])));

                        // Moves the picker to the stored color; the returned point is not needed
                        // here. The three setValue calls then show the same components in the R, G
                        // and B boxes.
                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColorRow1[0], m_settings[lvEffect.SelectedIndex].iColorRow1[1], m_settings[lvEffect.SelectedIndex].iColorRow1[2]);
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow1[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow1[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow1[2]);
                    }
                }
                else if(sender == rbColorRow2_Quicksand)
                {
                    // Rows 2 to 6 repeat the row 1 steps with their own iColorRowN array and their
                    // own template Rect.
                    m_bSwitchRowColor = true;
                    if (rbColorRow2_Quicksand.IsChecked == true)
                    {
                        rSelectedRow = rbColorRow2_Quicksand.Template.FindName("Rect", rbColorRow2_Quicksand) as System.Windows.Shapes.Rectangle;
                        rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow2[0]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow2[1]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow2[2])));

                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColorRow2[0], m_settings[lvEffect.SelectedIndex].iColorRow2[1], m_settings[lvEffect.SelectedIndex].iColorRow2[2]);
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow2[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow2[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow2[2]);
                    }
                }
                else if(sender == rbColorRow3_Quicksand)
                {
                    m_bSwitchRowColor = true;
                    if (rbColorRow3_Quicksand.IsChecked == true)
                    {
                        rSelectedRow = rbColorRow3_Quicksand.Template.FindName("Rect", rbColorRow3_Quicksand) as System.Windows.Shapes.Rectangle;
                        rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow3[0]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow3[1]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow3[2])));

                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColorRow3[0], m_settings[lvEffect.SelectedIndex].iColorRow3[1], m_settings[lvEffect.SelectedIndex].iColorRow3[2]);
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow3[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow3[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow3[2]);
                    }
                }
                else if(sender == rbColorRow4_Quicksand)
                {
                    m_bSwitchRowColor = true;
                    if (rbColorRow4_Quicksand.IsChecked == true)
                    {
                        rSelectedRow = rbColorRow4_Quicksand.Template.FindName("Rect", rbColorRow4_Quicksand) as System.Windows.Shapes.Rectangle;
                        rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow4[0]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow4[1]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow4[2])));

                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColorRow4[0], m_settings[lvEffect.SelectedIndex].iColorRow4[1], m_settings[lvEffect.SelectedIndex].iColorRow4[2]);
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow4[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow4[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow4[2]);
                    }
                }
                else if(sender == rbColorRow5_Quicksand)
                {
                    m_bSwitchRowColor = true;
                    if (rbColorRow5_Quicksand.IsChecked == true)
                    {
                        rSelectedRow = rbColorRow5_Quicksand.Template.FindName("Rect", rbColorRow5_Quicksand) as System.Windows.Shapes.Rectangle;
                        rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow5[0]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow5[1]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow5[2])));

                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColorRow5[0], m_settings[lvEffect.SelectedIndex].iColorRow5[1], m_settings[lvEffect.SelectedIndex].iColorRow5[2]);
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow5[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow5[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow5[2]);
                    }
                }
                else if(sender == rbColorRow6_Quicksand)
                {
                    m_bSwitchRowColor = true;
                    if (this.rbColorRow6_Quicksand.IsChecked == true)
                    {
                        rSelectedRow = rbColorRow6_Quicksand.Template.FindName("Rect", rbColorRow6_Quicksand) as System.Windows.Shapes.Rectangle;
                        rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow6[0]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow6[1]), Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColorRow6[2])));

                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColorRow6[0], m_settings[lvEffect.SelectedIndex].iColorRow6[1], m_settings[lvEffect.SelectedIndex].iColorRow6[2]);
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow6[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow6[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColorRow6[2]);
                    }
                }

                // Color mode hides custom_quicksand_color_mask and stores 0 in
                // iType2_ColorOrRandom; bRandom is left as it was, because only the random
                // button's branch writes it.
                if(sender == rbColor_Quicksand as System.Windows.Controls.RadioButton)
                {
                    if(rbColor_Quicksand.IsChecked == true)
                    {
                        custom_quicksand_color_mask.Visibility = System.Windows.Visibility.Hidden;
                        m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom = 0;
                    }
                }
                // Random mode stores type 1 and shows the mask. The else branch runs only if this
                // handler is invoked while the button is unchecked, and then clears bRandom and
                // hides the mask without touching iType2_ColorOrRandom.
                if(sender == rbRandom_Quicksand as System.Windows.Controls.RadioButton)
                {
                    if (rbRandom_Quicksand.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].bRandom = true;
                        custom_quicksand_color_mask.Visibility = System.Windows.Visibility.Visible;
                        m_settings[lvEffect.SelectedIndex].iType2_ColorOrRandom = 1;
                    }
                    else
                    {
                        m_settings[lvEffect.SelectedIndex].bRandom = false;
                        custom_quicksand_color_mask.Visibility = System.Windows.Visibility.Hidden;
                    }
                }

                // Speed is stored as 0 for slow, 1 for normal and 2 for fast; a speed button that
                // is not checked writes nothing.
                if (sender == rbSpeed_Slow_Quicksand as System.Windows.Controls.RadioButton)
                {
                    if (rbSpeed_Slow_Quicksand.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].iSpeed = 0;
                    }
                }
                else if (sender == rbSpeed_Normal_Quicksand as System.Windows.Controls.RadioButton)
                {
                    if (rbSpeed_Normal_Quicksand.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].iSpeed = 1;
                    }
                }
                else if (sender == rbSpeed_Fast_Quicksand as System.Windows.Controls.RadioButton)
                {
                    if (rbSpeed_Fast_Quicksand.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].iSpeed = 2;
                    }
                }

                // Lowered again so later text edits reach the settings. btnSave is enabled for any
                // sender, even one that matched no branch.
                m_bSwitchRowColor = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a null template Rect, an out-of-range component or a
                // SelectedIndex the collections reject, is only logged; settings written before
                // the throw stay written.
                OutputDebugString("[Claymore][Customize_Effect][OnCheck_RadioButton_Quicksand] Exception: " + ex.Message.ToString());
            }
        }

        private void OnClick_Quicksand(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs when an R, G or B box changes and decides whether the three values become the
        /// checked row's color. It returns at once, without enabling btnSave, while m_bUsingPicker
        /// is set, and skips the accept-or-restore step while m_bSwitchRowColor is set by the check
        /// handler.
        /// </summary>
        private void OnTextChanged_Quicksand(object Sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                if (m_bUsingPicker) return;
                if (!m_bSwitchRowColor)
                {
                    System.Windows.Point pt;
                    // RGBtoHSL maps the three box values to a point on the picker, and that point,
                    // not the RGB values themselves, is what the bounds test checks.
                    pt = m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_colorR[lvEffect.SelectedIndex].getValue(), m_colorG[lvEffect.SelectedIndex].getValue(), m_colorB[lvEffect.SelectedIndex].getValue());
                    // Accepts the point when 0 <= Y <= TriangleGrid.Height and X lies between
                    // round((81.4 - Y) / 1.732) and round((Y + 81.404) / 1.732). At Y = 0 both
                    // bounds round to 47, so only X = 47 passes; at Y = 81.4 the range widens to 0
                    // through 94.
                    if (pt.X >= Math.Round(((81.4 - pt.Y) / 1.732), 0) && pt.X <= Math.Round(((pt.Y + 81.404) / 1.732), 0) && pt.Y >= 0 && pt.Y <= m_colorPicker[lvEffect.SelectedIndex].TriangleGrid.Height)
                    {
                        // The accepted components become the last good color, used to restore the
                        // boxes when a later edit fails the test.
                        m_iLastColorR_Quicksand = m_colorR[lvEffect.SelectedIndex].getValue();
                        m_iLastColorG_Quicksand = m_colorG[lvEffect.SelectedIndex].getValue();
                        m_iLastColorB_Quicksand = m_colorB[lvEffect.SelectedIndex].getValue();
                        // Only the first checked row in order 1 to 6 is updated; if none is
                        // checked, the last good color still changes but no settings entry does.
                        if (rbColorRow1_Quicksand.IsChecked == true)
                        {
                            System.Windows.Shapes.Rectangle rSelectedRow = rbColorRow1_Quicksand.Template.FindName("Rect", rbColorRow1_Quicksand) as System.Windows.Shapes.Rectangle;
                            // The swatch and iColorRow1 get the same values, so the check handler
                            // later shows exactly what was accepted here.
                            rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_iLastColorR_Quicksand), Convert.ToByte(m_iLastColorG_Quicksand), Convert.ToByte(m_iLastColorB_Quicksand)));
                            m_settings[lvEffect.SelectedIndex].iColorRow1[0] = m_iLastColorR_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow1[1] = m_iLastColorG_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow1[2] = m_iLastColorB_Quicksand;
                        }
                        else if (rbColorRow2_Quicksand.IsChecked == true)
                        {
                            System.Windows.Shapes.Rectangle rSelectedRow = rbColorRow2_Quicksand.Template.FindName("Rect", rbColorRow2_Quicksand) as System.Windows.Shapes.Rectangle;
                            rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_iLastColorR_Quicksand), Convert.ToByte(m_iLastColorG_Quicksand), Convert.ToByte(m_iLastColorB_Quicksand)));
                            m_settings[lvEffect.SelectedIndex].iColorRow2[0] = m_iLastColorR_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow2[1] = m_iLastColorG_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow2[2] = m_iLastColorB_Quicksand;
                        }
                        else if (rbColorRow3_Quicksand.IsChecked == true)
                        {
                            System.Windows.Shapes.Rectangle rSelectedRow = rbColorRow3_Quicksand.Template.FindName("Rect", rbColorRow3_Quicksand) as System.Windows.Shapes.Rectangle;
                            rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_iLastColorR_Quicksand), Convert.ToByte(m_iLastColorG_Quicksand), Convert.ToByte(m_iLastColorB_Quicksand)));
                            m_settings[lvEffect.SelectedIndex].iColorRow3[0] = m_iLastColorR_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow3[1] = m_iLastColorG_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow3[2] = m_iLastColorB_Quicksand;
                        }
                        else if (rbColorRow4_Quicksand.IsChecked == true)
                        {
                            System.Windows.Shapes.Rectangle rSelectedRow = rbColorRow4_Quicksand.Template.FindName("Rect", rbColorRow4_Quicksand) as System.Windows.Shapes.Rectangle;
                            rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_iLastColorR_Quicksand), Convert.ToByte(m_iLastColorG_Quicksand), Convert.ToByte(m_iLastColorB_Quicksand)));
                            m_settings[lvEffect.SelectedIndex].iColorRow4[0] = m_iLastColorR_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow4[1] = m_iLastColorG_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow4[2] = m_iLastColorB_Quicksand;
                        }
                        else if (rbColorRow5_Quicksand.IsChecked == true)
                        {
                            System.Windows.Shapes.Rectangle rSelectedRow = rbColorRow5_Quicksand.Template.FindName("Rect", rbColorRow5_Quicksand) as System.Windows.Shapes.Rectangle;
                            rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_iLastColorR_Quicksand), Convert.ToByte(m_iLastColorG_Quicksand), Convert.ToByte(m_iLastColorB_Quicksand)));
                            m_settings[lvEffect.SelectedIndex].iColorRow5[0] = m_iLastColorR_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow5[1] = m_iLastColorG_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow5[2] = m_iLastColorB_Quicksand;
                        }
                        else if (rbColorRow6_Quicksand.IsChecked == true)
                        {
                            System.Windows.Shapes.Rectangle rSelectedRow = rbColorRow6_Quicksand.Template.FindName("Rect", rbColorRow6_Quicksand) as System.Windows.Shapes.Rectangle;
                            rSelectedRow.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(Convert.ToByte(m_iLastColorR_Quicksand), Convert.ToByte(m_iLastColorG_Quicksand), Convert.ToByte(m_iLastColorB_Quicksand)));
                            m_settings[lvEffect.SelectedIndex].iColorRow6[0] = m_iLastColorR_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow6[1] = m_iLastColorG_Quicksand;
                            m_settings[lvEffect.SelectedIndex].iColorRow6[2] = m_iLastColorB_Quicksand;
                        }
                    }
                    else
                    {
                        // Rejected input is overwritten with the last good color; before any
                        // accepted edit these fields hold their initial values.
                        m_colorR[lvEffect.SelectedIndex].setValue(m_iLastColorR_Quicksand);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_iLastColorG_Quicksand);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_iLastColorB_Quicksand);
                    }
                }
                // Reached on both outcomes and while m_bSwitchRowColor is set, so even a rejected
                // edit enables btnSave.
                btnSave.IsEnabled = true;
            }
            catch(Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnTextChanged_Quicksand] Exception: " + ex.Message.ToString());
            }
        }

        #region include
        /// <summary>
        /// Fills slot iCount of iEffect_Number, iEffect_Group and iCEColor for the effect currently
        /// selected. When getSelectedEffect returns 176 or one of 1 to 7, that value replaces the
        /// iEffect argument and is also written to ProtocolDefine.iEffect and
        /// iEffect_Number[iCount]; for any other value the argument is used as passed and those two
        /// are left alone. The switch then picks the group value and the R, G and B boxes of the
        /// matching effect panel.
        /// </summary>
        private void SetGroupEffectColor(int iProfile, int iEffect,int iCount)
        {
            // getSelectedEffect is called again for each test, so the chain relies on its result
            // staying the same between calls.
            if (this.getSelectedEffect() == 176)
            {
                // Overwriting the parameter makes the switch below follow the current selection
                // rather than the caller's value.
                iEffect = 176;
                ProtocolDefine.iEffect = 176;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }
            else if (this.getSelectedEffect() == 1)
            {
                iEffect = 1;
                ProtocolDefine.iEffect = 1;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }
            else if (this.getSelectedEffect() == 2)
            {
                iEffect = 2;
                ProtocolDefine.iEffect = 2;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }
            else if (this.getSelectedEffect() == 4)
            {
                iEffect = 4;
                ProtocolDefine.iEffect = 4;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }
            else if (this.getSelectedEffect() == 5)
            {
                iEffect = 5;
                ProtocolDefine.iEffect = 5;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }
            else if (this.getSelectedEffect() == 3)
            {
                iEffect = 3;
                ProtocolDefine.iEffect = 3;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }
            else if (this.getSelectedEffect() == 6)
            {
                iEffect = 6;
                ProtocolDefine.iEffect = 6;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }
            else if (this.getSelectedEffect() == 7)
            {
                iEffect = 7;
                ProtocolDefine.iEffect = 7;
                this.iEffect_Number[iCount] = ProtocolDefine.iEffect;
            }


            // Each case stores a group value in that effect's own field and in
            // iEffect_Group[iCount], then copies the panel's three box values into row iCount of
            // iCEColor, so iCount must be a valid row of both arrays.
            switch (iEffect)
            {
                case 176:
                    // The static effect stores SelectedIndex + 1, while every other case stores
                    // SelectedIndex itself; with index 2 selected, static gives 3 and breathing
                    // gives 2.
                    this.iStatic_Group = lvEffect.SelectedIndex + 1;
                    this.iEffect_Group[iCount] = iStatic_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_Static.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_Static.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_Static.getValue();
                    break;
                case 1:
                    this.iBreath_Group = this.lvEffect.SelectedIndex;
                    this.iEffect_Group[iCount] = iBreath_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_Breathing.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_Breathing.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_Breathing.getValue();
                    break;
                case 2:
                    this.iColorcycle_Group = this.lvEffect.SelectedIndex;
                    this.iEffect_Group[iCount] = iColorcycle_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_ColorCycle.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_ColorCycle.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_ColorCycle.getValue();
                    iCount++;
                    break;
                case 4:
                    this.iWave_Group = this.lvEffect.SelectedIndex;
                    this.iEffect_Group[iCount] = iWave_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_Wave.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_Wave.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_Wave.getValue();
                    break;
                case 5:
                    this.iRipple_Group = this.lvEffect.SelectedIndex;
                    this.iEffect_Group[iCount] = iRipple_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_Ripple.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_Ripple.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_Ripple.getValue();
                    break;
                case 3:
                    this.iReactive_Group = this.lvEffect.SelectedIndex;
                    this.iEffect_Group[iCount] = iReactive_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_Reactive.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_Reactive.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_Reactive.getValue();
                    break;
                case 6:
                    this.iStarrynight_Group = this.lvEffect.SelectedIndex;
                    this.iEffect_Group[iCount] = iStarrynight_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_StarryNight.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_StarryNight.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_StarryNight.getValue();
                    break;
                case 7:
                    // Quicksand's group value and color come from its ucColor boxes, not from the
                    // six stored row colors in m_settings.
                    this.iQuicksand_Group = this.lvEffect.SelectedIndex;
                    this.iEffect_Group[iCount] = iQuicksand_Group;
                    this.iCEColor[iCount, 0] = this.ucColorR_Quicksand.getValue();
                    this.iCEColor[iCount, 1] = this.ucColorG_Quicksand.getValue();
                    this.iCEColor[iCount, 2] = this.ucColorB_Quicksand.getValue();
                    break;
                default:
                    // An effect with no case leaves the group and color slots untouched and only
                    // writes a debug message.
                    OutputDebugString("[Claymore] Customize no Effect color");
                    break;
            }
        }
        #endregion include

    }

}
