/*
 * Colors a map pushpin by a bound bool: true gives a new green brush, false a new gray one, and a
 * converter parameter parsing as true swaps them. Only one-way binding works, as ConvertBack
 * throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace JallaVel
{
    public class MapPushpinRalvefenOpenClosedBoolColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object objReverse, System.Globalization.CultureInfo culture)
        {
            // A value that is not a bool makes this cast throw, so the binding must supply a bool.
            bool boolValue = (bool)value;
            bool reverse = false;
            if (objReverse != null)
            {
                bool.TryParse(objReverse.ToString(), out reverse);
            }
            if (reverse)
            {
                boolValue = !boolValue;
            }

            if (!boolValue)
            {
                // closed or TS hours
                return new SolidColorBrush(System.Windows.Media.Colors.Gray);
            }
            else
            {
                // store is open
                return new SolidColorBrush(System.Windows.Media.Colors.Green);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
