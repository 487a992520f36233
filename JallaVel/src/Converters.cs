using System;
using System.Windows.Data;
using System.Windows;

namespace JallaVel
{
    /// <summary>
    /// Converts a boolean value to visibility
    /// </summary>
    /// <remarks>A boolean value of true is converted to Visibiltiy.Visible, 
    /// false is converted to Visibility.Collapsed</remarks>
    public class VisibilityValueConverter : IValueConverter
    {
        /// <summary>
        /// The converter parameter is parsed as a bool; when it is true the result is inverted, and
        /// an unparsable parameter leaves the result unchanged.
        /// </summary>
        public object Convert(object value, System.Type targetType, object objReverse, System.Globalization.CultureInfo culture)
        {
            bool isVisible = (bool)value;

            bool reverse = false;
            if (objReverse != null)
                bool.TryParse(objReverse.ToString(), out reverse);

            if (reverse)
                isVisible = !isVisible;

            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A Hidden value would also map back to false; only Visible maps to true, and a true
            // parameter inverts the result as Convert does.
            Visibility visibility = (Visibility)value;
            bool reverse = false;
            if (parameter != null)
                bool.TryParse(parameter.ToString(), out reverse);
            return (visibility == Visibility.Visible) != reverse;
        }
    }

    /// <summary>
    /// A true parameter forces Visible; a false or missing parameter leaves the bound value as it
    /// is.
    /// </summary>
    public class OverrideVisibilityValueConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object objOverride, System.Globalization.CultureInfo culture)
        {
            bool isVisible = (bool)value;

            bool overrideValue = false;
            if (objOverride != null)
                bool.TryParse(objOverride.ToString(), out overrideValue);

            if (overrideValue)
                isVisible = isVisible == true ? true : overrideValue;

            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility visibility = (Visibility)value;
            return visibility == Visibility.Visible;
        }
    }
}
