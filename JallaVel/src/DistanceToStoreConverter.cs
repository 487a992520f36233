/*
 * Two XAML value converters show a store's distance in the unit chosen in the shared view model's
 * settings. One formats the number and the other supplies the matching unit suffix. Both read
 * DistanceUnitKilometersEnabled on every conversion, and neither converts back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using RalvefenLocatorWebClient;
using System.Windows.Controls;

namespace JallaVel
{
    //take the distance in the selected unit and format it,
    //including one decimal place if the value is less than 10
    public class DistanceToStoreConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects the binding source to be a whole WalkInAddress, not a distance number.
            var address = value as WalkInAddress;
            double distance = address.DistanceInMiles;

            if (App.LocationsViewModel.Settings.DistanceUnitKilometersEnabled)
            {
                distance = address.DistanceInKilometers;
            }

            // The cutoff of 10 applies to the value in the selected unit. For example, 12.46
            // prints "12" and 3.46 prints "3.5", using the current culture's decimal separator.
            if (distance >= 10)
            {
                return distance.ToString("F0");
            }
            else
            {
                return distance.ToString("F1");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class DistanceToStoreUnitLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The leading space lets this label follow the number directly, e.g. "3.5" then " km".
            if (App.LocationsViewModel.Settings.DistanceUnitKilometersEnabled)
            {
                return " km";
            }
            else
            {
                return " mi";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
