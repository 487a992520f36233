/*
 * Describes one store location read from a JSON array, with data-contract members filled by the
 * serializer and computed properties that format hours, gather feature labels and work out whether
 * the store is open now. Opening state flows from TodaysHours, which may substitute a copy of
 * yesterday's entry when yesterday's hours run past midnight. It then passes through the opening
 * and closing times into the minute counts that IsOpen compares. The Launch methods hand the
 * address, coordinates or phone number to phone tasks that open maps, directions or a call.
 */
using System;
using Microsoft.Phone.Tasks;
using System.Runtime.Serialization;
using System.Text;
using System.Device.Location;
using System.Collections.Generic;
using System.Linq;

namespace RalvefenLocatorWebClient
{
    [DataContract]
    public class RalvefenLocationsStore
    {
        /// <summary>
        /// Has no DataMember attribute, so deserialization leaves it at its default value.
        /// </summary>
        public DateTime DateRetrieved { get; set; }

        [DataMember]
        public string Brand { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Products { get; set; }
        [DataMember]
        public string OwnershipType { get; set; }
        [DataMember]
        public string PhoneNumber { get; set; }
        [DataMember]
        public string StoreNumber { get; set; }
        [DataMember]
        public string FacilityId { get; set; }
        [DataMember]
        public WalkInAddress WalkInAddress { get; set; }
        [DataMember]
        public Hours[] Hours { get; set; }
        [DataMember]
        public Hours[] LocalizedHours { get; set; }
        [DataMember]
        public Features Features { get; set; }

        /// <summary>
        /// Builds one line per Hours entry, naming the weekday from the opening time, with weekday
        /// and times formatted by the current culture; Hours must be non-null here.
        /// </summary>
        public string HoursForDisplay
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var hour in Hours)
                {
                    if (hour.Open)
                    {
                        sb.AppendFormat("{0}  {1} - {2}",
                            hour.ParsedOpeningTime.ToString("dddd"),
                            hour.ParsedOpeningTime.ToString("t"),
                            hour.ParsedCloseTime.ToString("t")).AppendLine();
                    }
                    else
                    {
                        sb.AppendFormat("{0} Closed", hour.ParsedOpeningTime.ToString("dddd")).AppendLine();
                    }
                }

