/*
 * Tests the store-hours logic and the hours and distance converters on RalvefenLocationsStore and
 * Hours objects built the way the location API sends them. Day sets Date as an invariant short
 * date and derives Open from whether an opening time is given. Time formats times as the API does,
 * so tests can build hours relative to now. The distance test changes the shared kilometres
 * setting and resets it in finally.
 */
using System;
using System.Globalization;
using System.Linq;
using RalvefenLocatorWebClient;
using Xunit;

namespace JallaVel.Tests
{
    public class HoursTests : PhoneTest
    {
        static Hours Day(DateTime date, string opening, string closing)
        {
            // A null opening time gives a closed day, for example Open=false with both times null.
            return new Hours { Date = date.ToString("d", CultureInfo.InvariantCulture), Open = opening != null, OpeningTime = opening, ClosingTime = closing };
        }

        static string Time(DateTime time)
        {
            // For example, 6 PM is written as "6:00 PM"; seconds are dropped.
            return time.ToString("h:mm tt", CultureInfo.InvariantCulture);
        }

        /// <summary>A week of the same hours dated from today, as the location API sends it.</summary>
        static RalvefenLocationsStore Store(string opening, string closing)
        {
            // Entries run from today to six days ahead, so there is no entry for yesterday.
            return new RalvefenLocationsStore { Hours = Enumerable.Range(0, 7).Select(day => Day(DateTime.Today.AddDays(day), opening, closing)).ToArray() };
        }

        static string Friendly(Hours hours)
        {
            return (string)new FriendlyHoursConverter().Convert(hours, typeof(string), null, CultureInfo.CurrentCulture);
        }

        [Fact]
        public void TodaysHoursAndIsOpen()
        {
            // 12:00 AM to 11:59 PM covers today at any minute, so today's entry is chosen and the
            // store is open.
            var allDay = Store("12:00 AM", "11:59 PM");
            Assert.Equal(DateTime.Today, allDay.TodaysHours.ParsedDate);
            Assert.True(allDay.IsOpen);

            // Each day's shift starts in three minutes and ends past midnight, a minute before the
            // next day's starts, so yesterday's is still running.
            var now = DateTime.Now;
            var lateShift = Store(Time(now.AddMinutes(3)), Time(now.AddMinutes(2)));
            // For example, at 10:00 PM each day opens at 10:03 PM and closes at 10:02 PM the next
            // day, so yesterday's entry is the one running now.
            Assert.Equal(DateTime.Today.AddDays(-1), lateShift.TodaysHours.ParsedDate);
            Assert.True(lateShift.IsOpen);
            // Both sides go through Time, so the seconds that have passed since now was read do
            // not matter.
            Assert.Equal(Time(now.AddMinutes(2)), Time(lateShift.TodaysClosingTime.Value));

            var closed = Store(null, null);
            Assert.False(closed.TodaysHours.Open);
            Assert.False(closed.IsOpen);

            var noHours = new RalvefenLocationsStore();
            Assert.Null(noHours.TodaysHours);
            Assert.False(noHours.IsOpen);
            // With no hours at all, MinutesUntilClose falls back to int.MinValue.
            Assert.Equal(int.MinValue, noHours.MinutesUntilClose);
        }

        [Fact]
        public void ClosingTimeNotAfterOpeningIsOnTheNextDay()
        {
            var date = new DateTime(2026, 3, 14);
            // 2 AM is not after 6 PM, so the close moves to 2 AM on the 15th; 9 PM after 6 AM
            // stays on the 14th.
            Assert.Equal(date.AddDays(1).AddHours(2), Day(date, "6:00 PM", "2:00 AM").ParsedCloseTime);
            Assert.Equal(date.AddHours(21), Day(date, "6:00 AM", "9:00 PM").ParsedCloseTime);
        }

        [Fact]
        public void FriendlyHours()
        {
            Assert.Equal("Store hours unknown", Friendly(null));
            Assert.Equal("Closed", Friendly(Day(DateTime.Today, null, null)));

            var closing = DateTime.Now.AddMinutes(30);
            // 29 is allowed because time passes between reading Now and running the converter.
            Assert.Matches("^Closes in (29|30) minutes!$", Friendly(Day(closing.Date, "12:00 AM", Time(closing))));

            var yesterday = DateTime.Today.AddDays(-1);
            // A day that is not today is shown as a current-culture short-time range, such as 6:00
            // AM-9:00 PM.
            Assert.Equal(yesterday.AddHours(6).ToString("t") + "-" + yesterday.AddHours(21).ToString("t"), Friendly(Day(yesterday, "6:00 AM", "9:00 PM")));
        }

        [Fact]
        public void DistanceInMilesOrKilometresWithOneDecimalUnderTen()
        {
            var distance = new DistanceToStoreConverter();
            var unit = new DistanceToStoreUnitLabelConverter();
            // Distance is in metres, and shown joins the number to the unit label that the second
            // converter picks from the setting.
            Func<double, string> shown = metres => (string)distance.Convert(new WalkInAddress { Distance = metres }, typeof(string), null, CultureInfo.CurrentCulture)
                + (string)unit.Convert(null, typeof(string), null, CultureInfo.CurrentCulture);

            // 5000 m is about 3.107 mi and is shown with one decimal because it is under ten;
            // 20000 m is about 12.4 mi and is shown as 12.
            Assert.Equal(3.1.ToString("F1") + " mi", shown(5000));
            Assert.Equal("12 mi", shown(20000));
            App.LocationsViewModel.Settings.DistanceUnitKilometersEnabled = true;
            try
            {
                // In kilometres, 5000 m is 5.0 and 20000 m is 20.
                Assert.Equal(5.0.ToString("F1") + " km", shown(5000));
                Assert.Equal("20 km", shown(20000));
            }
            finally
            {
                App.LocationsViewModel.Settings.DistanceUnitKilometersEnabled = false;
            }
        }
    }
}
