/*
 * Handles the Wave, Ripple, Reactive and StarryNight panels of the effect customization control.
 * Every handler works on the effect selected in lvEffect, using SelectedIndex to index the
 * per-effect arrays m_settings, m_colorR/G/B and m_colorPicker. Picker mouse handlers turn the
 * picker position into RGB, write it into the RGB boxes and the settings, and raise m_bUsingPicker
 * around those writes so the text-change validators skip them. Text-change validators roll typed
 * RGB values back to the last accepted triple when the resulting HSL point falls outside the
 * picker region. Every handler that changes something enables btnSave and logs any exception
 * through OutputDebugString instead of rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Runtime.InteropServices;

namespace Claymore
{
    /// <summary>
    /// Customize_Effect.xaml 的互動邏輯
    /// </summary>
    public partial class Customize_Effect : UserControl
    {
        #region Wave [0]
        /// <summary>
        /// Shared handler for all Wave radio buttons. It updates the masks and the color or pattern
        /// state from whichever buttons are checked, then applies speed or direction only from the
        /// button that raised the event.
        /// </summary>
        private void OnCheck_RadioButton_Wave(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Image(edit)
                // Color mode shows the pattern mask and hides the color mask, so only the color
                // controls stay usable.
                if (rbColor_Wave.IsChecked == true && rbColor_Wave.IsChecked.HasValue)
                {
                    custom_wave_color_mask.Visibility = Visibility.Hidden;
                    custom_wave_pattern_mask.Visibility = Visibility.Visible;
                }

                // Loads the selected effect's stored iColor triple into its RGB boxes before
                // SetEffectArray and SetEffectGroupParameters run, so those calls see the restored
                // color.
                if (rbColor_Wave.IsChecked == true && rbColor_Wave.IsChecked.HasValue)
                {
                    m_colorR[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[0]);
                    m_colorG[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[1]);
                    m_colorB[lvEffect.SelectedIndex].setValue(m_settings[lvEffect.SelectedIndex].iColor[2]);
                    SetEffectArray();
                    SetEffectGroupParameters();
                }
                #endregion

                #region Pattern
                // Pattern mode is the reverse of color mode: it covers the color controls and
                // uncovers the pattern controls.
                if (rbColorPattern_Wave.IsChecked == true && rbColorPattern_Wave.IsChecked.HasValue)
                {
                    custom_wave_color_mask.Visibility = Visibility.Visible;
                    custom_wave_pattern_mask.Visibility = Visibility.Hidden;
                }

                // The else branch writes 0 whenever the pattern button is unchecked, even when the
                // event came from a speed or direction button. For example, clicking Fast while
                // color mode is active also sets iType1_ColorOrPattern to 0.
                if (rbColorPattern_Wave.IsChecked == true && rbColorPattern_Wave.IsChecked.HasValue)
                {
                    m_settings[lvEffect.SelectedIndex].iType1_ColorOrPattern = 1;
                    // If none of the three pattern buttons is checked, this call only checks
                    // pattern 0 and leaves iColorPatternIndex and the effect arrays unchanged.
                    if (rbColorPattern0_Wave.IsChecked == true && rbColorPattern0_Wave.IsChecked.HasValue ||
                        rbColorPattern1_Wave.IsChecked == true && rbColorPattern1_Wave.IsChecked.HasValue ||
                        rbColorPattern2_Wave.IsChecked == true && rbColorPattern2_Wave.IsChecked.HasValue)
                    {
                        // The tests run in order 0, 1, 2, so the first checked button decides
                        // iColorPatternIndex.
                        if (rbColorPattern0_Wave.IsChecked == true && rbColorPattern0_Wave.IsChecked.HasValue)
                            iColorPatternIndex = 0;
                        else if (rbColorPattern1_Wave.IsChecked == true && rbColorPattern1_Wave.IsChecked.HasValue)
                            iColorPatternIndex = 1;
                        else if (rbColorPattern2_Wave.IsChecked == true && rbColorPattern2_Wave.IsChecked.HasValue)
                            iColorPatternIndex = 2;

                        SetEffectArray();
                        SetEffectGroupParameters();
                    }
                    else
                        rbColorPattern0_Wave.IsChecked = true;
                }
                else
                    m_settings[lvEffect.SelectedIndex].iType1_ColorOrPattern = 0;
                #endregion

                #region Speed
                // Speed is read only from the sender, so a Wave event raised by a color or
                // direction button leaves iSpeed as it was. The direct cast throws
                // InvalidCastException if the sender is not a RadioButton, and the catch below
                // logs it.
                if ((RadioButton)sender == rbSpeed_Slow_Wave)
                {
                    // The IsChecked test means an event from a button that is now unchecked writes
                    // nothing.
                    if (rbSpeed_Slow_Wave.IsChecked == true && rbSpeed_Slow_Wave.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Slow;
                }
                else if ((RadioButton)sender == rbSpeed_Normal_Wave)
                {
                    if (rbSpeed_Normal_Wave.IsChecked == true && rbSpeed_Normal_Wave.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Normal;
                }
                else if ((RadioButton)sender == rbSpeed_Fast_Wave)
                {
                    if (rbSpeed_Fast_Wave.IsChecked == true && rbSpeed_Fast_Wave.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Fast;
                }
                #endregion

                #region Direction
                // Direction follows the same sender-only rule as speed, with four possible values
                // taken from DirectionElements.
                if ((RadioButton)sender == rbDirection_Right_Wave)
                {
                    if (rbDirection_Right_Wave.IsChecked == true && rbDirection_Right_Wave.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iDirection = (int)DirectionElements.Right;
                }
                else if ((RadioButton)sender == rbDirection_Left_Wave)
                {
                    if (rbDirection_Left_Wave.IsChecked == true && rbDirection_Left_Wave.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iDirection = (int)DirectionElements.Left;
                }
                else if ((RadioButton)sender == rbDirection_Down_Wave)
                {
                    if (rbDirection_Down_Wave.IsChecked == true && rbDirection_Down_Wave.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iDirection = (int)DirectionElements.Down;
                }
                else if ((RadioButton)sender == rbDirection_Up_Wave)
                {
                    if (rbDirection_Up_Wave.IsChecked == true && rbDirection_Up_Wave.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iDirection = (int)DirectionElements.Up;
                }
                #endregion

                // Reached after every handled Wave event, even one that changed no setting, so
                // Save becomes available.
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                // Any exception is only logged. Mask or settings changes made before the throw
                // stay in place.
                OutputDebugString("[Claymore][Customize_Effect][OnCheck_RadioButton_Wave] Exception: " + ex.Message.ToString());
            }
        }

        private void OnClick_Wave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Validates RGB values typed into the Wave boxes, keeping a last-accepted triple in
        /// m_iLastColorR/G/B_Wave to fall back on.
        /// </summary>
        private void OnTextChanged_Wave(object Sender, TextChangedEventArgs e)
        {
            try
            {
                // Values written by the picker handlers arrive with m_bUsingPicker set and skip
                // validation here.
                if (m_bUsingPicker)
                    return;

                if (m_bUsingPicker == false)
                {
                    // A negative value in any one box restores all three boxes from the last
                    // accepted triple, not just the bad one.
                    if (ucColorR_Wave.getValue() < 0 || ucColorG_Wave.getValue() < 0 || ucColorB_Wave.getValue() < 0)
                    {
                        ucColorR_Wave.setValue(m_iLastColorR_Wave);
                        ucColorG_Wave.setValue(m_iLastColorG_Wave);
                        ucColorB_Wave.setValue(m_iLastColorB_Wave);
                    }

                    // RGBtoHSL returns a Point. X must lie between two bounds that depend on Y,
                    // and Y must lie between 0 and the picker's TriangleGrid height. At Y = 0 both
                    // bounds round to 47, so only X = 47 passes. At Y = 81.4 the bounds are 0 and
                    // round(162.804 / 1.732) = 94, so the allowed X range widens as Y grows.
                    Point hsl = ucColorPicker_Wave.RGBtoHSL(ucColorR_Wave.getValue(), ucColorG_Wave.getValue(), ucColorB_Wave.getValue());

                    if (hsl.X >= Math.Round((81.4 - hsl.Y) / 1.732, 0) && hsl.X <= Math.Round((hsl.Y + 81.404) / 1.732, 0) && hsl.Y >= 0 && hsl.Y <= ucColorPicker_Wave.TriangleGrid.Height)
                    {
                        // A triple inside the region becomes the new fallback for later rollbacks.
                        m_iLastColorR_Wave = ucColorR_Wave.getValue();
                        m_iLastColorG_Wave = ucColorG_Wave.getValue();
                        m_iLastColorB_Wave = ucColorB_Wave.getValue();
                    }
                    else
                    {
                        // While the R box has bDoNotTriggerTextChange set, an out-of-region value
                        // stays as typed and the method returns before enabling Save.
                        if (ucColorR_Wave.bDoNotTriggerTextChange)
                            return;

                        // Otherwise the whole triple reverts to the last accepted color.
                        ucColorR_Wave.setValue(m_iLastColorR_Wave);
                        ucColorG_Wave.setValue(m_iLastColorG_Wave);
                        ucColorB_Wave.setValue(m_iLastColorB_Wave);
                    }
                }

                // Reached when the values were accepted, or after a rollback that did not return
                // early.
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnTextChanged_Wave] Exception: " + ex.Message.ToString());
            }
        }

        #endregion

        #region Ripple [1]
        /// <summary>
        /// Mouse-down on the Ripple picker converts the selected effect's picker position to RGB,
        /// then writes it both to the RGB boxes and to iColor in the settings.
        /// </summary>
        private void OnMouseLeftButtonDown_Ripple(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Raising the flag before setValue makes the text-change handlers return at once,
                // so they neither validate nor roll back colors that come from the picker.
                m_bUsingPicker = true;
                ColorElements newhsl = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.B));
                m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(newhsl.R);
                m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(newhsl.G);
                m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(newhsl.B);
                // The flag is cleared only after both the boxes and the settings hold the new
                // color.
                m_bUsingPicker = false;

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same update as mouse-down, repeated on each preview mouse move while the left button is
        /// held, so dragging across the picker updates the color continuously.
        /// </summary>
        private void OnPreviewMouseMove_Ripple(object sender, MouseEventArgs e)
        {
            try
            {
                // Moves with the left button released are ignored, so hovering changes nothing.
                if (e.LeftButton != MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;
                ColorElements newhsl = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.B));
                m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(newhsl.R);
                m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(newhsl.G);
                m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(newhsl.B);
                m_bUsingPicker = false;

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnPreviewMouseMove_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Ripple radio handler for the color or random choice and for speed. Each branch is keyed
        /// on the sender.
        /// </summary>
        private void OnCheck_RadioButton_Ripple(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checking the fixed-color button only hides the color mask. It does not write
                // bRandom itself.
                if ((RadioButton)sender == rbColor_Ripple)
                {
                    if (rbColor_Ripple.IsChecked == true && rbColor_Ripple.IsChecked.HasValue)
                        custom_ripple_color_mask.Visibility = Visibility.Hidden;
                }

                // Only events from the random button change bRandom. When that button reports
                // checked, the flag is set and the color controls are covered. When it reports
                // unchecked, the flag is cleared and the mask is hidden.
                if ((RadioButton)sender == rbRandom_Ripple)
                {
                    if (rbRandom_Ripple.IsChecked == true && rbRandom_Ripple.IsChecked.HasValue)
                    {
                        m_settings[lvEffect.SelectedIndex].bRandom = true;
                        custom_ripple_color_mask.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        m_settings[lvEffect.SelectedIndex].bRandom = false;
                        custom_ripple_color_mask.Visibility = Visibility.Hidden;
                    }
                }

                #region Speed
                // Speed uses the same sender-and-checked rule as the Wave speed block.
                if ((RadioButton)sender == rbSpeed_Slow_Ripple)
                {
                    if (rbSpeed_Slow_Ripple.IsChecked == true && rbSpeed_Slow_Ripple.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Slow;
                }
                else if ((RadioButton)sender == rbSpeed_Normal_Ripple)
                {
                    if (rbSpeed_Normal_Ripple.IsChecked == true && rbSpeed_Normal_Ripple.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Normal;
                }
                else if ((RadioButton)sender == rbSpeed_Fast_Ripple)
                {
                    if (rbSpeed_Fast_Ripple.IsChecked == true && rbSpeed_Fast_Ripple.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Fast;
                }
                #endregion

                // Save is enabled for any Ripple radio event, changed or not.
                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnCheck_RadioButton_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        private void OnClick_Ripple(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same validation as OnTextChanged_Wave, but for the Ripple boxes, the Ripple picker and
        /// the m_iLastColor*_Ripple fallback triple.
        /// </summary>
        private void OnTextChanged_Ripple(object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bUsingPicker)
                    return;

                if (m_bUsingPicker == false)
                {
                    // A negative value in any box restores all three boxes from the last accepted
                    // Ripple triple.
                    if (ucColorR_Ripple.getValue() < 0 || ucColorG_Ripple.getValue() < 0 || ucColorB_Ripple.getValue() < 0)
                    {
                        ucColorR_Ripple.setValue(m_iLastColorR_Ripple);
                        ucColorG_Ripple.setValue(m_iLastColorG_Ripple);
                        ucColorB_Ripple.setValue(m_iLastColorB_Ripple);
                    }

                    Point hsl = ucColorPicker_Ripple.RGBtoHSL(ucColorR_Ripple.getValue(), ucColorG_Ripple.getValue(), ucColorB_Ripple.getValue());

                    // Uses the same triangle test as the Wave validator, against
                    // ucColorPicker_Ripple's TriangleGrid height.
                    if (hsl.X >= Math.Round((81.4 - hsl.Y) / 1.732, 0) && hsl.X <= Math.Round((hsl.Y + 81.404) / 1.732, 0) && hsl.Y >= 0 && hsl.Y <= ucColorPicker_Ripple.TriangleGrid.Height)
                    {
                        m_iLastColorR_Ripple = ucColorR_Ripple.getValue();
                        m_iLastColorG_Ripple = ucColorG_Ripple.getValue();
                        m_iLastColorB_Ripple = ucColorB_Ripple.getValue();
                    }
                    else
                    {
                        // While the R box has bDoNotTriggerTextChange set, an out-of-region value
                        // stays as typed and Save is not enabled.
                        if (ucColorR_Ripple.bDoNotTriggerTextChange)
                            return;

                        ucColorR_Ripple.setValue(m_iLastColorR_Ripple);
                        ucColorG_Ripple.setValue(m_iLastColorG_Ripple);
                        ucColorB_Ripple.setValue(m_iLastColorB_Ripple);
                    }
                }

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnTextChanged_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        #endregion

        #region Reactive [2]
        /// <summary>
        /// Mouse-down on the Reactive picker writes the picker's RGB into the boxes and into
        /// iColor, with m_bUsingPicker raised so the validators skip those writes.
        /// </summary>
        private void OnMouseLeftButtonDown_Reactive(object sender, MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;
                ColorElements newhsl = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.B));
                m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(newhsl.R);
                m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(newhsl.G);
                m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(newhsl.B);
                m_bUsingPicker = false;

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag counterpart of the Reactive mouse-down. It updates only while the left button is
        /// pressed.
        /// </summary>
        private void OnPreviewMouseMove_Reactive(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;
                ColorElements newhsl = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.B));
                m_settings[lvEffect.SelectedIndex].iColor[0] = Convert.ToInt32(newhsl.R);
                m_settings[lvEffect.SelectedIndex].iColor[1] = Convert.ToInt32(newhsl.G);
                m_settings[lvEffect.SelectedIndex].iColor[2] = Convert.ToInt32(newhsl.B);
                m_bUsingPicker = false;

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnPreviewMouseMove_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The Reactive panel exposes only speed, so this handler writes only iSpeed, taken from
        /// the sender when it reports checked.
        /// </summary>
        private void OnCheck_RadioButton_Reactive(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Speed
                if ((RadioButton)sender == rbSpeed_Slow_Reactive)
                {
                    if (rbSpeed_Slow_Reactive.IsChecked == true && rbSpeed_Slow_Reactive.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Slow;
                }
                else if ((RadioButton)sender == rbSpeed_Normal_Reactive)
                {
                    if (rbSpeed_Normal_Reactive.IsChecked == true && rbSpeed_Normal_Reactive.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Normal;
                }
                else if ((RadioButton)sender == rbSpeed_Fast_Reactive)
                {
                    if (rbSpeed_Fast_Reactive.IsChecked == true && rbSpeed_Fast_Reactive.IsChecked.HasValue)
                        m_settings[lvEffect.SelectedIndex].iSpeed = (int)SpeedElements.Fast;
                }
                #endregion

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnCheck_RadioButton_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        private void OnClick_Reactive(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same validation as OnTextChanged_Wave, but for the Reactive boxes, the Reactive picker
        /// and the m_iLastColor*_Reactive fallback triple.
        /// </summary>
        private void OnTextChanged_Reactive(object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bUsingPicker)
                    return;

                if (m_bUsingPicker == false)
                {
                    // A negative value in any box restores all three Reactive boxes from the last
                    // accepted triple.
                    if (ucColorR_Reactive.getValue() < 0 || ucColorG_Reactive.getValue() < 0 || ucColorB_Reactive.getValue() < 0)
                    {
                        ucColorR_Reactive.setValue(m_iLastColorR_Reactive);
                        ucColorG_Reactive.setValue(m_iLastColorG_Reactive);
                        ucColorB_Reactive.setValue(m_iLastColorB_Reactive);
                    }

                    Point hsl = ucColorPicker_Reactive.RGBtoHSL(ucColorR_Reactive.getValue(), ucColorG_Reactive.getValue(), ucColorB_Reactive.getValue());

                    // Uses the same triangle test as the other validators, against
                    // ucColorPicker_Reactive's TriangleGrid height.
                    if (hsl.X >= Math.Round((81.4 - hsl.Y) / 1.732, 0) && hsl.X <= Math.Round((hsl.Y + 81.404) / 1.732, 0) && hsl.Y >= 0 && hsl.Y <= ucColorPicker_Reactive.TriangleGrid.Height)
                    {
                        m_iLastColorR_Reactive = ucColorR_Reactive.getValue();
                        m_iLastColorG_Reactive = ucColorG_Reactive.getValue();
                        m_iLastColorB_Reactive = ucColorB_Reactive.getValue();
                    }
                    else
                    {
                        // While the R box has bDoNotTriggerTextChange set, an out-of-region value
                        // is left in the box and Save stays unchanged.
                        if (ucColorR_Reactive.bDoNotTriggerTextChange)
                            return;

                        ucColorR_Reactive.setValue(m_iLastColorR_Reactive);
                        ucColorG_Reactive.setValue(m_iLastColorG_Reactive);
                        ucColorB_Reactive.setValue(m_iLastColorB_Reactive);
                    }
                }

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnTextChanged_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        #endregion

        #region StarryNight [3]
        /// <summary>
        /// StarryNight has two colors. Whichever of the sky or star buttons is checked decides
        /// whether the picker color goes to iBackground or to iColor. The chosen button's swatch is
        /// repainted as well.
        /// </summary>
        private void OnMouseLeftButtonDown_StarryNight(object sender, MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;
                ColorElements newhsl = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();

                // The sky button is tested first, so if both were checked the sky color would win.
                if (rbSkyColor_StarryNight.IsChecked == true && rbSkyColor_StarryNight.IsChecked.HasValue)
                {
                    // Looks up the element named Rect inside the button's template. If no such
                    // element exists, rect is null, the Fill assignment throws, and the catch logs
                    // it.
                    Rectangle rect = rbSkyColor_StarryNight.Template.FindName("Rect", rbSkyColor_StarryNight) as Rectangle;
                    rect.Fill = new SolidColorBrush(Color.FromRgb(newhsl.R, newhsl.G, newhsl.B));
                    var col = rect.Fill;
                    // Components are read back from the brush's Color, so the stored values are
                    // bytes in the range 0 to 255.
                    m_settings[lvEffect.SelectedIndex].iBackground[0] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).R;
                    m_settings[lvEffect.SelectedIndex].iBackground[1] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).G;
                    m_settings[lvEffect.SelectedIndex].iBackground[2] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).B;
                }
                else if (rbStarColor_StarryNight.IsChecked == true && rbStarColor_StarryNight.IsChecked.HasValue)
                {
                    // The star branch mirrors the sky branch but stores into iColor, which is the
                    // same array the other effects use for their main color.
                    Rectangle rect = rbStarColor_StarryNight.Template.FindName("Rect", rbStarColor_StarryNight) as Rectangle;
                    rect.Fill = new SolidColorBrush(Color.FromRgb(newhsl.R, newhsl.G, newhsl.B));
                    var col = rect.Fill;
                    m_settings[lvEffect.SelectedIndex].iColor[0] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).R;
                    m_settings[lvEffect.SelectedIndex].iColor[1] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).G;
                    m_settings[lvEffect.SelectedIndex].iColor[2] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).B;
                }

                // The RGB boxes are updated even when neither target button is checked, in which
                // case m_settings is left unchanged.
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.B));
                m_bUsingPicker = false;

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnMouseLeftButtonDown_StarryNight] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag counterpart of the StarryNight mouse-down. While the left button is held, each move
        /// repaints the checked target's swatch and stores its color.
        /// </summary>
        private void OnPreviewMouseMove_StarryNight(object sender, MouseEventArgs e)
        {
            try
            {
                // Moves without the left button pressed return before any state is touched.
                if (e.LeftButton != MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;
                ColorElements newhsl = m_colorPicker[lvEffect.SelectedIndex].HSLtoRGB();

                // The sky-first target choice here matches the mouse-down handler.
                if (rbSkyColor_StarryNight.IsChecked == true && rbSkyColor_StarryNight.IsChecked.HasValue)
                {
                    Rectangle rect = rbSkyColor_StarryNight.Template.FindName("Rect", rbSkyColor_StarryNight) as Rectangle;
                    rect.Fill = new SolidColorBrush(Color.FromRgb(newhsl.R, newhsl.G, newhsl.B));
                    var col = rect.Fill;
                    m_settings[lvEffect.SelectedIndex].iBackground[0] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).R;
                    m_settings[lvEffect.SelectedIndex].iBackground[1] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).G;
                    m_settings[lvEffect.SelectedIndex].iBackground[2] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).B;
                }
                else if (rbStarColor_StarryNight.IsChecked == true && rbStarColor_StarryNight.IsChecked.HasValue)
                {
                    Rectangle rect = rbStarColor_StarryNight.Template.FindName("Rect", rbStarColor_StarryNight) as Rectangle;
                    rect.Fill = new SolidColorBrush(Color.FromRgb(newhsl.R, newhsl.G, newhsl.B));
                    var col = rect.Fill;
                    m_settings[lvEffect.SelectedIndex].iColor[0] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).R;
                    m_settings[lvEffect.SelectedIndex].iColor[1] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).G;
                    m_settings[lvEffect.SelectedIndex].iColor[2] = ((Color)(col.GetValue(SolidColorBrush.ColorProperty))).B;
                }

                // Writes to the boxes happen while m_bUsingPicker is still raised, so the
                // text-change validators do not run on them.
                m_colorR[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.R));
                m_colorG[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.G));
                m_colorB[lvEffect.SelectedIndex].setValue(Convert.ToInt32(newhsl.B));
                m_bUsingPicker = false;

                btnSave.IsEnabled = true;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize_Effect][OnPreviewMouseMove_StarryNight] Exception: " + ex.Message.ToString());
            }
        }
        #endregion
    }
}