                return sb.ToString();
            }
        }

        public string OwnershipTypeForDisplay
        {
            get
            {
                return string.IsNullOrEmpty(OwnershipType) ? "" : OwnershipType.ToLower();
            }
        }

        public bool IsOwnershipTypeProvided
        {
            get
            {
                return !string.IsNullOrWhiteSpace(OwnershipType);
            }
        }

        /// <summary>
        /// Lists the ownership type first, then products, service and stations, skipping any that
        /// are null; Features itself must be set.
        /// </summary>
        public IEnumerable<string> AllFeatures
        {
            get
            {
                var features = new List<string>();
                if (OwnershipType != null)
                {
                    features.Add(OwnershipType);
                }
                if (Features.Products != null)
                {
                    features.AddRange(Features.Products);
                }
                if (Features.Service != null)
                {
                    features.AddRange(Features.Service);
                }
                if (Features.Stations != null)
                {
                    features.AddRange(Features.Stations);
                }
                return features;
            }
        }

        public DateTime? TodaysClosingTime
        {
            get
            {
                return TodaysHours == null ? (DateTime?)null : TodaysHours.ParsedCloseTime;
            }
        }

        public DateTime? TodaysOpeningTime
        {
            get
            {
                return TodaysHours == null ? (DateTime?)null : TodaysHours.ParsedOpeningTime;
            }
        }

        /// <summary>
        /// Finds the entry with yesterday's weekday and copies it dated seven days earlier. If
        /// Hours starts today and covers seven days, that entry lies six days ahead, so seven days
        /// back lands on yesterday.
        /// </summary>
        Hours YesterdaysApproximateHours
        {
            get
            {
                if (Hours == null) return null;
                var yesterdaysHours = Hours.Where(h => h.ParsedDate.DayOfWeek == DateTime.Now.AddDays(-1).DayOfWeek).FirstOrDefault();
                if (yesterdaysHours == null) return null;
                var newDayDate = yesterdaysHours.ParsedDate.AddDays(-7);
                var generatedHours = new Hours()
                {
                    Date = newDayDate.ToString("d", System.Globalization.CultureInfo.InvariantCulture),
                    DateISO = newDayDate.ToString("s") + "Z",
                    Open = yesterdaysHours.Open,
                    OpeningTime = yesterdaysHours.OpeningTime,
                    ClosingTime = yesterdaysHours.ClosingTime,
                    DayOfWeek = yesterdaysHours.DayOfWeek,
                    Open24Hours = yesterdaysHours.Open24Hours,
                    Comment = "Generated"
                };

                return generatedHours;
            }
        }
        /// <summary>
        /// Returns minutes from currentTime to the close time, negative once past it; closed hours
        /// take an early return without parsing any time.
        /// </summary>
        int MinutesUntilCloseForHours(Hours hours, DateTime currentTime)
        {
            if (!hours.Open)
            {
                return (int)TimeSpan.MinValue.TotalMinutes;
            }
            var untilClose = hours.ParsedCloseTime - currentTime;
            return (int)untilClose.TotalMinutes;
        }

        /// <summary>
        /// Prefers yesterday's hours while they are still running. For example, opening at 22:00
        /// and closing at 02:00 pushes the close into today, so at 01:00 it is 60 minutes away and
        /// yesterday's entry is returned. Otherwise the entry dated today, matched by day of year
        /// and year, is used, or null.
        /// </summary>
        public Hours TodaysHours
        {
            get
            {
                if (Hours == null) return null;
                var yDay = YesterdaysApproximateHours;
                if (yDay != null && MinutesUntilCloseForHours(yDay, DateTime.Now) > 0)
                {
                    return YesterdaysApproximateHours;
                }
                var hoursForToday = Hours.Where(h =>
                    h.ParsedDate.DayOfYear == DateTime.Now.DayOfYear
                    && h.ParsedDate.Year == DateTime.Now.Year)
                    .FirstOrDefault();
                return hoursForToday;
            }
        }

        /// <summary>
        /// Returns int.MinValue when today has no hours; otherwise it returns truncated minutes
        /// until close, which turn negative after closing.
        /// </summary>
        public int MinutesUntilClose
        {
            get
            {
                if (TodaysClosingTime != null)
                {
                    var untilClose = TodaysClosingTime.Value - DateTime.Now;
                    return (int)untilClose.TotalMinutes;
                }
                return int.MinValue;
            }
        }

        public int MinutesSinceOpen
        {
            get
            {
                if (TodaysOpeningTime != null)
                {
                    var sinceOpen = DateTime.Now - TodaysOpeningTime.Value;
                    return (int)sinceOpen.TotalMinutes;
                }
                return int.MinValue;
            }
        }

        /// <summary>
        /// The casts truncate toward zero. With hours 9:00 to 17:00, at 9:00:30 MinutesSinceOpen is
        /// 0, so the store reads closed. At 17:00:30 MinutesUntilClose is also 0, so the store
        /// still reads open until a full minute past closing.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (TodaysHours == null)
                {
                    return false;
                }
                return TodaysHours.Open && (MinutesUntilClose > -1 && MinutesSinceOpen > 0);
            }
        }

        public string CityAndState
        {
            get
            {
                return string.Format("{0}, {1}", WalkInAddress.City, WalkInAddress.State);
            }
        }

        public GeoCoordinate GeoCoordinatePosition
        {
            get 
            {
                if (WalkInAddress != null && WalkInAddress.Coordinates != null)
                {
                    return new GeoCoordinate(WalkInAddress.Coordinates.Latitude, WalkInAddress.Coordinates.Longitude);
                }
                return null;
            }
        }

        /// <summary>
        /// Uses the store's coordinates as the destination, labelled with a fixed name.
        /// </summary>
        public void LaunchDirections()
        {
            var bing = new BingMapsDirectionsTask();
            bing.End = new LabeledMapLocation("Ralvefen", GeoCoordinatePosition);
            bing.Show();
        }

        public void LaunchMapToAddress()
        {
            var bing = new BingMapsTask();
            bing.Center = GeoCoordinatePosition;
            // The map search text joins street, city, state and postal code, while the map centres
            // on the coordinates.
            bing.SearchTerm = WalkInAddress.Line1 + " "
                            + WalkInAddress.City + ", "
                            + WalkInAddress.State + " "
                            + WalkInAddress.PostalCode;
            bing.Show();
        }

        public void LaunchPhone()
        {
            var phone = new PhoneCallTask();
            phone.DisplayName = "Ralvefen";
            phone.PhoneNumber = PhoneNumber;
            phone.Show();
        }

        /// <summary>
        /// Returns the deserialized array, so the JSON must be an array of store objects.
        /// </summary>
        public static IEnumerable<RalvefenLocationsStore> FromJsonArrayOfStores(string json)
        {
            return JsonHelper.DeserializeArray<RalvefenLocationsStore>(json);
        }

        /// <summary>
        /// Needs WalkInAddress to be set, as CityAndState does.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Ralvefen location: {0} at {1}, {2}", Name,
                WalkInAddress.Line1, CityAndState);
        }
    }
}
