/*
 * Drives a color picker made of a hue wheel and a triangle for lightness and saturation. The hue
 * is an angle in degrees held in ColorWheelSlider.Value, and GetWheelColorElements samples the
 * wheel's background bitmap at that angle to fill the triangle with the color found there.
 * RGBtoHSL goes from an RGB color to the controls: it computes hue, saturation and lightness, sets
 * the slider and places InnerSelectBtn over TriangleGrid. HSLtoRGB goes the other way, reading the
 * slider value and the marker position back into an RGB ColorElements. The wheel handlers set the
 * slider and call GetWheelColorElements, and the triangle handlers move the marker and call
 * HSLtoRGB, so the slider value and the marker's Canvas position are the state both directions
 * share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Claymore
{
    /// <summary>
    /// ColorPicker.xaml 的交互逻辑
    /// </summary>
    public partial class ColorPicker : UserControl
    {
        /// <summary>
        /// Offset between the marker's Canvas position and the point it marks: subtracted when
        /// placing the marker, and added back in HSLtoRGB to recover the marker's center.
        /// </summary>
        private const double INNER_BUTTON_RADIUS = 3;

        private ColorElements wheelColor = new ColorElements();
        private ColorElements triangleColor = new ColorElements();

        public ColorPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Classifies the color by its largest channel to pick a hue formula in RGBtoHSL. It
        /// returns 0 when all three channels are equal, because both letter lookups then return R.
        /// It returns 1 or 2 when red is largest and green is at least or below blue, 3 when green
        /// is largest and 4 when blue is largest. Ties go to the earlier channel, so R=G=0.8, B=0.2
        /// gives 1 and G=B=0.8, R=0.2 gives 3.
        /// </summary>
        private int analyzeConditions(double dbColorR, double dbColorG, double dbColorB)
        {
            if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals(getMinColor(dbColorR, dbColorG, dbColorB)))
            {
                return 0;
            }
            else if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("R") && dbColorG >= dbColorB)
            {
                return 1;
            }
            else if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("R") && dbColorG < dbColorB)
            {
                return 2;
            }
            else if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("G"))
            {
                return 3;
            }
            else if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("B"))
            {
                return 4;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the letter of the smallest channel. The loop finds the minimum, and the checks
        /// run in R, G, B order, so a tie reports the first tied channel; for example, (0.2, 0.2,
        /// 0.9) gives R.
        /// </summary>
        private string getMinColor(double dbColorR, double dbColorG, double dbColorB)
        {
            double[] colorValueArray = new double[] { dbColorR, dbColorG, dbColorB };
            double min_ColorValue = colorValueArray[0];
            for (int i = 0; i < colorValueArray.Length; i++)
            {
                if (min_ColorValue > colorValueArray[i])
                {
                    min_ColorValue = colorValueArray[i];
                }
            }

            if (min_ColorValue == colorValueArray[0])
            {
                return "R";
            }
            else if (min_ColorValue == colorValueArray[1])
            {
                return "G";
            }
            else if (min_ColorValue == colorValueArray[2])
            {
                return "B";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same minimum search as getMinColor, but it returns the value instead of the letter; it
        /// supplies the lower end of the channel spread used for saturation.
        /// </summary>
        private double getMinColorValue(double dbColorR, double dbColorG, double dbColorB)
        {
            double[] colorValueArray = new double[] { dbColorR, dbColorG, dbColorB };
            double min_ColorValue = colorValueArray[0];
            for (int i = 0; i < colorValueArray.Length; i++)
            {
                if (min_ColorValue > colorValueArray[i])
                {
                    min_ColorValue = colorValueArray[i];
                }
            }
            return min_ColorValue;
        }

        /// <summary>
        /// Mirror of getMinColor for the largest channel, with ties also resolved toward R, then G.
        /// </summary>
        private string getMaxColor(double dbColorR, double dbColorG, double dbColorB)
        {
            double[] colorValueArray = new double[] { dbColorR, dbColorG, dbColorB };
            double max_ColorValue = colorValueArray[0];
            for (int i = 0; i < colorValueArray.Length; i++)
            {
                if (max_ColorValue < colorValueArray[i])
                {
                    max_ColorValue = colorValueArray[i];
                }
            }

            if (max_ColorValue == colorValueArray[0])
            {
                return "R";
            }
            else if (max_ColorValue == colorValueArray[1])
            {
                return "G";
            }
            else if (max_ColorValue == colorValueArray[2])
            {
                return "B";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Largest channel value, paired with getMinColorValue in the saturation formula.
        /// </summary>
        private double getMaxColorValue(double dbColorR, double dbColorG, double dbColorB)
        {
            double[] colorValueArray = new double[] { dbColorR, dbColorG, dbColorB };
            double max_ColorValue = colorValueArray[0];
            for (int i = 0; i < colorValueArray.Length; i++)
            {
                if (max_ColorValue < colorValueArray[i])
                {
                    max_ColorValue = colorValueArray[i];
                }
            }
            return max_ColorValue;
        }

        /// <summary>
        /// Takes channels in 0..255, shows the color as the triangle fill, moves the wheel and
        /// marker to match, and returns the marker point. Convert.ToByte rounds each channel and
        /// throws OverflowException for values outside 0..255 before any control is changed.
        /// </summary>
        public Point RGBtoHSL(double dbColorR, double dbColorG, double dbColorB)
        {
            ColorTrianglePath.Fill = new SolidColorBrush(Color.FromRgb(Convert.ToByte(dbColorR), Convert.ToByte(dbColorG), Convert.ToByte(dbColorB)));

            // From here on the channels are fractions in 0..1, which the hue, lightness and
            // saturation formulas expect.
            dbColorR /= 255;
            dbColorG /= 255;
            dbColorB /= 255;

            double hue = 0;
            int analyzeResult = analyzeConditions(dbColorR, dbColorG, dbColorB);
            if (analyzeResult == 0)
            {
                hue = 0;
            }
            else if (analyzeResult == 1)
            {
                if ((dbColorG - dbColorB) == 0)
                {
                    // Green equals blue while red leads, so the color sits exactly on red.
                    hue = 0;
                }
                else
                {
                    // Red is largest and blue smallest, giving a hue of 0..60; for example, (1,
                    // 0.5, 0) gives 60*0.5/1 = 30.
                    hue = 60 * ((dbColorG - dbColorB) / (dbColorR - dbColorB)) + 0;
                }
            }
            else if (analyzeResult == 2)
            {
                if ((dbColorG - dbColorB) == 0)
                {
                    hue = 360;
                }
                else
                {
                    // Red is largest and green smallest, so the ratio is negative and adding 360
                    // puts the hue in 300..360; for example, (1, 0, 0.5) gives 60*(-0.5)/1 + 360 =
                    // 330.
                    hue = 60 * ((dbColorG - dbColorB) / (dbColorR - dbColorG)) + 360;
                }
            }
            else if (analyzeResult == 3)
            {
                if ((dbColorB - dbColorR) == 0)
                {
                    // Red equals blue under a leading green, so the hue is exactly 120.
                    hue = 120;
                }
                else if (dbColorR > dbColorB)
                {
                    // Green is largest and blue smallest, so the hue falls below 120; for example,
                    // (0.5, 1, 0) gives 60*(-0.5)/1 + 120 = 90.
                    hue = 60 * ((dbColorB - dbColorR) / (dbColorG - dbColorB)) + 120;
                }
                else if (dbColorR < dbColorB)
                {
                    // Green is largest and red smallest, so the hue rises above 120; for example,
                    // (0, 1, 0.5) gives 150.
                    hue = 60 * ((dbColorB - dbColorR) / (dbColorG - dbColorR)) + 120;
                }
            }
            else if (analyzeResult == 4)
            {
                if ((dbColorR - dbColorG) == 0)
                {
                    // Red equals green under a leading blue, so the hue is exactly 240.
                    hue = 240;
                }
                else if (dbColorR > dbColorG)
                {
                    // Blue is largest and green smallest; for example, (0.5, 0, 1) gives 60*0.5/1
                    // + 240 = 270.
                    hue = 60 * ((dbColorR - dbColorG) / (dbColorB - dbColorG)) + 240;
                }
                else if (dbColorR < dbColorG)
                {
                    // Blue is largest and red smallest; for example, (0, 0.5, 1) gives 60*(-0.5)/1
                    // + 240 = 210.
                    hue = 60 * ((dbColorR - dbColorG) / (dbColorB - dbColorR)) + 240;
                }
            }

            // Lightness is (max + min) / 2, found by pairing the min and max letters. When both
            // letters name the same channel, all three are equal and the result is that channel,
            // so (0.4, 0.4, 0.4) gives 0.4.
            double dbLight = 0;
            if (getMinColor(dbColorR, dbColorG, dbColorB).Equals("R"))
            {
                if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("G"))
                {
                    dbLight = 0.5 * (dbColorG + dbColorR);
                }
                else if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("B"))
                {
                    dbLight = 0.5 * (dbColorB + dbColorR);
                }
                else
                {
                    dbLight = 0.5 * (dbColorR + dbColorR);
                }
            }
            else if (getMinColor(dbColorR, dbColorG, dbColorB).Equals("G"))
            {
                if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("R"))
                {
                    dbLight = 0.5 * (dbColorR + dbColorG);
                }
                else if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("B"))
                {
                    dbLight = 0.5 * (dbColorB + dbColorG);
                }
                else
                {
                    dbLight = 0.5 * (dbColorG + dbColorG);
                }
            }
            else if (getMinColor(dbColorR, dbColorG, dbColorB).Equals("B"))
            {
                if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("R"))
                {
                    dbLight = 0.5 * (dbColorR + dbColorB);
                }
                else if (getMaxColor(dbColorR, dbColorG, dbColorB).Equals("G"))
                {
                    dbLight = 0.5 * (dbColorG + dbColorB);
                }
                else
                {
                    dbLight = 0.5 * (dbColorB + dbColorB);
                }
            }
            else
            {
                dbLight = 0;
            }

            // HSL saturation is zero for black or gray. Otherwise it is the channel spread divided
            // by 2L up to L = 0.5, and by 2 - 2L above that; for example, (1, 0.5, 0) has L = 0.5
            // and S = 1/1 = 1.
            double dbSat = 0;
            if (dbLight == 0
                || getMaxColor(dbColorR, dbColorG, dbColorB).Equals(getMinColor(dbColorR, dbColorG, dbColorB)))
            {
                dbSat = 0;
            }
            else if (dbLight > 0 && dbLight <= 0.5)
            {
                dbSat = (getMaxColorValue(dbColorR, dbColorG, dbColorB) - getMinColorValue(dbColorR, dbColorG, dbColorB))
                    / (2 * dbLight);
            }
            else if (dbLight > 0.5)
            {
                dbSat = (getMaxColorValue(dbColorR, dbColorG, dbColorB) - getMinColorValue(dbColorR, dbColorG, dbColorB))
                    / (2 - 2 * dbLight);
            }
            else
            {
                dbSat = 0;
            }

            // For pure white the slider keeps its current angle and the triangle fill is refreshed
            // from it. Every other color moves the slider to the computed hue in degrees, which
            // GetWheelColorElements receives in radians.
            if (!(dbColorR == dbColorG && dbColorR == dbColorB && dbColorR == 1))
            {
                ColorWheelSlider.Value = hue;
                // Sampling the wheel replaces the fill set at the top of the method whenever the
                // bitmap lookup succeeds.
                GetWheelColorElements((hue * Math.PI) / 180);
            }
            else
            {
                GetWheelColorElements((ColorWheelSlider.Value * Math.PI) / 180);
            }

            Point midPoint = new Point();
            // Maps lightness and saturation to a vertical position rounded to one decimal. For
            // example, L = 0.5 and S = 1 give (-5.913 + 93.989 + 97.087) / 2.275 ≈ 81.4, while
            // black gives -2.6, which is clamped to 0 below.
            midPoint.Y = Math.Round((-5.913 + 187.978 * dbLight + 97.087 * dbSat) / 2.275, 1, MidpointRounding.AwayFromZero);
            // White is pinned to Height; other results are kept within 0..Height.
            if (midPoint.Y > TriangleGrid.Height
                || (dbColorR == dbColorG && dbColorR == dbColorB && dbColorR == 1))
            {
                midPoint.Y = TriangleGrid.Height;
            }
            else if (midPoint.Y < 0)
            {
                midPoint.Y = 0;
            }

            // X depends on lightness and the already clamped Y and is rounded to a whole number.
            // Continuing the example, 47 + 93.989 - 1.732 * 81.4 ≈ 0.004 gives 0, and black gives
            // 47.
            midPoint.X = Math.Round(47 + 187.978 * dbLight - 1.732 * midPoint.Y, 0, MidpointRounding.AwayFromZero);
            // White goes to the corner (Width, Height); other values are clamped into 0..Width.
            if (midPoint.X > TriangleGrid.Width
                || (dbColorR == dbColorG && dbColorR == dbColorB && dbColorR == 1))
            {
                midPoint.X = TriangleGrid.Width;
            }
            else if (midPoint.X < 0)
            {
                midPoint.X = 0;
            }

            // Subtracting the radius centers the marker on midPoint, matching the radius HSLtoRGB
            // adds back.
            Canvas.SetLeft(InnerSelectBtn, midPoint.X - INNER_BUTTON_RADIUS);
            Canvas.SetTop(InnerSelectBtn, midPoint.Y - INNER_BUTTON_RADIUS);

            return midPoint;
        }


        /// <summary>
        /// Wraps a hue fraction shifted by a third of a turn back into 0..1 with one step of 1; for
        /// example, 0.9 + 1/3 = 1.233 becomes 0.233.
        /// </summary>
        private double transfrom_t_C(double t_C)
        {
            if (t_C < 0)
            {
                return ++t_C;
            }
            else if (t_C > 1)
            {
                return --t_C;
            }
            else
            {
                return t_C;
            }
        }

        /// <summary>
        /// HSL channel curve: it rises from p to q over the first sixth, holds q until one half,
        /// falls back to p by two thirds and stays at p after that. For example, p = 0, q = 1 and t
        /// = 0.6 give 6 * (0.6667 - 0.6) = 0.4.
        /// </summary>
        private double transfrom_t_C_to_Color_C(double p, double q, double t_C)
        {
            if (t_C < 1.0 / 6.0)
            {
                return p + (q - p) * 6 * t_C;
            }
            else if (t_C >= 1.0 / 6.0 && t_C < 1.0 / 2.0)
            {
                return q;
            }
            else if (t_C >= 1.0 / 2.0 && t_C < 2.0 / 3.0)
            {
                return p + ((q - p) * 6 * (2.0 / 3.0 - t_C));
            }
            else
            {
                return p;
            }
        }

        /// <summary>
        /// Turns the marker's center and the slider angle back into RGB, the inverse of RGBtoHSL,
        /// without changing any control. Convert.ToByte rounds each channel and throws
        /// OverflowException if a value leaves 0..255; the calling mouse handlers catch it.
        /// </summary>
        public ColorElements HSLtoRGB()
        {
            ColorElements colorElements = new ColorElements();
            // Adding the radius turns the stored top-left into the marker's center, and the point
            // is then expressed in TriangleGrid coordinates.
            double mcl = Canvas.GetLeft(InnerSelectBtn) + INNER_BUTTON_RADIUS;
            double mct = Canvas.GetTop(InnerSelectBtn) + INNER_BUTTON_RADIUS;
            Point mp = new Point(mcl, mct);
            mp = InnerSelectCanvas.TranslatePoint(mp, TriangleGrid);

            // Hue as a fraction of a turn; red, green and blue sample it a third of a turn apart.
            // For example, 120 degrees gives channel positions 0.667, 0.333 and 0, which yield p,
            // q, p: green.
            double angle = (ColorWheelSlider.Value % 360) / 360;
            double t_Cr = transfrom_t_C(angle + (1.0 / 3.0));
            double t_Cg = transfrom_t_C(angle);
            double t_Cb = transfrom_t_C(angle - (1.0 / 3.0));

            // by and bz are worked out from the point and the grid's sizes, with the fixed 75 and
            // 5625 (75 * 75) entering the first. Saturation then comes from by, and lightness from
            // bz as a fraction of the grid height.
            double by = ((TriangleGrid.Height / 2) * mp.X + 75 * mp.Y - TriangleGrid.Height * 75) / (-((TriangleGrid.Height / 2) * (TriangleGrid.Height / 2) + 5625));
            double bz = (TriangleGrid.Width / 2 * mp.Y - TriangleGrid.Height * mp.X + TriangleGrid.Width / 2 * TriangleGrid.Height) /
                (TriangleGrid.Height * TriangleGrid.Height + TriangleGrid.Width / 2 * (TriangleGrid.Width / 2));

            double dbSat = (75 - mp.X - (TriangleGrid.Height / 2) * by) / 75;
            double dbLight = (mp.Y - (TriangleGrid.Width / 2) * bz) / TriangleGrid.Height;

            // HSL helper levels: q is the upper channel level and p = 2L - q the lower. For
            // example, L = 0.5 and S = 1 give q = 1 and p = 0, and hue 0 then yields red 255,
            // green 0 and blue 0.
            double q = 0;
            if (dbLight < 0.5)
            {
                q = (dbLight) * (1 + dbSat);
            }
            else
            {
                q = dbLight + dbSat - dbLight * dbSat;
            }
            double p = 2 * dbLight - q;

            // With no saturation every channel equals lightness, giving gray, and the hue plays no
            // part.
            if (dbSat == 0)
            {
                colorElements.R = Convert.ToByte((dbLight) * 255);
                colorElements.G = Convert.ToByte((dbLight) * 255);
                colorElements.B = Convert.ToByte((dbLight) * 255);
            }
            else
            {
                colorElements.R = Convert.ToByte(transfrom_t_C_to_Color_C(p, q, t_Cr) * 255);
                colorElements.G = Convert.ToByte(transfrom_t_C_to_Color_C(p, q, t_Cg) * 255);
                colorElements.B = Convert.ToByte(transfrom_t_C_to_Color_C(p, q, t_Cb) * 255);
            }

            return colorElements;
        }

        /// <summary>
        /// Samples the wheel bitmap from the slider template at an angle in radians, measured
        /// clockwise from the top, on a circle at 75% of the half-size. It sets the triangle fill
        /// to that pixel and returns the pixel.
        /// </summary>
        public ColorElements GetWheelColorElements(double angle)
        {
            ColorElements colorElements = new ColorElements();
            try
            {
                Image BgImg = ColorWheelSlider.Template.FindName("BgImg", ColorWheelSlider) as Image;
                BitmapSource sourceImage = BgImg.Source as BitmapSource;

                // For example, on a 200-pixel image angle 0 gives (100, 25) and angle π/2 gives
                // (175, 100).
                int x = (int)(sourceImage.PixelWidth * 0.5 * (1 + Math.Sin(angle) * 0.75));
                int y = (int)(sourceImage.PixelHeight * 0.5 * (1 - Math.Cos(angle) * 0.75));

                CroppedBitmap cb = new CroppedBitmap(sourceImage, new Int32Rect(x, y, 1, 1));
                // One pixel is copied with a 4-byte stride and read with blue first and red third,
                // as in 32-bit BGR(A) layouts.
                Byte[] pixel = new Byte[4];
                cb.CopyPixels(pixel, 4, 0);

                colorElements.R = pixel[2];
                colorElements.G = pixel[1];
                colorElements.B = pixel[0];

                ColorTrianglePath.Fill = new SolidColorBrush(Color.FromRgb(pixel[2], pixel[1], pixel[0]));
            }
            catch (Exception e)
            { }
            // If any step above throws, the exception is discarded, the result stays 0, 0, 0 and
            // the fill is left unchanged.
            return colorElements;
        }

        /// <summary>
        /// Clicking the wheel turns the pointer position into a hue in degrees and refreshes the
        /// triangle fill.
        /// </summary>
        private void ColorWheelBg_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Ellipse element = sender as Ellipse;
                Point tempMousePoint = e.GetPosition(element);

                //-- compose the coordinate axis
                double angle = Math.Atan2(tempMousePoint.X - 91.5, -(tempMousePoint.Y - 91.5));
                // Atan2(dx, -dy) measures clockwise from straight up around the center 91.5 and
                // returns -π..π; adding a full turn to negative values gives 0..2π. For example, a
                // point 91.5 right of center gives π/2, which is 90 degrees.
                if (angle < 0) angle += Math.PI * 2;

                // The slider is rounded to whole degrees and 360 folds to 0, while the wheel is
                // still sampled at the unrounded angle.
                ColorWheelSlider.Value = Math.Round((angle * 180) / Math.PI, 0) % 360;
                wheelColor = GetWheelColorElements(angle);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Drags the hue only while the left button is down and the template's ThumbBtn holds mouse
        /// capture. The angle math matches a click, but uses the center 91.
        /// </summary>
        private void ColorWheelBg_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                Button ThumbBtn = ColorWheelSlider.Template.FindName("ThumbBtn", ColorWheelSlider) as Button;
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed
                     || !ThumbBtn.IsMouseCaptured) return;

                Canvas renderArea = sender as Canvas;
                Point tempMousePoint = e.GetPosition(renderArea);

                //-- compose the coordinate axis
                double angle = Math.Atan2(tempMousePoint.X - 91, -(tempMousePoint.Y - 91));
                if (angle < 0) angle += Math.PI * 2;

                ColorWheelSlider.Value = Math.Round((angle * 180) / Math.PI, 0) % 360;
                wheelColor = GetWheelColorElements(angle);
            }
            catch (Exception ex)
            { }
        }

        private double HSLtoRGB_Help01(double input)
        {
            if (input < 0)
            {
                return ++input;
            }
            else if (input > 1)
            {
                return --input;
            }
            else
            {
                return input;
            }
        }

        private double HSLtoRGB_Help02(double input, double p, double q)
        {
            if (input < 1.0 / 6.0)
            {
                return p + (q - p) * 6 * input;
            }
            else if (1.0 / 6.0 <= input && input < 1.0 / 2.0)
            {
                return q;
            }
            else if (1.0 / 2.0 <= input && input < 2.0 / 3.0)
            {
                return p + ((q - p) * 6 * (2.0 / 3.0 - input));
            }
            else
            {
                return p;
            }
        }

        /// <summary>
        /// A click inside the triangle is moved from the Grid into InnerSelectCanvas coordinates;
        /// the marker is centered there and the color recomputed.
        /// </summary>
        private void InnerSelect_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Grid triangleShape = sender as Grid;
                Point mp = e.GetPosition(triangleShape);
                mp = triangleShape.TranslatePoint(mp, InnerSelectCanvas);

                Canvas.SetLeft(InnerSelectBtn, mp.X - INNER_BUTTON_RADIUS);
                Canvas.SetTop(InnerSelectBtn, mp.Y - INNER_BUTTON_RADIUS);
                triangleColor = HSLtoRGB();
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// A drag only counts while the left button is down and the marker holds capture. Points
        /// where TriangleGrid's hit test finds nothing are ignored, which keeps the marker on the
        /// triangle.
        /// </summary>
        private void InnerSelect_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed
                     || !InnerSelectBtn.IsMouseCaptured) return;

                Canvas renderArea = sender as Canvas;
                Point mp = e.GetPosition(renderArea);
                Point mp_TriangleGrid = renderArea.TranslatePoint(mp, TriangleGrid);
                if (TriangleGrid.InputHitTest(mp_TriangleGrid) == null) return;

                Canvas.SetLeft(InnerSelectBtn, mp.X);
                Canvas.SetTop(InnerSelectBtn, mp.Y);
                triangleColor = HSLtoRGB();
            }
            catch (Exception ex)
            { }
        }
    }
}
