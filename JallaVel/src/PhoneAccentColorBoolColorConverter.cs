/*
 * Turns a bound bool into a theme brush, PhoneAccentBrush for true and PhoneForegroundBrush for
 * false; a parameter parsing as true inverts the choice. ConvertBack throws, so the binding must
 * be one-way.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace JallaVel
{
    public class PhoneAccentColorBoolColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object objReverse, System.Globalization.CultureInfo culture)
        {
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

            // After any reversal, false keeps the normal text color and true highlights in the
            // accent color.
            if (!boolValue)
            {
                return Application.Current.Resources["PhoneForegroundBrush"];
            }
            else
            {
                return Application.Current.Resources["PhoneAccentBrush"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
