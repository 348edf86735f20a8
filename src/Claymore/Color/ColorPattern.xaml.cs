/*
 * Implements an editor for a multi-stop colour gradient. A fixed list of preset rectangles fills
 * the combo box. Choosing one copies its data into customizeRectInfo, the shared editable state.
 * SetCustomColorPattern then rebuilds one draggable radio button per gradient stop and repaints
 * the shared linearBrush. The colour slider recolours the selected stop, the customize button adds
 * a stop, and dragging a stop far enough off its home position removes it. Every change ends by
 * calling SetCustomColorPattern so the buttons and the brush match ColorList and GradientList
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using System.Windows.Shapes;


namespace Claymore
{
    /// <summary>
    /// Editable gradient data. ColorList[i] is drawn at offset GradientList[i], and nGradientStops
    /// is the count that SetCustomColorPattern iterates over. The two lists stay null for patterns
    /// that GetColorPattern does not define.
    /// </summary>
    public class RectangleInfo
    {
        public Rectangle Rect { get; set; }

        /// <summary>
        /// Parallel to GradientList: the entry at index i supplies the colour for stop i.
        /// </summary>
        public List<Color> ColorList;
        public List<Double> GradientList;
        public int nGradientStops { get; set; }
        /// <summary>
        /// -1 means no stop is selected or pressed. Otherwise these hold indices into
        /// rbGradientStops and ColorList.
        /// </summary>
        public int iCurrentSelectedIndex = -1;
        public int iCurrentMouseDownIndex = -1;
        public Color CurrentSelectedColor;
    }
    /// <summary>
    /// ColorPattern.xaml 的互動邏輯
    /// </summary>
    public partial class ColorPattern : UserControl
    {
        /// <summary>
        /// Number of presets InitColorPattern adds to the combo box. Only index 0 is filled in by
        /// GetColorPattern.
        /// </summary>
        private const int PATTERN_SIZE = 1;

        /// <summary>
        /// Bounds for adding and removing stops. The minimum of 2 also keeps the divisor
        /// nGradientStops - 1 in SetCustomColorPattern at 1 or more.
        /// </summary>
        private const int MAX_GRADIENT_STOPS_SIZE = 7;
        private const int MIN_GRADIENT_STOPS_SIZE = 2;

        /// <summary>
        /// Buttons currently on MainCanvas, one per stop, in the same order as ColorList.
        /// </summary>
        private List<RadioButton> rbGradientStops = new List<RadioButton>();

        /// <summary>
        /// Home position of each stop button, recomputed on every rebuild and used to snap a button
        /// back after a drag.
        /// </summary>
        private List<Point> originalPoint = new List<Point>();

        /// <summary>
        /// Drag state indexed by stop. radioBtnPoint holds the button position at mouse-down,
        /// startPoint the mouse position at mouse-down, and endPoint the latest mouse position.
        /// </summary>
        private List<Point> radioBtnPoint = new List<Point>();
        private List<Point> startPoint = new List<Point>();
        private List<Point> endPoint = new List<Point>();

        /// <summary>
        /// Starts with null lists, which is what the guard in CustomizeColor_Click checks for
        /// before a pattern is chosen.
        /// </summary>
        private RectangleInfo customizeRectInfo = new RectangleInfo();

        /// <summary>
        /// A single brush reused across rebuilds: it is cleared and refilled, then assigned to the
        /// customize button.
        /// </summary>
        private LinearGradientBrush linearBrush = new LinearGradientBrush();
        public ColorPattern()
        {
            InitializeComponent();

            InitColorPattern();
        }

        #region Color Pattern Setting
        /// <summary>
        /// Builds a 183x18 preview rectangle for a preset along with matching editable data. The
        /// brush stops and ColorList/GradientList carry the same values, so the preview and the
        /// editor start out identical.
        /// </summary>
        private RectangleInfo GetColorPattern(Int32 iPattern)
        {
            RectangleInfo rectInfo = new RectangleInfo();

            Rectangle rect = new Rectangle();
            rect.Width = 183;
            rect.Height = 18;

            LinearGradientBrush linearBrush = new LinearGradientBrush();

            // Any index other than 0 returns an empty brush, null lists and nGradientStops 0.
            if (iPattern == 0)
            {
                linearBrush.GradientStops.Add(new GradientStop(Color.FromRgb(255, 109, 0), 0.0));
                linearBrush.GradientStops.Add(new GradientStop(Color.FromRgb(255, 255, 0), 0.5));
                linearBrush.GradientStops.Add(new GradientStop(Color.FromRgb(255, 109, 0), 1.0));

                rectInfo.ColorList = new List<Color>();
                rectInfo.ColorList.Add(Color.FromRgb(255, 109, 0));
                rectInfo.ColorList.Add(Color.FromRgb(255, 255, 0));
                rectInfo.ColorList.Add(Color.FromRgb(255, 109, 0));

                rectInfo.GradientList = new List<Double>();
                rectInfo.GradientList.Add(0.0);
                rectInfo.GradientList.Add(0.5);
                rectInfo.GradientList.Add(1.0);
                
                rectInfo.nGradientStops = 3;
            }
            else
            {
                //empty
            }

            rect.Fill = linearBrush;
            rectInfo.Rect = rect;

            return rectInfo;
        }

        /// <summary>
        /// Adds only the preview Rectangle of each preset to the combo box.
        /// ColorPattern_SelectionChanged later rebuilds the editable data from the selected index.
        /// </summary>
        private void InitColorPattern()
        {
            cbColorPattern.Items.Clear();

            for (int iPattern = 0; iPattern < PATTERN_SIZE; iPattern++)
            {
                cbColorPattern.Items.Add(GetColorPattern(iPattern).Rect);
            }
        }

        /// <summary>
        /// Rebuilds every stop button and the brush from customizeRectInfo. "Increase" adds a stop
        /// and "Decrease" removes the stop at iCurrentMouseDownIndex; for both, the offsets are
        /// respaced evenly. Any other string, including the default "", keeps the current offsets
        /// and only redraws.
        /// </summary>
        private void SetCustomColorPattern(string strType = "")
        {
            int left = 8;
            int top = 120;
            int Width = 186;
            // Buttons are spread over the 178 pixels from x = 8. With 3 stops, 178 / 2 = 89 puts
            // them at 8, 97 and 186. With 4 stops, integer division gives 59, placing them at 8,
            // 67, 126 and 185.
            int RemainWidth = Width - left;
            if (strType.Equals("Increase"))
            {
                if (customizeRectInfo.nGradientStops >= MAX_GRADIENT_STOPS_SIZE)
                {
                    return;
                }
                // Only the offsets are cleared here. ColorList keeps its entries, and the loop
                // below appends the one extra colour.
                customizeRectInfo.GradientList.Clear();
                customizeRectInfo.nGradientStops += 1;
            }
            else if (strType.Equals("Decrease"))
            {
                if (customizeRectInfo.nGradientStops <= MIN_GRADIENT_STOPS_SIZE)
                {
                    return;
                }
                customizeRectInfo.GradientList.Clear();
                // Removes the pressed stop's colour. Then the selected index is adjusted: it is
                // cleared if it pointed at the removed stop, or shifted down by one if it pointed
                // past it.
                customizeRectInfo.ColorList.RemoveAt(customizeRectInfo.iCurrentMouseDownIndex);

                if (customizeRectInfo.iCurrentMouseDownIndex == customizeRectInfo.iCurrentSelectedIndex)
                {
                    customizeRectInfo.iCurrentSelectedIndex = -1;
                }
                else if (customizeRectInfo.iCurrentMouseDownIndex < customizeRectInfo.iCurrentSelectedIndex)
                {
                    customizeRectInfo.iCurrentSelectedIndex -= 1;
                }
                customizeRectInfo.nGradientStops -= 1;
            }

            // Previous buttons are removed from the canvas before new ones are made, so each
            // rebuild starts with exactly nGradientStops buttons.
            for (int i = 0; i < rbGradientStops.Count; i++)
            {
                MainCanvas.Children.Remove(rbGradientStops[i]);
            }

            rbGradientStops.Clear();
            originalPoint.Clear();
            linearBrush.GradientStops.Clear();

            for (int i = 0; i < customizeRectInfo.nGradientStops; i++)
            {
                
                // Create RadioButton
                RadioButton rb = new RadioButton() { Style = FindResource("RadioBtnStyle_22x26_Rect") as Style };
                rb.Checked += RadioButton_Checked;
                rb.PreviewMouseLeftButtonDown += RadioButton_PreviewMouseLeftButtonDown;
                rb.PreviewMouseLeftButtonUp += RadioButton_PreviewMouseLeftButtonUp;
                rb.PreviewMouseMove += RadioButton_PreviewMouseMove;
                
                MainCanvas.Children.Add(rb);
                rbGradientStops.Add(rb);
                // The template must be applied before Template.FindName("Rect") below can find the
                // inner rectangle.
                rbGradientStops[i].ApplyTemplate();
                Canvas.SetLeft(rbGradientStops[i], left + i * (RemainWidth / Convert.ToInt32(customizeRectInfo.nGradientStops - 1)));
                Canvas.SetTop(rbGradientStops[i], top);

                // The offsets are even fractions rounded to 2 places. For 4 stops that gives 0,
                // 0.33, 0.67 and 1.
                if (strType.Equals("Increase"))
                {
                    customizeRectInfo.GradientList.Add(Math.Round(i * (1 / Convert.ToDouble(customizeRectInfo.nGradientStops - 1)), 2));
                    if (i == customizeRectInfo.nGradientStops - 1)
                    {
                        if (customizeRectInfo.iCurrentSelectedIndex != -1)
                        {
                            customizeRectInfo.ColorList.Add(customizeRectInfo.ColorList[customizeRectInfo.iCurrentSelectedIndex]);
                        }
                        else
                        {
                            customizeRectInfo.ColorList.Add(customizeRectInfo.ColorList[0]);
                        }
                    }
                }
                else if (strType.Equals("Decrease"))
                {
                    customizeRectInfo.GradientList.Add(Math.Round(i * (1 / Convert.ToDouble(customizeRectInfo.nGradientStops - 1)), 2));
                }

                
                Point p = new Point();
                p.X = left + i * (RemainWidth / Convert.ToInt32(customizeRectInfo.nGradientStops - 1));
                p.Y = top;
                originalPoint.Add(p);

                // In the "" case, GradientList must still hold nGradientStops entries from an
                // earlier call or from GetColorPattern.
                linearBrush.GradientStops.Add(new GradientStop(customizeRectInfo.ColorList[i], customizeRectInfo.GradientList[i]));

                // Each button's template holds a rectangle named "Rect" that shows that stop's
                // colour.
                Rectangle rect = rbGradientStops[i].Template.FindName("Rect", rbGradientStops[i]) as Rectangle;
                Color buffer = customizeRectInfo.ColorList[i];
                rect.Fill = new SolidColorBrush(buffer);
            }

            // Returns before painting when the customize button's template has no "Rect" element.
            Rectangle customerRect = btnCustomizeColor.Template.FindName("Rect", btnCustomizeColor) as Rectangle;
            if(null == customerRect)
            {
                return;
            }
            customerRect.Fill = linearBrush;

        }
        #endregion Color Pattern Setting

        #region ColorPattern
        /// <summary>
        /// Copies the chosen preview's fill to the customize button and to the combo's "Trapezoid"
        /// shape. It then replaces the editable state with fresh data for that preset.
        /// </summary>
        private void ColorPattern_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Rectangle rect = cbColorPattern.SelectedItem as Rectangle;

            Rectangle customizeRect = btnCustomizeColor.Template.FindName("Rect", btnCustomizeColor) as Rectangle;
            customizeRect.Fill = rect.Fill;

            Polygon trapezoid = cbColorPattern.Template.FindName("Trapezoid", cbColorPattern) as Polygon;
            trapezoid.Fill = rect.Fill;

            customizeRectInfo = GetColorPattern(cbColorPattern.SelectedIndex);

            // Passing "" keeps the preset's own offsets, for example 0, 0.5 and 1.
            SetCustomColorPattern("");
        }

        /// <summary>
        /// Recolours the selected stop from a pixel of the color bar image. The slider value is
        /// treated as a percentage of its width, and the pixel is sampled on the middle row.
        /// </summary>
        private void ColorPicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (rbGradientStops.Count < 1 || customizeRectInfo.iCurrentSelectedIndex == -1)
                return;

            Image colorBar = FindResource("img_color_bar") as Image;
            BitmapSource bmp = colorBar.Source as BitmapSource;  
            // For example, a 300-pixel-wide bar at slider 50 gives x = 150. At slider 100 it gives
            // x = 300, which the next check pulls back to 299, the last valid column.
            int x = (int)(bmp.PixelWidth * (slColorPicker.Value / 100));
            int y = (int)(bmp.PixelHeight * 0.5);

            if (x == bmp.PixelWidth)
            {
                x -= 1;
            }

            CroppedBitmap crop = new CroppedBitmap(bmp, new Int32Rect(x, y, 1, 1));
            byte[] pixel = new byte[4];
            // Copies one pixel as 4 bytes with a stride of 4. Bytes 2, 1 and 0 are read as R, G
            // and B, which is a blue-first 32-bit pixel layout.
            crop.CopyPixels(pixel, 4, 0);
            byte R = pixel[2];
            byte G = pixel[1];
            byte B = pixel[0];

            Rectangle rect = rbGradientStops[customizeRectInfo.iCurrentSelectedIndex].Template.FindName("Rect", rbGradientStops[customizeRectInfo.iCurrentSelectedIndex]) as Rectangle;
            Color buffer = Color.FromRgb(R, G, B);
            rect.Fill = new SolidColorBrush(buffer);
            customizeRectInfo.ColorList[customizeRectInfo.iCurrentSelectedIndex] = Color.FromRgb(R, G, B);
            customizeRectInfo.CurrentSelectedColor = Color.FromRgb(R, G, B);

            // Redraws so the brush picks up the changed ColorList entry.
            SetCustomColorPattern("");
        }

        /// <summary>
        /// Adds a stop. The null guard covers the state before any preset is selected, and presets
        /// with no lists.
        /// </summary>
        private void CustomizeColor_Click(object sender, EventArgs e)
        {
            if (customizeRectInfo.ColorList == null)
                return;
            SetCustomColorPattern("Increase");
        }
        #endregion ColorPattern

        #region RadioButton
        /// <summary>
        /// Records the index of whichever stop button is checked, so the colour slider knows which
        /// stop to recolour.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            for (int iCurrentIndex = 0; iCurrentIndex < rbGradientStops.Count; iCurrentIndex++)
            {
                if (rbGradientStops[iCurrentIndex].IsChecked == true)
                {
                    customizeRectInfo.iCurrentSelectedIndex = iCurrentIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// Starts a drag. The drag lists are rebuilt with placeholder points up to and including
        /// the pressed button's index, so that index is valid when the later handlers use it.
        /// </summary>
        private void RadioButton_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
        {
            int Index = -1;
            startPoint.Clear();
            radioBtnPoint.Clear();
            for (int i = 0; i < rbGradientStops.Count; i++)
            {
                startPoint.Add(new Point());
                radioBtnPoint.Add(new Point());
                if ((RadioButton)sender == rbGradientStops[i])
                {
                    Index = i;                    
                    customizeRectInfo.iCurrentMouseDownIndex = Index;
                    break;
                }
            }
            Point piRadioBtnPoint = new Point();
            piRadioBtnPoint.X = Canvas.GetLeft(rbGradientStops[Index]);
            piRadioBtnPoint.Y = Canvas.GetTop(rbGradientStops[Index]);
            radioBtnPoint[Index] = piRadioBtnPoint;
            // The button position and the mouse position are saved together. Move and up handlers
            // add the mouse delta to the saved button position.
            startPoint[Index] = e.GetPosition(null);
        }

        /// <summary>
        /// Ends a drag. A stop dragged out of the allowed area is deleted when more than
        /// MIN_GRADIENT_STOPS_SIZE remain. Otherwise the button snaps back to its home position.
        /// </summary>
        private void RadioButton_PreviewMouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
            int Index = -1;
            for (int i = 0; i < rbGradientStops.Count; i++)
            {
                
                if ((RadioButton)sender == rbGradientStops[i])
                {
                    Index = i;
                    break;
                }
            }
            endPoint[Index] = e.GetPosition(null);
            double X = endPoint[Index].X - startPoint[Index].X;
            double Y = endPoint[Index].Y - startPoint[Index].Y;

            // After cancelling, each test compares only the mouse delta. The drag is out of range
            // if it moves left or up at all, right by more than the customize button's width, or
            // down by more than its height plus 50.
            if ((radioBtnPoint[Index].X + X < originalPoint[Index].X)
                || (radioBtnPoint[Index].X + X > radioBtnPoint[Index].X + btnCustomizeColor.Width)
                || (radioBtnPoint[Index].Y + Y < originalPoint[Index].Y)
                || (radioBtnPoint[Index].Y + Y > radioBtnPoint[Index].Y + btnCustomizeColor.Height + 50))
            {
                // Decrease rebuilds all buttons at fresh home positions, so no snap-back is needed
                // after it.
                if (customizeRectInfo.nGradientStops > MIN_GRADIENT_STOPS_SIZE)
                {
                    SetCustomColorPattern("Decrease");
                    return;
                }
            }

            Canvas.SetLeft(rbGradientStops[Index], originalPoint[Index].X);
            Canvas.SetTop(rbGradientStops[Index], originalPoint[Index].Y);
        }

        /// <summary>  
        /// 鼠lsz移动事件  
        /// </summary>  
        private void RadioButton_PreviewMouseMove(Object sender, MouseEventArgs e)
        {
            // While the left button is held, moves the pressed stop button by the mouse delta
            // since mouse-down. endPoint is rebuilt on every move, up to the moved button's index.
            int Index = -1;
            endPoint.Clear();
            for (int i = 0; i < rbGradientStops.Count; i++)
            {
                endPoint.Add(new Point());
                if ((RadioButton)sender == rbGradientStops[i])
                {
                    Index = i;
                    break;
                }
            }
                
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                endPoint[Index] = e.GetPosition(null);


                double X = endPoint[Index].X - startPoint[Index].X;
                double Y = endPoint[Index].Y - startPoint[Index].Y;

                Canvas.SetLeft(rbGradientStops[Index], radioBtnPoint[Index].X + X);
                Canvas.SetTop(rbGradientStops[Index], radioBtnPoint[Index].Y + Y);
            }

        }
           
        #endregion RadioButton
    }
}
