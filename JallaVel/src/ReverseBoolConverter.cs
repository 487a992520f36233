/*
 * Negates a bound bool in both directions, so it also works in two-way bindings; the converter
 * parameter is ignored.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace JallaVel
{
    public class ReverseBoolConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object objReverse, System.Globalization.CultureInfo culture)
        {
            // A value that is not a bool makes the cast throw.
            bool boolValue = (bool)value;

            return !boolValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool boolValue = (bool)value;

            return !boolValue;
        }
    }
}
