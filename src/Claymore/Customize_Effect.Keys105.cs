/*
 * Places the on-screen key check boxes of the customize-effect view on a Canvas, one method per
 * visual row of a keyboard picture. Each method reads cells of the shared two-dimensional ckKey
 * array and sets their Visibility, their Canvas Left and Top in device-independent units, and
 * sometimes their Width, Height or Style. Every cell used must already hold a control in an array
 * at least 12 by 8, or the indexing or the Canvas calls throw. The array index does not follow
 * screen position: one visual row mixes cells from many array rows and columns, so the mapping
 * lives only in these coordinates.
 */
using System.Windows;
using System.Windows.Controls;

namespace Claymore
{
    /// <summary>
    /// Customize_Effect.xaml 的互動邏輯
    /// </summary>
    public partial class Customize_Effect : UserControl
    {
        /// <summary>
        /// Lays out the bottom visual row; each cell gets the same Top and its own Left, and Width
        /// is set only where the default size does not fit.
        /// </summary>
        private void SetKeyCoordinates_Row6()
        {
            // 231 is 26 below the row above at 205, the same pitch used between the rows at 152,
            // 179, 205 and 231.
            int row_Top = 231;

            //左邊 Function 鍵
            ckKey[0, 5].Width = 25;
            ckKey[0, 5].Visibility = System.Windows.Visibility.Visible;
            // With Width 25 at x 334 this key reaches 359, leaving a 6-unit gap before the next
            // key at 365; the same 25-plus-6 step repeats for the two keys after it.
            Canvas.SetLeft(ckKey[0, 5], 334);
            Canvas.SetTop(ckKey[0, 5], row_Top);

            //右邊 Alt
            ckKey[4, 6].Width = 25;
            ckKey[4, 6].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 6], 365);
            Canvas.SetTop(ckKey[4, 6], row_Top);

