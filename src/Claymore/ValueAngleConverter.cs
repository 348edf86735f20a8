/*
 * Turns a value within a minimum-maximum range into an angle in degrees for a WPF multi-binding;
 * conversion runs one way only.
 */
using System;
using System.Windows.Data;

namespace Claymore
{
    public class ValueAngleConverter : IMultiValueConverter
    {
        private double GetAngle(double value, double maximum, double minimum)
        {
            // For example value 25, minimum 0, maximum 100 gives 90; equal minimum and maximum
            // divide by zero and give NaN or infinity.
            double angle = (value - minimum) / (maximum - minimum) * 360;
            // A value at the maximum is capped just below a full turn.
            if (angle == 360) angle = 359.999;
            return angle;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects the bound values in the order value, minimum, maximum; any non-double leaves
            // the target unchanged, while fewer than three values throws.
            if (!(values[0] is double && values[1] is double && values[2] is double))
                return Binding.DoNothing;
            double value = (double)values[0];
            double minimum = (double)values[1];
            double maximum = (double)values[2];

            return GetAngle(value, maximum, minimum);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
