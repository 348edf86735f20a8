/*
 * Positions the checkbox keys of an on-screen keyboard on a Canvas, switches which effect-settings
 * panel is shown, and copies the user's key selection into per-key effect and color arrays. Each
 * layout method places a fixed set of ckKey cells at absolute Canvas coordinates and sets their
 * Visibility. The _105 methods use their own coordinates for the bottom row and the keypad.
 * ShowEffect hides every settings panel and then shows one. SetEffectArray and
 * GetMultiStaticParameters both read each key's IsChecked and IsEnabled together with
 * lvEffect.SelectedIndex, so they expect a selection in lvEffect, and like all code touching WPF
 * controls they must run on the UI thread.
 */
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Claymore
{
    public partial class Customize_Effect : UserControl
    {
       /// <summary>
        /// Choose Keys
        /// </summary>
        #region

        private void SetKeyCoordinates_Row6_105()
        {
            /* 105 model */
            int row6 = 232;

            // The bottom row of the 105 layout shares the top coordinate row6, and keys run left
            // to right, each starting a few pixels past the previous right edge. For example, this
            // key spans 334 to 359 and the next starts at 367.
            ckKey[0, 5].Width = 25;
            Canvas.SetLeft(ckKey[0, 5], 334);
            Canvas.SetTop(ckKey[0, 5], row6);
            ckKey[0, 5].Visibility = Visibility.Visible;

            ckKey[4, 6].Width = 23;
            Canvas.SetLeft(ckKey[4, 6], 367);
            Canvas.SetTop(ckKey[4, 6], row6);
            ckKey[4, 6].Visibility = Visibility.Visible;

            ckKey[4, 7].Width = 23;
            Canvas.SetLeft(ckKey[4, 7], 399);
            Canvas.SetTop(ckKey[4, 7], row6);
            ckKey[4, 7].Visibility = Visibility.Visible;

            // This key is far wider than its neighbours: 431 + 153 = 584, and the following key
            // starts at 591.
            ckKey[3, 5].Width = 153;
            Canvas.SetLeft(ckKey[3, 5], 431);
            Canvas.SetTop(ckKey[3, 5], row6);
            ckKey[3, 5].Visibility = Visibility.Visible;

            ckKey[7, 5].Width = 26;
            Canvas.SetLeft(ckKey[7, 5], 591);
            Canvas.SetTop(ckKey[7, 5], row6);
            ckKey[7, 5].Visibility = Visibility.Visible;

            ckKey[8, 5].Width = 25;
            Canvas.SetLeft(ckKey[8, 5], 624);
            Canvas.SetTop(ckKey[8, 5], row6);
            ckKey[8, 5].Visibility = Visibility.Visible;

            ckKey[9, 5].Width = 24;
            Canvas.SetLeft(ckKey[9, 5], 657);
            Canvas.SetTop(ckKey[9, 5], row6);
            ckKey[9, 5].Visibility = Visibility.Visible;

            ckKey[10, 5].Width = 24;
            Canvas.SetLeft(ckKey[10, 5], 688);
            Canvas.SetTop(ckKey[10, 5], row6);
            ckKey[10, 5].Visibility = Visibility.Visible;

            // The last three keys of this row get no Width here, so they keep whatever width they
            // already have; only their position and visibility change.
            Canvas.SetLeft(ckKey[10, 6], 732);
            Canvas.SetTop(ckKey[10, 6], row6);
            ckKey[10, 6].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[11, 5], 757);
            Canvas.SetTop(ckKey[11, 5], row6);
            ckKey[11, 5].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[11, 4], 783);
            Canvas.SetTop(ckKey[11, 4], row6);
            ckKey[11, 4].Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Places the keys whose first index is 12 to 15 in five rows, at x of about 814, 840, 865
        /// and 890, and makes them visible. These are absolute Canvas coordinates, so moving a key
        /// means editing its SetLeft and SetTop here and the matching pair in HideKeyPad.
        /// </summary>
        private void ShowKeyPad()
        {
            // row5 is the topmost row of this block. The row numbers fall as y grows (128, 154,
            // 180, 205, 231), with steps of about 26 pixels.
            int row5 = 128;

            Canvas.SetLeft(ckKey[12, 4], 814);
            Canvas.SetTop(ckKey[12, 4], row5);
            ckKey[12, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 4], 840);
            Canvas.SetTop(ckKey[13, 4], row5);
            ckKey[13, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 4], 865);
            Canvas.SetTop(ckKey[14, 4], row5);
            ckKey[14, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[15, 4], 890);
            Canvas.SetTop(ckKey[15, 4], row5);
            ckKey[15, 4].Visibility = Visibility.Visible;

            /////////////////////////////////////////////////

            int row4 = 154;

            // row4 reuses the row5 x positions, so the columns line up vertically.
            Canvas.SetLeft(ckKey[12, 0], 814);
            Canvas.SetTop(ckKey[12, 0], row4);
            ckKey[12, 0].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 0], 840);
            Canvas.SetTop(ckKey[13, 0], row4);
            ckKey[13, 0].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 0], 865);
            Canvas.SetTop(ckKey[14, 0], row4);
            ckKey[14, 0].Visibility = Visibility.Visible;

            // Height 43 stretches this key from 154 to 197, over the row3 slot at x 890, where no
            // other key is placed.
            ckKey[15, 0].Height = 43;
            Canvas.SetLeft(ckKey[15, 0],  890);
            Canvas.SetTop(ckKey[15, 0], row4);
            ckKey[15, 0].Visibility = Visibility.Visible;

            //////////////////////////////////////////////

            int row3 = 180;

            Canvas.SetLeft(ckKey[12, 1], 814);
            Canvas.SetTop(ckKey[12, 1], row3);
            ckKey[12, 1].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 1], 840);
            Canvas.SetTop(ckKey[13, 1], row3);
            ckKey[13, 1].Visibility = Visibility.Visible;

            // This key sits at 864, one pixel left of the 865 used for this column in the other
            // rows.
            Canvas.SetLeft(ckKey[14, 1], 864);
            Canvas.SetTop(ckKey[14, 1], row3);
            ckKey[14, 1].Visibility = Visibility.Visible;

            ////////////////////////////////////

            int row2 = 205;

            Canvas.SetLeft(ckKey[12, 2], 814);
            Canvas.SetTop(ckKey[12, 2], row2);
            ckKey[12, 2].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 2],  839);
            Canvas.SetTop(ckKey[13, 2], row2);
            ckKey[13, 2].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 2], 865);
            Canvas.SetTop(ckKey[14, 2], row2);
            ckKey[14, 2].Visibility = Visibility.Visible;

            // Height 45 stretches this key from 205 to 250, over the row1 slot at x 890, which
            // gets no key of its own.
            ckKey[15, 2].Height = 45;
            Canvas.SetLeft(ckKey[15, 2], 890);
            Canvas.SetTop(ckKey[15, 2], row2);
            ckKey[15, 2].Visibility = Visibility.Visible;

            ////////////////////////////////////

            int row1 = 231;

            // Width 42 spans 814 to 856, which covers the slot at x 840; row1 places no other key
            // there.
            ckKey[13, 3].Width = 42;
            Canvas.SetLeft(ckKey[13, 3], 814);
            Canvas.SetTop(ckKey[13, 3], row1);
            ckKey[13, 3].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 3], 865);
            Canvas.SetTop(ckKey[14, 3], row1);
            ckKey[14, 3].Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the same keys that ShowKeyPad shows. It also rewrites their positions and the two
        /// size overrides to the ShowKeyPad values, so after this call the hidden keys sit at those
        /// coordinates. Visibility.Hidden keeps an element from rendering and from taking mouse
        /// input.
        /// </summary>
        private void HideKeyPad()
        {
            int row5 = 128;

            Canvas.SetLeft(ckKey[12, 4], 814);
            Canvas.SetTop(ckKey[12, 4], row5);
            ckKey[12, 4].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 4], 840);
            Canvas.SetTop(ckKey[13, 4], row5);
            ckKey[13, 4].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 4], 865);
            Canvas.SetTop(ckKey[14, 4], row5);
            ckKey[14, 4].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[15, 4], 890);
            Canvas.SetTop(ckKey[15, 4], row5);
            ckKey[15, 4].Visibility = Visibility.Hidden;

            /////////////////////////////////////////////////

            int row4 = 154;

            Canvas.SetLeft(ckKey[12, 0], 814);
            Canvas.SetTop(ckKey[12, 0], row4);
            ckKey[12, 0].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 0], 840);
            Canvas.SetTop(ckKey[13, 0], row4);
            ckKey[13, 0].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 0], 865);
            Canvas.SetTop(ckKey[14, 0], row4);
            ckKey[14, 0].Visibility = Visibility.Hidden;

            ckKey[15, 0].Height = 43;
            Canvas.SetLeft(ckKey[15, 0], 890);
            Canvas.SetTop(ckKey[15, 0], row4);
            ckKey[15, 0].Visibility = Visibility.Hidden;

            //////////////////////////////////////////////

            int row3 = 180;

            Canvas.SetLeft(ckKey[12, 1], 814);
            Canvas.SetTop(ckKey[12, 1], row3);
            ckKey[12, 1].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 1], 840);
            Canvas.SetTop(ckKey[13, 1], row3);
            ckKey[13, 1].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 1], 864);
            Canvas.SetTop(ckKey[14, 1], row3);
            ckKey[14, 1].Visibility = Visibility.Hidden;

            ////////////////////////////////////

            int row2 = 205;

            Canvas.SetLeft(ckKey[12, 2], 814);
            Canvas.SetTop(ckKey[12, 2], row2);
            ckKey[12, 2].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 2], 839);
            Canvas.SetTop(ckKey[13, 2], row2);
            ckKey[13, 2].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 2], 865);
            Canvas.SetTop(ckKey[14, 2], row2);
            ckKey[14, 2].Visibility = Visibility.Hidden;

            ckKey[15, 2].Height = 45;
            Canvas.SetLeft(ckKey[15, 2], 890);
            Canvas.SetTop(ckKey[15, 2], row2);
            ckKey[15, 2].Visibility = Visibility.Hidden;

            ////////////////////////////////////

            int row1 = 231;

            ckKey[13, 3].Width = 42;
            Canvas.SetLeft(ckKey[13, 3], 814);
            Canvas.SetTop(ckKey[13, 3], row1);
            ckKey[13, 3].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 3], 865);
            Canvas.SetTop(ckKey[14, 3], row1);
            ckKey[14, 3].Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// A variant of ShowKeyPad with the same keys and sizes. The columns start 8 pixels further
        /// right (822 instead of 814), and the top three rows sit one or two pixels higher. A few
        /// keys move one pixel more, for example column 15 at 897 in row4 and at 898 in row2.
        /// </summary>
        private void ShowKeyPad_105()
        {
            // The row tops here are 126, 153 and 179, then 205 and 231 as in ShowKeyPad.
            int row5 = 126;

            Canvas.SetLeft(ckKey[12, 4], 822);
            Canvas.SetTop(ckKey[12, 4], row5);
            ckKey[12, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 4], 847);
            Canvas.SetTop(ckKey[13, 4], row5);
            ckKey[13, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 4], 872);
            Canvas.SetTop(ckKey[14, 4], row5);
            ckKey[14, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[15, 4], 896);
            Canvas.SetTop(ckKey[15, 4], row5);
            ckKey[15, 4].Visibility = Visibility.Visible;

            /////////////////////////////////////////////////

            int row4 = 153;

            Canvas.SetLeft(ckKey[12, 0], 822);
            Canvas.SetTop(ckKey[12, 0], row4);
            ckKey[12, 0].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 0], 847);
            Canvas.SetTop(ckKey[13, 0], row4);
            ckKey[13, 0].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 0], 872);
            Canvas.SetTop(ckKey[14, 0], row4);
            ckKey[14, 0].Visibility = Visibility.Visible;

            ckKey[15, 0].Height = 43;
            Canvas.SetLeft(ckKey[15, 0], 897);
            Canvas.SetTop(ckKey[15, 0], row4);
            ckKey[15, 0].Visibility = Visibility.Visible;

            //////////////////////////////////////////////

            int row3 = 179;

            Canvas.SetLeft(ckKey[12, 1], 822);
            Canvas.SetTop(ckKey[12, 1], row3);
            ckKey[12, 1].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 1], 847);
            Canvas.SetTop(ckKey[13, 1], row3);
            ckKey[13, 1].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 1], 872);
            Canvas.SetTop(ckKey[14, 1], row3);
            ckKey[14, 1].Visibility = Visibility.Visible;

            ////////////////////////////////////

            int row2 = 205;

            Canvas.SetLeft(ckKey[12, 2], 822);
            Canvas.SetTop(ckKey[12, 2], row2);
            ckKey[12, 2].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[13, 2], 847);
            Canvas.SetTop(ckKey[13, 2], row2);
            ckKey[13, 2].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 2], 873);
            Canvas.SetTop(ckKey[14, 2], row2);
            ckKey[14, 2].Visibility = Visibility.Visible;

            ckKey[15, 2].Height = 45;
            Canvas.SetLeft(ckKey[15, 2], 898);
            Canvas.SetTop(ckKey[15, 2], row2);
            ckKey[15, 2].Visibility = Visibility.Visible;

            ////////////////////////////////////

            int row1 = 231;

            ckKey[13, 3].Width = 42;
            Canvas.SetLeft(ckKey[13, 3], 822);
            Canvas.SetTop(ckKey[13, 3], row1);
            ckKey[13, 3].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[14, 3], 873);
            Canvas.SetTop(ckKey[14, 3], row1);
            ckKey[14, 3].Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the keypad keys and moves them to the ShowKeyPad coordinates (first column at 814,
        /// row5 at 128), not the ShowKeyPad_105 ones. These keys get their 105 positions back only
        /// when ShowKeyPad_105 runs again.
        /// </summary>
        private void HideKeyPad_105()
        {
            int row5 = 128;

            Canvas.SetLeft(ckKey[12, 4], 814);
            Canvas.SetTop(ckKey[12, 4], row5);
            ckKey[12, 4].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 4], 840);
            Canvas.SetTop(ckKey[13, 4], row5);
            ckKey[13, 4].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 4], 865);
            Canvas.SetTop(ckKey[14, 4], row5);
            ckKey[14, 4].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[15, 4], 890);
            Canvas.SetTop(ckKey[15, 4], row5);
            ckKey[15, 4].Visibility = Visibility.Hidden;

            /////////////////////////////////////////////////

            int row4 = 154;

            Canvas.SetLeft(ckKey[12, 0], 814);
            Canvas.SetTop(ckKey[12, 0], row4);
            ckKey[12, 0].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 0], 840);
            Canvas.SetTop(ckKey[13, 0], row4);
            ckKey[13, 0].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 0], 865);
            Canvas.SetTop(ckKey[14, 0], row4);
            ckKey[14, 0].Visibility = Visibility.Hidden;

            ckKey[15, 0].Height = 43;
            Canvas.SetLeft(ckKey[15, 0], 890);
            Canvas.SetTop(ckKey[15, 0], row4);
            ckKey[15, 0].Visibility = Visibility.Hidden;

            //////////////////////////////////////////////

            int row3 = 180;

            Canvas.SetLeft(ckKey[12, 1], 814);
            Canvas.SetTop(ckKey[12, 1], row3);
            ckKey[12, 1].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 1], 840);
            Canvas.SetTop(ckKey[13, 1], row3);
            ckKey[13, 1].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 1], 864);
            Canvas.SetTop(ckKey[14, 1], row3);
            ckKey[14, 1].Visibility = Visibility.Hidden;

            ////////////////////////////////////

            int row2 = 205;

            Canvas.SetLeft(ckKey[12, 2], 814);
            Canvas.SetTop(ckKey[12, 2], row2);
            ckKey[12, 2].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[13, 2], 839);
            Canvas.SetTop(ckKey[13, 2], row2);
            ckKey[13, 2].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 2], 865);
            Canvas.SetTop(ckKey[14, 2], row2);
            ckKey[14, 2].Visibility = Visibility.Hidden;

            ckKey[15, 2].Height = 45;
            Canvas.SetLeft(ckKey[15, 2], 890);
            Canvas.SetTop(ckKey[15, 2], row2);
            ckKey[15, 2].Visibility = Visibility.Hidden;

            /////////////////////////////////////

            int row1 = 231;

            ckKey[13, 3].Width = 42;
            Canvas.SetLeft(ckKey[13, 3], 814);
            Canvas.SetTop(ckKey[13, 3], row1);
            ckKey[13, 3].Visibility = Visibility.Hidden;

            Canvas.SetLeft(ckKey[14, 3], 865);
            Canvas.SetTop(ckKey[14, 3], row1);
            ckKey[14, 3].Visibility = Visibility.Hidden;
        }
        #endregion

        /// <summary>
        /// Shows the settings panel that matches the given effect id.
        /// </summary>
        private void ShowEffect(int iEffectId)
        {
            // All eight panels are hidden first, so the panel of the previous effect never stays
            // visible. An id that matches no case leaves every panel hidden.
            Canvas_Static.Visibility = Visibility.Hidden;
            Canvas_Breathing.Visibility = Visibility.Hidden;
            Canvas_ColorCycle.Visibility = Visibility.Hidden;
            Canvas_Wave.Visibility = Visibility.Hidden;
            Canvas_Ripple.Visibility = Visibility.Hidden;
            Canvas_Reactive.Visibility = Visibility.Hidden;
            Canvas_StarryNight.Visibility = Visibility.Hidden;
            Canvas_Quicksand.Visibility = Visibility.Hidden;
            // Each case compares against an Effect_List member cast to int, so iEffectId must
            // follow that enum's numbering.
            switch (iEffectId)
            {
                case (int)Effect_List.Static_Color:
                    Canvas_Static.Visibility = Visibility.Visible;
                    break;
                case (int)Effect_List.Breathing:
                    Canvas_Breathing.Visibility = Visibility.Visible;
                    break;
                case (int)Effect_List.Color_Cycle:
                    Canvas_ColorCycle.Visibility = Visibility.Visible;
                    break;
                case (int)Effect_List.Wave:
                    Canvas_Wave.Visibility = Visibility.Visible;
                    break;
                case (int)Effect_List.Ripple:
                    Canvas_Ripple.Visibility = Visibility.Visible;
                    break;
                case (int)Effect_List.Reactive:
                    Canvas_Reactive.Visibility = Visibility.Visible;
                    break;
                case (int)Effect_List.StarryNight:
                    Canvas_StarryNight.Visibility = Visibility.Visible;
                    break;
                case (int)Effect_List.Quicksand:
                    Canvas_Quicksand.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies the checkbox state of every key into arrays for the effect item selected in
        /// lvEffect. m_bCheckedKey records each key's selection per list item.
        /// m_byteSelectEffectArray receives one code byte per key, and only that byte array is
        /// shared across items.
        /// </summary>
        private void SetEffectArray()
        {
            // The first index runs from 0 to COL-1 and the second from 0 to 7, so ckKey and both
            // target arrays must cover COL by 8 keys.
            for (int i = 0; i < COL; i++)
            {
                for (int j = 0; j < 8; j++)
                {
                    // Only keys that are both checked and enabled take the effect. A key that is
                    // checked but disabled, or whose IsChecked is null, matches neither branch and
                    // keeps its previous entries.
                    if (ckKey[i, j].IsChecked == true && ckKey[i, j].IsEnabled == true)
                    {
                        m_bCheckedKey[lvEffect.SelectedIndex, i, j] = true;
                        // Static color writes the fixed value 176 instead of its effect id.
                        if (m_iEffectId[lvEffect.SelectedIndex] == (int)Effect_List.Static_Color)
                        {
                            m_byteSelectEffectArray[i, j] = 176;
                        }
                        else if (m_iEffectId[lvEffect.SelectedIndex] == (int)Effect_List.Wave)
                        {
                            // Wave first stores its effect id. It then replaces it with 8 when the
                            // color-pattern option is checked and pattern 0 or pattern 1 is
                            // selected. With the option checked but neither pattern selected, the
                            // id stays.
                            m_byteSelectEffectArray[i, j] = Convert.ToByte(m_iEffectId[lvEffect.SelectedIndex]);
                            if (rbColorPattern_Wave.IsChecked == true && (rbColorPattern0_Wave.IsChecked == true || rbColorPattern1_Wave.IsChecked == true))
                                m_byteSelectEffectArray[i, j] = 8;
                        }
                        else
                        {
                            // Every other effect stores its own id. Convert.ToByte throws
                            // OverflowException for an id below 0 or above 255.
                            m_byteSelectEffectArray[i, j] = Convert.ToByte(m_iEffectId[lvEffect.SelectedIndex]);
                        }
                    }
                    else if (ckKey[i, j].IsChecked == false)
                    {
                        // Unchecked keys are cleared whether they are enabled or not, and their
                        // code byte becomes 254.
                        m_bCheckedKey[lvEffect.SelectedIndex, i, j] = false;
                        m_byteSelectEffectArray[i, j] = 254;
                    }

                }
            }
        }

        /// <summary>
        /// Copies the selected item's static color into m_multiColor for each checked and enabled
        /// key, and zeroes the color of each unchecked enabled key. It changes nothing unless the
        /// selected item's effect is Static_Color.
        /// </summary>
        private void GetMultiStaticParameters()
        {
            if (m_iEffectId[lvEffect.SelectedIndex] == (int)Effect_List.Static_Color)
            {
                for (int i = 0; i < COL; i++)
                {
                    for (int j = 0; j < 8; j++)
                    {
                        // Components 0, 1 and 2 of that item's iColor go into slots 0, 1 and 2 for
                        // this key. For example, iColor {255, 128, 0} stores 255, 128 and 0.
                        // Convert.ToByte throws OverflowException if any component lies outside 0
                        // to 255.
                        if (ckKey[i, j].IsChecked == true && ckKey[i, j].IsEnabled == true)
                        {
                            m_multiColor.byteColor[i, j, 0] = Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[0]);
                            m_multiColor.byteColor[i, j, 1] = Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[1]);
                            m_multiColor.byteColor[i, j, 2] = Convert.ToByte(m_settings[lvEffect.SelectedIndex].iColor[2]);
                        }
                        else
                        {
                            // Disabled keys and keys whose IsChecked is null match neither branch,
                            // so any color stored for them earlier stays in m_multiColor.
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
}