            //右邊 Win
            ckKey[4, 7].Width = 25;
            ckKey[4, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 7], 396);
            Canvas.SetTop(ckKey[4, 7], row_Top);

            //Space
            ckKey[3, 5].Width = 153;
            ckKey[3, 5].Visibility = System.Windows.Visibility.Visible;
            // Width 153 from x 427 reaches 580, leaving 7 units before the next key at 587.
            Canvas.SetLeft(ckKey[3, 5], 427);
            Canvas.SetTop(ckKey[3, 5], row_Top);

            //左箭頭鍵
            ckKey[7, 5].Width = 26;
            ckKey[7, 5].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 5], 587);
            Canvas.SetTop(ckKey[7, 5], row_Top);

            //上、下箭頭鍵
            ckKey[8, 5].Width = 25;
            ckKey[8, 5].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 5], 620);
            Canvas.SetTop(ckKey[8, 5], row_Top);

            //右箭頭鍵
            ckKey[9, 5].Width = 24;
            ckKey[9, 5].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 5], 652);
            Canvas.SetTop(ckKey[9, 5], row_Top);

            //數字鍵「0」      or    L      (LEFT)
            ckKey[10, 5].Width = 24;
            ckKey[10, 5].Visibility = System.Windows.Visibility.Visible;
            // Width 24 from x 683 ends at 707, so the next cell at 725 sits 18 units further
            // right, splitting this row into two groups.
            Canvas.SetLeft(ckKey[10, 5], 683);
            Canvas.SetTop(ckKey[10, 5], row_Top);

            //數字鍵「.」      or    J     (DOWN)
            ckKey[10, 6].Visibility = System.Windows.Visibility.Visible;
            // The last three cells set no Width here, so they keep whatever width they already
            // have; their lefts step by 25 and 26 (725, 750, 776).
            Canvas.SetLeft(ckKey[10, 6], 725);
            Canvas.SetTop(ckKey[10, 6], row_Top);

            //數字鍵「/」      or    I     (UP)
            ckKey[11, 5].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 5], 750);
            Canvas.SetTop(ckKey[11, 5], row_Top);

            //數字鍵「*」      or    K     (RIGHT)
            ckKey[11, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 4], 776);
            Canvas.SetTop(ckKey[11, 4], row_Top);
        }

        /// <summary>
        /// Lays out the top visual row; several lefts are written as a base plus an offset, and C#
        /// folds each sum into one constant, so 360 + 25 places the cell at 385.
        /// </summary>
        private void SetKeyCoordinates_Row1_105()
        {
            // 88 is 37 above the next row at 125, a larger gap than the 26 or 27 between the lower
            // rows.
            int row_Top = 88;

            //Esc 鍵
            Canvas.SetLeft(ckKey[0, 0], 334);
            Canvas.SetTop(ckKey[0, 0], row_Top);
            ckKey[0, 0].Visibility = System.Windows.Visibility.Visible;

            //F1 鍵
            ckKey[1, 0].Visibility = System.Windows.Visibility.Visible;
            // F1 at 385 is 51 right of Esc at 334, and F2 to F4 then follow at 411, 436 and 462,
            // each 25 or 26 apart.
            Canvas.SetLeft(ckKey[1, 0], 360 + 25);
            Canvas.SetTop(ckKey[1, 0], row_Top);

            //F2 鍵
            ckKey[2, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 0], 386 + 25);
            Canvas.SetTop(ckKey[2, 0], row_Top);

            //F3 鍵
            ckKey[3, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 0], 411 + 25);
            Canvas.SetTop(ckKey[3, 0], row_Top);

            //F4 鍵
            ckKey[4, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 0], 437 + 25);
            Canvas.SetTop(ckKey[4, 0], row_Top);

            //F5 鍵
            ckKey[5, 0].Visibility = System.Windows.Visibility.Visible;
            // 479 + 23 gives 502, 40 right of F4 at 462, which opens the gap before this group of
            // four at 502, 528, 553 and 579.
            Canvas.SetLeft(ckKey[5, 0], 479 + 23);
            Canvas.SetTop(ckKey[5, 0], row_Top);

            //F6 鍵
            ckKey[6, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 0], 505 + 23);
            Canvas.SetTop(ckKey[6, 0], row_Top);

            //F7 鍵
            ckKey[7, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 0], 530 + 23);
            Canvas.SetTop(ckKey[7, 0], row_Top);
            
            //F8 鍵
            ckKey[8, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 0], 556 + 23);
            Canvas.SetTop(ckKey[8, 0], row_Top);

            //F9 鍵
            ckKey[9, 0].Visibility = System.Windows.Visibility.Visible;
            // F9 and F10 use plain literals, 618 and 644, with no offset added.
            Canvas.SetLeft(ckKey[9, 0], 618);
            Canvas.SetTop(ckKey[9, 0], row_Top);

            //F10 鍵
            ckKey[10, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 0], 644);
            Canvas.SetTop(ckKey[10, 0], row_Top);

            //Function 鍵
            ckKey[5, 6].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 6], 670);
            Canvas.SetTop(ckKey[5, 6], row_Top);

            //空白區，避免被圓形的 Function 鍵佔掉
            ckKey[5, 7].Visibility = System.Windows.Visibility.Visible;
            // This cell sits 25 right of the Function key at 670, and F11 then starts at 685 + 44
            // = 729, 34 further on.
            Canvas.SetLeft(ckKey[5, 7], 695);
            Canvas.SetTop(ckKey[5, 7], row_Top);

            //F11 鍵
            ckKey[11, 0].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 0], 685 + 44);
            Canvas.SetTop(ckKey[11, 0], row_Top);

            //F12 鍵
            ckKey[11, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[11, 1], 710 + 44);
            Canvas.SetTop(ckKey[11, 1], row_Top);

            //PrintScr 鍵
            ckKey[11, 2].Visibility = System.Windows.Visibility.Visible;
            // 736 + 44 gives 780, the right edge column of this row; the rows below place their
            // last key at 781.
            Canvas.SetLeft(ckKey[11, 2], 736 + 44);
            Canvas.SetTop(ckKey[11, 2], row_Top);
        }

        /// <summary>
        /// Lays out the second visual row; only one cell here gets a new Width, all others keep
        /// their existing size.
        /// </summary>
        private void SetKeyCoordinates_Row2_105()
        {
            int row_Top = 125;

            //~ 鍵
            Canvas.SetLeft(ckKey[0, 1], 334);
            // Esc, ~ and Del set position before Visibility while other keys do the reverse; each
            // call just sets a property, so the final state is the same either way.
            Canvas.SetTop(ckKey[0, 1], row_Top);
            ckKey[0, 1].Visibility = System.Windows.Visibility.Visible;

            //Tab 鍵
            ckKey[0, 6].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[0, 6], 360);
            Canvas.SetTop(ckKey[0, 6], row_Top);

            //CapsLock 鍵
            ckKey[0, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[0, 7], 385);
            Canvas.SetTop(ckKey[0, 7], row_Top);

            //數字鍵 1 鍵
            ckKey[1, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 1], 411);
            Canvas.SetTop(ckKey[1, 1], row_Top);

            //數字鍵 2 鍵
            ckKey[2, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 1], 437);
            Canvas.SetTop(ckKey[2, 1], row_Top);

            //數字鍵 3 鍵
            ckKey[3, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 1], 463);
            Canvas.SetTop(ckKey[3, 1], row_Top);

            //數字鍵 4 鍵
            ckKey[4, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 1], 489);
            Canvas.SetTop(ckKey[4, 1], row_Top);

            //數字鍵 5 鍵
            ckKey[5, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 1], 514);
            Canvas.SetTop(ckKey[5, 1], row_Top);

            //數字鍵 6 鍵
            ckKey[6, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 1], 542);
            Canvas.SetTop(ckKey[6, 1], row_Top);

            //數字鍵 7 鍵
            ckKey[7, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 1], 567);
            Canvas.SetTop(ckKey[7, 1], row_Top);

            //數字鍵 8 鍵
            ckKey[8, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 1], 593);
            Canvas.SetTop(ckKey[8, 1], row_Top);

            //數字鍵 9 鍵
            ckKey[9, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 1], 618);
            Canvas.SetTop(ckKey[9, 1], row_Top);

            //數字鍵 0 鍵、- 鍵
            ckKey[10, 1].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 1], 644);
            Canvas.SetTop(ckKey[10, 1], row_Top);

            //數字鍵 - 鍵
            ckKey[6, 7].Width = 44;
            // Width 44 from x 666 reaches 710, leaving 20 units before the next cell at 730.
            ckKey[6, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 7], 666);
            Canvas.SetTop(ckKey[6, 7], row_Top);

            //數字鍵 8 鍵、W 鍵
            ckKey[8, 6].Visibility = System.Windows.Visibility.Visible;
            // The lefts 730 and 755 here line up with 730 and 756 in the row below, so these cells
            // form columns.
            Canvas.SetLeft(ckKey[8, 6], 730);
            Canvas.SetTop(ckKey[8, 6], row_Top);

            //數字鍵 9 鍵、E 鍵
            ckKey[9, 6].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 6], 755);
            Canvas.SetTop(ckKey[9, 6], row_Top);

            //Del 鍵
            Canvas.SetLeft(ckKey[11, 6], 781);
            // 781 matches the right edge cell of the row below (781), keeping the last column
            // aligned.
            Canvas.SetTop(ckKey[11, 6], row_Top);
            ckKey[11, 6].Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Lays out the third visual row, including one cell whose Width, Height and Style are all
        /// replaced.
        /// </summary>
        private void SetKeyCoordinates_Row3_105()
        {
            int row_Top = 152;

            //左 Ctrl 鍵
            ckKey[0, 2].Width = 30;
            ckKey[0, 2].Visibility = System.Windows.Visibility.Visible;
            // Width 30 from x 334 ends at 364, 10 units before the next cell at 374; the keys
            // after it step by 25 or 26 from 374 to 657.
            Canvas.SetLeft(ckKey[0, 2], 334);
            Canvas.SetTop(ckKey[0, 2], row_Top);

            //F 鍵
            ckKey[1, 6].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 6], 374);
            Canvas.SetTop(ckKey[1, 6], row_Top);

            //G 鍵
            ckKey[1, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 7], 400);
            Canvas.SetTop(ckKey[1, 7], row_Top);

            //A 鍵
            ckKey[1, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 2], 426);
            Canvas.SetTop(ckKey[1, 2], row_Top);

            //S 鍵
            ckKey[2, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 2], 451);
            Canvas.SetTop(ckKey[2, 2], row_Top);

            //D 鍵
            ckKey[3, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 2], 476);
            Canvas.SetTop(ckKey[3, 2], row_Top);

            //F 鍵
            ckKey[4, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 2], 502);
            Canvas.SetTop(ckKey[4, 2], row_Top);

            //G 鍵
            ckKey[5, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 2], 528);
            Canvas.SetTop(ckKey[5, 2], row_Top);

            //H 鍵
            ckKey[6, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 2], 554);
            Canvas.SetTop(ckKey[6, 2], row_Top);

            //J 鍵
            ckKey[7, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 2], 580);
            Canvas.SetTop(ckKey[7, 2], row_Top);

            //K 鍵
            ckKey[8, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 2], 606);
            Canvas.SetTop(ckKey[8, 2], row_Top);

            //L 鍵
            ckKey[9, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 2], 632);
            Canvas.SetTop(ckKey[9, 2], row_Top);

            //; 鍵
            ckKey[10, 2].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 2], 657);
            Canvas.SetTop(ckKey[10, 2], row_Top);

            // Height 44 from Top 152 reaches 196, past the next row's Top of 179, so this cell
            // covers two visual rows in the area from x 682 to 710.
            ckKey[7, 7].Width = 28;
            ckKey[7, 7].Height = 44;
            // FindResource throws if the key is not found, and the as cast yields a null Style if
            // the resource is not a Style.
            ckKey[7, 7].Style = FindResource("CheckBoxStyle_14x17_Custom_Rectangle_105Key_Enter") as Style;     // 為了鍵盤大小，以及方便對應到「鍵盤影像」，所以做了特別的處理
            ckKey[7, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 7], 682);
            Canvas.SetTop(ckKey[7, 7], row_Top);

            //數字鍵 6 鍵、E 鍵
            ckKey[8, 7].Visibility = System.Windows.Visibility.Visible;
            // 730 and 756 repeat the lefts of the cells above at 730 and 755 within a unit.
            Canvas.SetLeft(ckKey[8, 7], 730);
            Canvas.SetTop(ckKey[8, 7], row_Top);

            //數字鍵 Enter 鍵
            ckKey[9, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 7], 756);
            Canvas.SetTop(ckKey[9, 7], row_Top);

            //Insert 鍵
            ckKey[11, 7].Visibility = System.Windows.Visibility.Visible;
            // Same x 781 as the right edge cell one row up.
            Canvas.SetLeft(ckKey[11, 7], 781);
            Canvas.SetTop(ckKey[11, 7], row_Top);
        }

        /// <summary>
        /// Lays out the fourth visual row, widening only the first cell; every other cell keeps its
        /// existing size.
        /// </summary>
        private void SetKeyCoordinates_Row4_105()
        {
            int row_Top = 179;

            //左 Shift 鍵
            ckKey[0, 3].Width = 36;
            ckKey[0, 3].Visibility = System.Windows.Visibility.Visible;
            // Width 36 from x 334 ends at 370, 11 units before the next cell at 381.
            Canvas.SetLeft(ckKey[0, 3], 334);
            Canvas.SetTop(ckKey[0, 3], row_Top);

            //Z 鍵
            ckKey[2, 6].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 6], 381);
            Canvas.SetTop(ckKey[2, 6], row_Top);

            //X 鍵
            ckKey[2, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 7], 407);
            Canvas.SetTop(ckKey[2, 7], row_Top);

            //C 鍵
            ckKey[1, 3].Visibility = System.Windows.Visibility.Visible;
            // From here the lefts advance by 25 to 27 per key: 432, 458, 485, 510, 536.
            Canvas.SetLeft(ckKey[1, 3], 432);
            Canvas.SetTop(ckKey[1, 3], row_Top);

            //V 鍵
            ckKey[2, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 3], 458);
            Canvas.SetTop(ckKey[2, 3], row_Top);

            //B 鍵
            ckKey[3, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 3], 485);
            Canvas.SetTop(ckKey[3, 3], row_Top);

            //V 鍵
            ckKey[4, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 3], 510);
            Canvas.SetTop(ckKey[4, 3], row_Top);

            //N 鍵
            ckKey[5, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 3], 536);
            Canvas.SetTop(ckKey[5, 3], row_Top);

            //M 鍵
            ckKey[6, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 3], 561);
            Canvas.SetTop(ckKey[6, 3], row_Top);

            //, < 鍵
            ckKey[7, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 3], 587);
            Canvas.SetTop(ckKey[7, 3], row_Top);

            //. > 鍵
            ckKey[8, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 3], 613);
            Canvas.SetTop(ckKey[8, 3], row_Top);

            /// ? 鍵
            ckKey[9, 3].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[9, 3], 638);
            Canvas.SetTop(ckKey[9, 3], row_Top);

            //右 Shift 鍵
            ckKey[10, 3].Visibility = System.Windows.Visibility.Visible;
            // 664 is the last left placed in this row; the tall cell from the row above extends
            // down into this row's height from x 682.
            Canvas.SetLeft(ckKey[10, 3], 664);
            Canvas.SetTop(ckKey[10, 3], row_Top);
        }

        /// <summary>
        /// Lays out the fifth visual row; only two cells get a new Width.
        /// </summary>
        private void SetKeyCoordinates_Row5_105()
        {
            int row_Top = 205;

            //左 Ctrl 鍵
            ckKey[0, 4].Width = 24;
            ckKey[0, 4].Visibility = System.Windows.Visibility.Visible;
            // Width 24 from x 334 ends at 358, 10 units before the next cell at 368.
            Canvas.SetLeft(ckKey[0, 4], 334);
            Canvas.SetTop(ckKey[0, 4], row_Top);

            //Windows 鍵
            ckKey[3, 6].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 6], 368);
            Canvas.SetTop(ckKey[3, 6], row_Top);

            //A1 空白鍵
            ckKey[3, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 7], 394);
            Canvas.SetTop(ckKey[3, 7], row_Top);

            //Alt 鍵
            ckKey[1, 4].Visibility = System.Windows.Visibility.Visible;
            // The lefts continue in steps of 25 or 26 (420, 445, 471, 497, 523, 549, 575, 600,
            // 626).
            Canvas.SetLeft(ckKey[1, 4], 420);
            Canvas.SetTop(ckKey[1, 4], row_Top);

            //[SPACE] Shift 鍵
            ckKey[1, 5].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[1, 5], 445);
            Canvas.SetTop(ckKey[1, 5], row_Top);

            //數字鍵 0、Space 鍵
            ckKey[2, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[2, 4], 471);
            Canvas.SetTop(ckKey[2, 4], row_Top);

            //Fn 鍵
            ckKey[3, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[3, 4], 497);
            Canvas.SetTop(ckKey[3, 4], row_Top);

            //左方向 鍵
            ckKey[4, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[4, 4], 523);
            Canvas.SetTop(ckKey[4, 4], row_Top);

            //下方向 鍵
            ckKey[5, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[5, 4], 549);
            Canvas.SetTop(ckKey[5, 4], row_Top);

            //上方向 鍵
            ckKey[6, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[6, 4], 575);
            Canvas.SetTop(ckKey[6, 4], row_Top);

            //右方向 鍵
            ckKey[7, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[7, 4], 600);
            Canvas.SetTop(ckKey[7, 4], row_Top);

            //數字鍵 0 鍵、.、Del
            ckKey[8, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[8, 4], 626);
            Canvas.SetTop(ckKey[8, 4], row_Top);

            // Width 62 from x 649 reaches 711, which leaves a 46-unit gap before the last cell of
            // this row at 757.
            ckKey[10, 4].Width = 62;
            ckKey[10, 4].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 4], 649);
            Canvas.SetTop(ckKey[10, 4], row_Top);

            // 757 lines up within a unit with the cell at 756 two rows up, keeping that column
            // aligned; no Width is set, so the existing one stays.
            ckKey[10, 7].Visibility = System.Windows.Visibility.Visible;
            Canvas.SetLeft(ckKey[10, 7], 757);
            Canvas.SetTop(ckKey[10, 7], row_Top);
        }
    }
}
