/*
 * Lets the user edit the Starry Night and Quicksand settings of the effect selected in lvEffect,
 * writing each change into m_settings[lvEffect.SelectedIndex] and showing it on the matching radio
 * button's "Rect" swatch. Starry Night radio buttons choose which color (sky or star) the shared
 * R, G and B inputs and color picker edit, and they also set the random flag and the speed. Typed
 * RGB values go through the picker's RGBtoHSL and are accepted only inside a bounded region.
 * Quicksand reads the picker's HSLtoRGB on click or drag into one of six color rows. Two shared
 * flags, m_bUsingPicker and m_bSwitchSkyAndStar, make OnTextChanged_StarryNight skip its work
 * while other handlers write the inputs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Timers;

namespace Claymore
{
    /// <summary>
    /// Customize_Effect.xaml 的互動邏輯
    /// </summary>
    public partial class Customize_Effect : UserControl
    {
        #region /* Effect Setting events */
        #region /* Customize_StarryNight */
        /// <summary>
        /// One handler for every Starry Night radio button: it compares sender with each button and
        /// only runs the branches that belong to it. A sender that is not a RadioButton makes the
        /// cast throw, and the catch below logs it.
        /// </summary>
        private void OnCheck_RadioButton_StarryNight(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared first so that a flag left over from an earlier call does not make text
                // changes in this call skip validation.
                m_bSwitchSkyAndStar = false;

                // Turning the sky on also selects the sky color as the editing target, and turning
                // it off clears that target. The star branch below does the same for the star
                // color.
                if ((RadioButton)sender == rbSkyOn_StarryNight)
                {
                    if (rbSkyOn_StarryNight.IsChecked == true)
                    {
                        rbSkyColor_StarryNight.IsChecked = true;
                    }
                    else
                    {
                        rbSkyColor_StarryNight.IsChecked = false;
                    }
                }
                if ((RadioButton)sender == rbStarOn_StarryNight)
                {
                    if (rbStarOn_StarryNight.IsChecked == true)
                    {
                        rbStarColor_StarryNight.IsChecked = true;
                    }
                    else
                    {
                        rbStarColor_StarryNight.IsChecked = false;
                    }
                }
                // Selecting the sky or star color sets m_bSwitchSkyAndStar before it loads the
                // stored color into the inputs. If that loading triggers
                // OnTextChanged_StarryNight, the handler skips its triangle check and its write
                // back to m_settings.
                if ((RadioButton)sender == rbSkyColor_StarryNight)
                {
                    m_bSwitchSkyAndStar = true;
                    if (rbSkyColor_StarryNight.IsChecked == true)
                    {
                        // FindName searches the button's control template. If no element named
                        // "Rect" exists there, the cast gives null and the Fill assignment throws,
                        // which the catch logs.
                        Rectangle rectangle = rbSkyColor_StarryNight.Template.FindName("Rect", rbSkyColor_StarryNight) as Rectangle;
                        // Convert.ToByte throws OverflowException for a stored component outside
                        // 0–255, for example 300. The exception is logged and the rest of the
                        // handler is skipped, and btnSave stays as it was.
                        rectangle.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iBackground[0]),
                                                                           Convert.ToByte(m_settings[lvEffect.SelectedIndex].iBackground[1]),
                                                                           Convert.ToByte(m_settings[lvEffect.SelectedIndex].iBackground[2])));
                        // The Point that RGBtoHSL returns is not used in this branch.
                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iBackground[0],
                                                                       m_settings[lvEffect.SelectedIndex].iBackground[1],
                                                                       m_settings[lvEffect.SelectedIndex].iBackground[2]);
                        // Puts the stored sky components into the shared R, G and B inputs so that
                        // later typing edits this color.
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iBackground[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iBackground[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iBackground[2]);
                    }
                }
                else if ((RadioButton)sender == rbStarColor_StarryNight)
                {
                    m_bSwitchSkyAndStar = true;
                    if (rbStarColor_StarryNight.IsChecked == true)
                    {
                        // Same as the sky branch but reads iColor, the stored star color, instead
                        // of iBackground.
                        Rectangle rectangle = rbStarColor_StarryNight.Template.FindName("Rect", rbStarColor_StarryNight) as Rectangle;
                        rectangle.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[0]),
                                                                           Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[1]),
                                                                           Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[2])));
                        m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_settings[lvEffect.SelectedIndex].iColor[0],
                                                                       m_settings[lvEffect.SelectedIndex].iColor[1],
                                                                       m_settings[lvEffect.SelectedIndex].iColor[2]);
                        m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[0]);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[1]);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[2]);
                    }
                }

                // The random flag follows the button's checked state in both directions, so an
                // uncheck event stores false.
                if ((RadioButton)sender == rbStarRandom_StarryNight)
                {
                    if (rbStarRandom_StarryNight.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].bRandom = true;
                    }
                    else
                    {
                        m_settings[lvEffect.SelectedIndex].bRandom = false;
                    }
                }

                // Speed is stored as 0 (slow), 1 (normal) or 2 (fast). Only a checked event writes
                // it, so the uncheck event of the old button leaves iSpeed to whichever button
                // became checked.
                if ((RadioButton)sender == rbSpeed_Slow_StarryNight)
                {
                    if (rbSpeed_Slow_StarryNight.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].iSpeed = 0;
                    }
                }
                else if ((RadioButton)sender == rbSpeed_Normal_StarryNight)
                {
                    if (rbSpeed_Normal_StarryNight.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].iSpeed = 1;
                    }
                }
                else if ((RadioButton)sender == rbSpeed_Fast_StarryNight)
                {
                    if (rbSpeed_Fast_StarryNight.IsChecked == true)
                    {
                        m_settings[lvEffect.SelectedIndex].iSpeed = 2;
                    }
                }


                // Reset after all the input writes above so that later typing is validated again.
                m_bSwitchSkyAndStar = false;
                // Any radio change marks the settings as unsaved, even when no value actually
                // changed.
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnCheck_RadioButton_StarryNight] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Has an empty body, so the event it is bound to has no effect here.
        /// </summary>
        private void OnClick_StarryNight(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs when an R, G or B input changes. It converts the three values through the picker
        /// and accepts them only when the resulting point lies in the allowed region. Accepted
        /// values go to whichever of sky or star color is selected, and rejected values are
        /// replaced in the inputs by the last accepted ones.
        /// </summary>
        private void OnTextChanged_StarryNight(object Sender, TextChangedEventArgs e)
        {
            try
            {
                // Skipped while a Quicksand picker handler is writing the inputs, since that color
                // came from the picker itself.
                if (m_bUsingPicker == true) return;
                // Also skipped while OnCheck_RadioButton_StarryNight loads a stored color. When
                // skipped, nothing is validated or stored, but btnSave is still enabled below.
                if (m_bSwitchSkyAndStar == false)
                {
                    // The returned Point is used as coordinates on the picker's triangle grid: X
                    // is tested against bounds that depend on Y.
                    Point point = m_colorPicker[lvEffect.SelectedIndex].RGBtoHSL(m_colorR[lvEffect.SelectedIndex].getValue(),
                                                                                 m_colorG[lvEffect.SelectedIndex].getValue(),
                                                                                 m_colorB[lvEffect.SelectedIndex].getValue());
                    // X must lie between round((81.4 − Y) / 1.732) and round((Y + 81.404) /
                    // 1.732), and Y between 0 and TriangleGrid.Height. At Y = 0 both bounds round
                    // to 47, so only X = 47 passes. At Y = 81.4 the range becomes 0 to 94.
                    // Math.Round here rounds halves to even.
                    if (point.X >= Math.Round(((81.4 - point.Y) / 1.732), 0) &&
                        point.X <= Math.Round((point.Y + 81.404) / 1.732, 0) &&
                        point.Y >= 0 && point.Y <= m_colorPicker[lvEffect.SelectedIndex].TriangleGrid.Height)
                    {
                        // The accepted values become the fallback used when a later entry fails
                        // the check. Sky and star editing share this fallback.
                        m_iLastColorR_StarryNight = m_colorR[lvEffect.SelectedIndex].getValue();
                        m_iLastColorG_StarryNight = m_colorG[lvEffect.SelectedIndex].getValue();
                        m_iLastColorB_StarryNight = m_colorB[lvEffect.SelectedIndex].getValue();

                        // If neither the sky nor the star color button is checked, the values are
                        // still remembered as last accepted, but no swatch or setting changes.
                        if (rbSkyColor_StarryNight.IsChecked == true)
                        {
                            Rectangle rectangle = rbSkyColor_StarryNight.Template.FindName("Rect", rbSkyColor_StarryNight) as Rectangle;
                            rectangle.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_iLastColorR_StarryNight),
                                                                               Convert.ToByte(m_iLastColorG_StarryNight),
                                                                               Convert.ToByte(m_iLastColorB_StarryNight)));
                            // Stores the accepted values into the effect's background color, the
                            // one shown for the sky color button.
                            m_settings[lvEffect.SelectedIndex].iBackground[0] = m_iLastColorR_StarryNight;
                            m_settings[lvEffect.SelectedIndex].iBackground[1] = m_iLastColorG_StarryNight;
                            m_settings[lvEffect.SelectedIndex].iBackground[2] = m_iLastColorB_StarryNight;
                        }
                        else if (rbStarColor_StarryNight.IsChecked == true)
                        {
                            Rectangle rectangle = rbStarColor_StarryNight.Template.FindName("Rect", rbStarColor_StarryNight) as Rectangle;
                            rectangle.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(m_iLastColorR_StarryNight),
                                                                               Convert.ToByte(m_iLastColorG_StarryNight),
                                                                               Convert.ToByte(m_iLastColorB_StarryNight)));
                            m_settings[lvEffect.SelectedIndex].iColor[0] = m_iLastColorR_StarryNight;
                            m_settings[lvEffect.SelectedIndex].iColor[1] = m_iLastColorG_StarryNight;
                            m_settings[lvEffect.SelectedIndex].iColor[2] = m_iLastColorB_StarryNight;
                        }
                    }
                    else
                    {
                        // A rejected entry is overwritten with the last accepted color. If these
                        // setValue calls raise this handler again, the restored values go through
                        // the same check.
                        m_colorR[lvEffect.SelectedIndex].setValue(m_iLastColorR_StarryNight);
                        m_colorG[lvEffect.SelectedIndex].setValue(m_iLastColorG_StarryNight);
                        m_colorB[lvEffect.SelectedIndex].setValue(m_iLastColorB_StarryNight);
                    }
                }

                // Set even when the flags skipped the work or the entry was reverted.
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnTextChanged_StarryNight] Exception: " + ex.Message.ToString());
            }
        }

        #endregion /* Customize_StarryNight */

        #region /* Customize_QuickSand */
        /// <summary>
        /// On a left click in the Quicksand picker, it takes the picker's current color and applies
        /// it to the first checked color-row button, in order from row 1 to row 6. It then copies
        /// the color into the shared R, G and B inputs.
        /// </summary>
        private void OnMouseLeftButtonDown_Quicksand(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Set for the whole update so that OnTextChanged_StarryNight returns at once when
                // the setValue calls below change the inputs. It is cleared only at the end of the
                // try block, not in the catch.
                m_bUsingPicker = true;

                // The R, G and B of the result go straight into Color.FromRgb, so each is already
                // a byte and needs no range conversion.
                ColorElements colorElements = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();

                // Only one row is written, the first checked one. If no row button is checked, no
                // row setting changes, but the inputs are still updated below.
                if (rbColorRow1_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow1_Quicksand.Template.FindName("Rect", rbColorRow1_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    // Reads the components back from the new brush. They equal colorElements.R, G
                    // and B, and are stored as the row's three components in R, G, B order.
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow1[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow1[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow1[2] = solid.Color.B;
                }
                else if (rbColorRow2_Quicksand.IsChecked == true)
                {
                    // Rows 2 to 6 repeat the row 1 steps, each with its own button and its own
                    // iColorRowN array.
                    Rectangle rectangle = rbColorRow2_Quicksand.Template.FindName("Rect", rbColorRow2_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow2[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow2[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow2[2] = solid.Color.B;
                }
                else if (rbColorRow3_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow3_Quicksand.Template.FindName("Rect", rbColorRow3_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow3[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow3[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow3[2] = solid.Color.B;
                }
                else if (rbColorRow4_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow4_Quicksand.Template.FindName("Rect", rbColorRow4_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow4[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow4[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow4[2] = solid.Color.B;
                }
                else if (rbColorRow5_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow5_Quicksand.Template.FindName("Rect", rbColorRow5_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow5[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow5[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow5[2] = solid.Color.B;
                }
                else if (rbColorRow6_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow6_Quicksand.Template.FindName("Rect", rbColorRow6_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow6[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow6[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow6[2] = solid.Color.B;
                }

                // Convert.ToInt32 widens each byte to the int that setValue takes, so for example
                // a byte of 200 becomes the int 200.
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(colorElements.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(colorElements.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(colorElements.B));
                // Cleared only after all three inputs are set, so none of their change events
                // reaches the validation in OnTextChanged_StarryNight.
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_Quicksand] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Repeats the click handler's update on every mouse move during a drag, so the selected
        /// row's swatch, setting and inputs follow the picker while the left button is held down.
        /// </summary>
        private void OnPreviewMouseMove_Quicksand(object sender, MouseEventArgs e)
        {
            try
            {
                // Moves without the left button pressed return before the flag is set or btnSave
                // is enabled, so plain hovering changes nothing.
                if (e.LeftButton != MouseButtonState.Pressed) return;
                m_bUsingPicker = true;

                // Reads the picker's color at the time of this move. The preview event lets the
                // update happen before the picker's own handling of the same move.
                ColorElements colorElements = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();

                // The row order and first-checked-wins rule are the same as in
                // OnMouseLeftButtonDown_Quicksand. A change to one handler needs the same change
                // in the other.
                if (rbColorRow1_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow1_Quicksand.Template.FindName("Rect", rbColorRow1_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow1[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow1[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow1[2] = solid.Color.B;
                }
                else if (rbColorRow2_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow2_Quicksand.Template.FindName("Rect", rbColorRow2_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow2[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow2[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow2[2] = solid.Color.B;
                }
                else if (rbColorRow3_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow3_Quicksand.Template.FindName("Rect", rbColorRow3_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow3[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow3[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow3[2] = solid.Color.B;
                }
                else if (rbColorRow4_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow4_Quicksand.Template.FindName("Rect", rbColorRow4_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow4[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow4[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow4[2] = solid.Color.B;
                }
                else if (rbColorRow5_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow5_Quicksand.Template.FindName("Rect", rbColorRow5_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow5[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow5[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow5[2] = solid.Color.B;
                }
                else if (rbColorRow6_Quicksand.IsChecked == true)
                {
                    Rectangle rectangle = rbColorRow6_Quicksand.Template.FindName("Rect", rbColorRow6_Quicksand) as Rectangle;
                    rectangle.Fill = new SolidColorBrush(Color.FromRgb(colorElements.R, colorElements.G, colorElements.B));
                    SolidColorBrush solid = rectangle.Fill as SolidColorBrush;
                    m_settings[lvEffect.SelectedIndex].iColorRow6[0] = solid.Color.R;
                    m_settings[lvEffect.SelectedIndex].iColorRow6[1] = solid.Color.G;
                    m_settings[lvEffect.SelectedIndex].iColorRow6[2] = solid.Color.B;
                }

                // Keeps the shared inputs in step with the dragged color while m_bUsingPicker is
                // still set.
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(colorElements.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(colorElements.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(colorElements.B));
                // Cleared here on success only. An exception logged by the catch leaves the flag
                // set until a later picker event reaches this line.
                m_bUsingPicker = false;
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnPreviewMouseMove_Quicksand] Exception: " + ex.Message.ToString());
            }
        }
        #endregion /* Customize_QuickSand */
        #endregion
    }
}
