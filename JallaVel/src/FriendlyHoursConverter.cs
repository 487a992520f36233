/*
 * Turns a store's Hours record into a one-line status: unknown, closed, a countdown when closing
 * is less than an hour away, or the opening and closing times. The comparison uses the device's
 * local time at each conversion.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public class FriendlyHoursConverter : IValueConverter
    {
        /// <summary>
        /// Minutes before closing below which the countdown replaces the time range.
        /// </summary>
        public static readonly int CLOSING_TIME_WARNING_CUTOFF = 60;

        public object Convert(object value, Type targetType, object objOverride, CultureInfo culture)
        {
            if (value == null)
            {
                return "Store hours unknown";
            }

            var hours = value as Hours;
            if (!hours.Open)
            {
                return "Closed";
            }
            else 
            {
                var closingTime = hours.ParsedCloseTime;
                // The cast truncates toward zero, so 59.9 minutes left gives 59.
                var minutesUntilClose = (int)(closingTime - DateTime.Now).TotalMinutes;
                // The first test keeps past closing times out of the countdown. A closing time 10
                // minutes ago gives -10 and falls through to the range, while 45 minutes ahead
                // gives "Closes in 45 minutes!".
                if ((closingTime > DateTime.Now) && (minutesUntilClose < CLOSING_TIME_WARNING_CUTOFF))
                {
                    string message = String.Format("Closes in {0} minutes!", minutesUntilClose);
                    return message;
                }
                else
                {
                    // "t" is the culture's short time pattern, giving e.g. "8:00 AM-4:00 PM" in
                    // en-US.
                    return String.Format("{0}-{1}", hours.ParsedOpeningTime.ToString("t"), closingTime.ToString("t"));
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
