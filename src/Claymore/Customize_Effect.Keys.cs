/*
 * Builds the on-screen key picker and the colour-pattern swatches for this control. MakeKey
 * creates a COL×8 grid of hidden checkboxes on MainCanvas, wires each one to OnCheck and sets its
 * m_byteSelectEffectArray cell to 0xFE. The SetKeyCoordinates_Row methods then place and reveal
 * only the cells that map to a drawn key, one visual row at a time; cells they never touch stay
 * hidden. MakeKey must run before any row method, because those methods index ckKey directly and
 * would hit null entries otherwise. MakeColorPattern separately paints gradients into three radio
 * buttons' templates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using System.Windows.Threading;

namespace Claymore
{
    /// <summary>
    /// Customize_Effect.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Customize_Effect : System.Windows.Controls.UserControl
    {
        #region Components

        /// <summary>
        /// Fills the rectangle named Rect inside each of the three wave radio buttons with its own
        /// gradient brush.
        /// </summary>
        private void MakeColorPattern()
        {
            // The templates are applied first because Template.FindName can only find an element
            // once the template has been built for that button.
            rbColorPattern0_Wave.ApplyTemplate();
            rbColorPattern1_Wave.ApplyTemplate();
            rbColorPattern2_Wave.ApplyTemplate();

            System.Windows.Shapes.Rectangle rect;
            // One brush per swatch; each gets its own GradientStops, so the swatches never share a
            // brush.
            LinearGradientBrush[] lgBrush = new LinearGradientBrush[5];
            for (int i = 0; i < lgBrush.Length; i++)
            {
                lgBrush[i] = new LinearGradientBrush();
            }

            // No StartPoint or EndPoint is set, so the gradient uses LinearGradientBrush's default
            // diagonal from (0,0) to (1,1); the same colour at offsets 0 and 1 makes both ends
            // match, with the second colour peaking at 0.5.
            lgBrush[0].GradientStops.Add(new GradientStop(Color.FromRgb(255, 110, 2), 0));
            lgBrush[0].GradientStops.Add(new GradientStop(Color.FromRgb(255, 255, 0), 0.5));
            lgBrush[0].GradientStops.Add(new GradientStop(Color.FromRgb(255, 110, 2), 1));
            // If the template has no element named Rect, or that element is not a Rectangle, the
            // as cast gives null and the Fill assignment below throws a NullReferenceException.
            rect = rbColorPattern0_Wave.Template.FindName("Rect", rbColorPattern0_Wave) as System.Windows.Shapes.Rectangle;
            rect.Fill = lgBrush[0];

            lgBrush[1].GradientStops.Add(new GradientStop(Color.FromRgb(255, 0, 0), 0));
            lgBrush[1].GradientStops.Add(new GradientStop(Color.FromRgb(0, 0, 255), 0.5));
            lgBrush[1].GradientStops.Add(new GradientStop(Color.FromRgb(255, 0, 0), 1));
            rect = rbColorPattern1_Wave.Template.FindName("Rect", rbColorPattern1_Wave) as System.Windows.Shapes.Rectangle;
            rect.Fill = lgBrush[1];

            lgBrush[2].GradientStops.Add(new GradientStop(Color.FromRgb(255, 0, 0), 0));
            // Offsets rise in steps of 0.17 (0, 0.17, 0.34, 0.51, 0.68, 0.85), then a last step of
            // 0.15 to 1, where red comes back so the colour cycle closes.
            lgBrush[2].GradientStops.Add(new GradientStop(Color.FromRgb(255, 0, 255), 0.17));
            lgBrush[2].GradientStops.Add(new GradientStop(Color.FromRgb(0, 0, 255), 0.34));
            lgBrush[2].GradientStops.Add(new GradientStop(Color.FromRgb(0, 255, 255), 0.51));
            lgBrush[2].GradientStops.Add(new GradientStop(Color.FromRgb(0, 255, 0), 0.68));
            lgBrush[2].GradientStops.Add(new GradientStop(Color.FromRgb(255, 255, 0), 0.85));
            lgBrush[2].GradientStops.Add(new GradientStop(Color.FromRgb(255, 0, 0), 1));
            rect = rbColorPattern2_Wave.Template.FindName("Rect", rbColorPattern2_Wave) as System.Windows.Shapes.Rectangle;
            rect.Fill = lgBrush[2];
        }

        /// <summary>
        /// Loops over columns j in the outer loop and the 8 rows i in the inner loop, so the row
        /// methods can address any cell as ckKey[j, i].
        /// </summary>
        private void MakeKey()
        {
            for (int j = 0; j < COL; j++)
            {
                for (int i = 0; i < 8; i++)
                {
                    ckKey[j, i] = new System.Windows.Controls.CheckBox();

                    // Every cell starts with the same style; the row methods only change Width,
                    // and in one case Height, for particular keys.
                    ckKey[j, i].Style = this.FindResource("CheckBoxStyle_14x17_Custom_Rectangle") as Style;
                    ckKey[j, i].Visibility = System.Windows.Visibility.Hidden;
                    // Both Checked and Unchecked go to OnCheck, so a single handler sees a key
                    // being selected and being cleared.
                    ckKey[j, i].Checked += OnCheck;
                    ckKey[j, i].Unchecked += OnCheck;
                    // IsChecked already defaults to false, so this assignment does not change the
                    // state and raises no Unchecked event during setup.
                    ckKey[j, i].IsChecked = false;
                    ckKey[j, i].IsEnabled = true;

                    // Every cell gets 0xFE here, including cells that are later made visible; no
                    // code in this file changes that value afterwards.
                    m_byteSelectEffectArray[j, i] = 0xFE; // 처리 하지 않는 배열값 
                    // Applying the template now means each checkbox's template parts exist before
                    // it is added to the canvas.
                    ckKey[j, i].ApplyTemplate();
                    // Until a row method calls Canvas.SetLeft and SetTop, the checkbox sits at the
                    // canvas origin, but it is still Hidden there.
                    MainCanvas.Children.Add(ckKey[j, i]);
                }
            }
        }


        /// <summary>
        /// Places the top visual row at y 92. Keys are spaced about 25–26 px apart, for example 385
        /// → 411. Larger jumps split the keys into groups: 462 → 500, 577 → 614 and 691 → 725.
        /// </summary>
        private void SetKeyCoordinates_Row1()
        {
            int KEY_TOP_ROW1 = 92;
            // Each statement sets the left position, then the top position, then makes the key
            // Visible; a cell that is never shown here still takes space in the array but is never
            // drawn.
            Canvas.SetLeft(ckKey[0, 0], 334); Canvas.SetTop(ckKey[0, 0], KEY_TOP_ROW1); ckKey[0, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 0], 385); Canvas.SetTop(ckKey[1, 0], KEY_TOP_ROW1); ckKey[1, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 0], 411); Canvas.SetTop(ckKey[2, 0], KEY_TOP_ROW1); ckKey[2, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 0], 436); Canvas.SetTop(ckKey[3, 0], KEY_TOP_ROW1); ckKey[3, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 0], 462); Canvas.SetTop(ckKey[4, 0], KEY_TOP_ROW1); ckKey[4, 0].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[5, 0], 500); Canvas.SetTop(ckKey[5, 0], KEY_TOP_ROW1); ckKey[5, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 0], 526); Canvas.SetTop(ckKey[6, 0], KEY_TOP_ROW1); ckKey[6, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 0], 551); Canvas.SetTop(ckKey[7, 0], KEY_TOP_ROW1); ckKey[7, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 0], 577); Canvas.SetTop(ckKey[8, 0], KEY_TOP_ROW1); ckKey[8, 0].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[9, 0], 614); Canvas.SetTop(ckKey[9, 0], KEY_TOP_ROW1); ckKey[9, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 0], 640); Canvas.SetTop(ckKey[10, 0], KEY_TOP_ROW1); ckKey[10, 0].Visibility = Visibility.Visible;
            // The on-screen row does not follow the matrix row index: cells [5,6] and [5,7] sit in
            // this top row between the [10,0] and [11,0] keys.
            Canvas.SetLeft(ckKey[5, 6], 666); Canvas.SetTop(ckKey[5, 6], KEY_TOP_ROW1); ckKey[5, 6].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 7], 691); Canvas.SetTop(ckKey[5, 7], KEY_TOP_ROW1); ckKey[5, 7].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 0], 725); Canvas.SetTop(ckKey[11, 0], KEY_TOP_ROW1); ckKey[11, 0].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 1], 750); Canvas.SetTop(ckKey[11, 1], KEY_TOP_ROW1); ckKey[11, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 2], 776); Canvas.SetTop(ckKey[11, 2], KEY_TOP_ROW1); ckKey[11, 2].Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Second visual row at y 128, 36 px below row 1. This gap is larger than the 25–26 px
        /// between the rows that follow.
        /// </summary>
        private void SetKeyCoordinates_Row2()
        {
            int KEY_TOP_ROW2 = 128;
            Canvas.SetLeft(ckKey[0, 1], 334); Canvas.SetTop(ckKey[0, 1], KEY_TOP_ROW2); ckKey[0, 1].Visibility = Visibility.Visible;
            // Cells from matrix rows 6 and 7 of column 0 fill the second and third slots of this
            // row before column 1 resumes at 411.
            Canvas.SetLeft(ckKey[0, 6], 360); Canvas.SetTop(ckKey[0, 6], KEY_TOP_ROW2); ckKey[0, 6].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[0, 7], 385); Canvas.SetTop(ckKey[0, 7], KEY_TOP_ROW2); ckKey[0, 7].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 1], 411); Canvas.SetTop(ckKey[1, 1], KEY_TOP_ROW2); ckKey[1, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 1], 436); Canvas.SetTop(ckKey[2, 1], KEY_TOP_ROW2); ckKey[2, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 1], 462); Canvas.SetTop(ckKey[3, 1], KEY_TOP_ROW2); ckKey[3, 1].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[4, 1], 487); Canvas.SetTop(ckKey[4, 1], KEY_TOP_ROW2); ckKey[4, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 1], 512); Canvas.SetTop(ckKey[5, 1], KEY_TOP_ROW2); ckKey[5, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 1], 538); Canvas.SetTop(ckKey[6, 1], KEY_TOP_ROW2); ckKey[6, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 1], 563); Canvas.SetTop(ckKey[7, 1], KEY_TOP_ROW2); ckKey[7, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 1], 589); Canvas.SetTop(ckKey[8, 1], KEY_TOP_ROW2); ckKey[8, 1].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[9, 1], 614); Canvas.SetTop(ckKey[9, 1], KEY_TOP_ROW2); ckKey[9, 1].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 1], 640); Canvas.SetTop(ckKey[10, 1], KEY_TOP_ROW2); ckKey[10, 1].Visibility = Visibility.Visible;
            // Width is set before placement; 664 + 44 = 708, which leaves a gap before the next
            // group starting at 725.
            ckKey[6, 7].Width = 44;
            Canvas.SetLeft(ckKey[6, 7], 664); Canvas.SetTop(ckKey[6, 7], KEY_TOP_ROW2); ckKey[6, 7].Visibility = Visibility.Visible; // Delay 크기 보정
            Canvas.SetLeft(ckKey[8, 6], 725); Canvas.SetTop(ckKey[8, 6], KEY_TOP_ROW2); ckKey[8, 6].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 6], 750); Canvas.SetTop(ckKey[9, 6], KEY_TOP_ROW2); ckKey[9, 6].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 6], 776); Canvas.SetTop(ckKey[11, 6], KEY_TOP_ROW2); ckKey[11, 6].Visibility = Visibility.Visible;

        }
        /// <summary>
        /// Third visual row at y 154; the left key is widened, so the keys after it start further
        /// right (374) than in row 2.
        /// </summary>
        private void SetKeyCoordinates_Row3()
        {
            int KEY_TOP_ROW3 = 154;
            // 334 + 30 = 364, so the next key at 374 keeps a 10 px gap.
            ckKey[0, 2].Width = 30;
            Canvas.SetLeft(ckKey[0, 2], 334); Canvas.SetTop(ckKey[0, 2], KEY_TOP_ROW3); ckKey[0, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 6], 374); Canvas.SetTop(ckKey[1, 6], KEY_TOP_ROW3); ckKey[1, 6].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 7], 398); Canvas.SetTop(ckKey[1, 7], KEY_TOP_ROW3); ckKey[1, 7].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 2], 424); Canvas.SetTop(ckKey[1, 2], KEY_TOP_ROW3); ckKey[1, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 2], 449); Canvas.SetTop(ckKey[2, 2], KEY_TOP_ROW3); ckKey[2, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 2], 474); Canvas.SetTop(ckKey[3, 2], KEY_TOP_ROW3); ckKey[3, 2].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[4, 2], 500); Canvas.SetTop(ckKey[4, 2], KEY_TOP_ROW3); ckKey[4, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 2], 526); Canvas.SetTop(ckKey[5, 2], KEY_TOP_ROW3); ckKey[5, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 2], 552); Canvas.SetTop(ckKey[6, 2], KEY_TOP_ROW3); ckKey[6, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 2], 576); Canvas.SetTop(ckKey[7, 2], KEY_TOP_ROW3); ckKey[7, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 2], 602); Canvas.SetTop(ckKey[8, 2], KEY_TOP_ROW3); ckKey[8, 2].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[9, 2], 628); Canvas.SetTop(ckKey[9, 2], KEY_TOP_ROW3); ckKey[9, 2].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 2], 653); Canvas.SetTop(ckKey[10, 2], KEY_TOP_ROW3); ckKey[10, 2].Visibility = Visibility.Visible;
            ckKey[7, 6].Width = 31;
            // 677 + 31 = 708, which ends at the same right edge as the widened key in row 2.
            Canvas.SetLeft(ckKey[7, 6], 677); Canvas.SetTop(ckKey[7, 6], KEY_TOP_ROW3); ckKey[7, 6].Visibility = Visibility.Visible; // Multi 크기 보정
            Canvas.SetLeft(ckKey[8, 7], 725); Canvas.SetTop(ckKey[8, 7], KEY_TOP_ROW3); ckKey[8, 7].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 7], 751); Canvas.SetTop(ckKey[9, 7], KEY_TOP_ROW3); ckKey[9, 7].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 7], 776); Canvas.SetTop(ckKey[11, 7], KEY_TOP_ROW3); ckKey[11, 7].Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Fourth visual row at y 180; this row has no keys in the right-hand group at 725 and
        /// beyond.
        /// </summary>
        private void SetKeyCoordinates_Row4()
        {
            int KEY_TOP_ROW4 = 180;
            // 334 + 36 = 370, which leaves 10 px before [2,6] at 380.
            ckKey[0, 3].Width = 36;
            Canvas.SetLeft(ckKey[0, 3], 334); Canvas.SetTop(ckKey[0, 3], KEY_TOP_ROW4); ckKey[0, 3].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 6], 380); Canvas.SetTop(ckKey[2, 6], KEY_TOP_ROW4); ckKey[2, 6].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 7], 405); Canvas.SetTop(ckKey[2, 7], KEY_TOP_ROW4); ckKey[2, 7].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 3], 430); Canvas.SetTop(ckKey[1, 3], KEY_TOP_ROW4); ckKey[1, 3].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 3], 456); Canvas.SetTop(ckKey[2, 3], KEY_TOP_ROW4); ckKey[2, 3].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 3], 482); Canvas.SetTop(ckKey[3, 3], KEY_TOP_ROW4); ckKey[3, 3].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[4, 3], 507); Canvas.SetTop(ckKey[4, 3], KEY_TOP_ROW4); ckKey[4, 3].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 3], 532); Canvas.SetTop(ckKey[5, 3], KEY_TOP_ROW4); ckKey[5, 3].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 3], 558); Canvas.SetTop(ckKey[6, 3], KEY_TOP_ROW4); ckKey[6, 3].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 3], 583); Canvas.SetTop(ckKey[7, 3], KEY_TOP_ROW4); ckKey[7, 3].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 3], 608); Canvas.SetTop(ckKey[8, 3], KEY_TOP_ROW4); ckKey[8, 3].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[9, 3], 634); Canvas.SetTop(ckKey[9, 3], KEY_TOP_ROW4); ckKey[9, 3].Visibility = Visibility.Visible;
            // 658 + 50 = 708, which matches the right edge of the widened keys in rows 2 and 3.
            ckKey[7, 7].Width = 50; //Wave 크기 보정
            ckKey[7, 7].Height = 17;
            // This assigns the same style resource that MakeKey already gave every cell, after
            // Width and Height are set.
            ckKey[7, 7].Style = this.FindResource("CheckBoxStyle_14x17_Custom_Rectangle") as Style;
            Canvas.SetLeft(ckKey[7, 7], 658); Canvas.SetTop(ckKey[7, 7], KEY_TOP_ROW4); ckKey[7, 7].Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Fifth visual row at y 205, 25 px below row 4; this row ends with a single key at 750 in
        /// the right-hand group.
        /// </summary>
        private void SetKeyCoordinates_Row5()
        {
            int KEY_TOP_ROW5 = 205;
            // 334 + 50 = 384, which leaves a 9 px gap before [3,7] at 393.
            ckKey[0, 4].Width = 50;
            Canvas.SetLeft(ckKey[0, 4], 334); Canvas.SetTop(ckKey[0, 4], KEY_TOP_ROW5); ckKey[0, 4].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 7], 393); Canvas.SetTop(ckKey[3, 7], KEY_TOP_ROW5); ckKey[3, 7].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 4], 417); Canvas.SetTop(ckKey[1, 4], KEY_TOP_ROW5); ckKey[1, 4].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 5], 443); Canvas.SetTop(ckKey[1, 5], KEY_TOP_ROW5); ckKey[1, 5].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 4], 468); Canvas.SetTop(ckKey[2, 4], KEY_TOP_ROW5); ckKey[2, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[3, 4], 494); Canvas.SetTop(ckKey[3, 4], KEY_TOP_ROW5); ckKey[3, 4].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 4], 519); Canvas.SetTop(ckKey[4, 4], KEY_TOP_ROW5); ckKey[4, 4].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 4], 545); Canvas.SetTop(ckKey[5, 4], KEY_TOP_ROW5); ckKey[5, 4].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 4], 571); Canvas.SetTop(ckKey[6, 4], KEY_TOP_ROW5); ckKey[6, 4].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 4], 596); Canvas.SetTop(ckKey[7, 4], KEY_TOP_ROW5); ckKey[7, 4].Visibility = Visibility.Visible;

            Canvas.SetLeft(ckKey[8, 4], 621); Canvas.SetTop(ckKey[8, 4], KEY_TOP_ROW5); ckKey[8, 4].Visibility = Visibility.Visible;
            // 645 + 62 = 707, so the widened key stays clear of [10,7] at 750.
            ckKey[10, 4].Width = 62;
            Canvas.SetLeft(ckKey[10, 4], 645); Canvas.SetTop(ckKey[10, 4], KEY_TOP_ROW5); ckKey[10, 4].Visibility = Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 7], 750); Canvas.SetTop(ckKey[10, 7], KEY_TOP_ROW5); ckKey[10, 7].Visibility = Visibility.Visible;
        }

        #endregion
    }
}
