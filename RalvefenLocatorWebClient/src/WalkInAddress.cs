/*
 * Data-contract types for a store's address, feature lists, daily hours and coordinates, filled
 * from JSON. WalkInAddress converts its Distance, treated as meters, to miles or kilometers. Hours
 * parses its Date and time strings with the invariant culture into DateTime values.
 */
using System;
using System.Runtime.Serialization;

namespace RalvefenLocatorWebClient
{
    [DataContract]
    public class WalkInAddress
    {
        /// <summary>
        /// Miles per meter: 1609.344 meters times this gives 1 mile.
        /// </summary>
        static readonly double METERS_TO_MILES = 0.000621371192;

        [DataMember]
        public double Distance { get; set; }
        [DataMember]
        public string Line1 { get; set; }
        [DataMember]
        public string Line2 { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public Coordinates Coordinates { get; set; }

        public string AddressLine1And2
        {
            get
            {
                // Line2 goes on its own line after a CRLF only when it has non-blank text.
                return Line1 + (string.IsNullOrWhiteSpace(Line2) ? string.Empty : "\r\n" + Line2);
            }
        }

        public double DistanceInMiles
        {
            get
            {
                return Distance * METERS_TO_MILES;
            }
        }

        public double DistanceInKilometers
        {
            get
            {
                return Distance / 1000.0;
            }
        }
    }

    [DataContract]
    public class Features
    {
        [DataMember]
        public string[] Products { get; set; }
        [DataMember]
        public string[] Service { get; set; }
        [DataMember]
        public string[] Stations { get; set; }
    }

    [DataContract]
    public class Hours
    {
        [DataMember]
        public string DateISO { get; set; }
        [DataMember]
        public string DayOfWeek { get; set; }
        [DataMember]
        public DateTime ScheduleDate { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public bool Open { get; set; }
        [DataMember]
        public bool Open24Hours { get; set; }
        [DataMember]
        public string OpeningTime { get; set; }
        [DataMember]
        public string ClosingTime { get; set; }
        [DataMember]
        public string Comment { get; set; }

        /// <summary>
        /// Each access parses again, and a Date the invariant culture cannot read throws.
        /// </summary>
        public DateTime ParsedDate
        {
            get
            {
                return DateTime.Parse(Date, System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Parses Date and ClosingTime together, and a close at or before the opening time moves to
        /// the next day. So 22:00 to 02:00 ends at 02:00 the following morning, and equal times
        /// give a 24-hour span.
        /// </summary>
        public DateTime ParsedCloseTime
        {
            get
            {
                var dt = DateTime.Parse(string.Format("{0} {1}", Date, ClosingTime), System.Globalization.DateTimeFormatInfo.InvariantInfo);
                if (dt <= ParsedOpeningTime)
                {
                    dt = dt.AddDays(1);
                }
                return dt;
            }
        }

        public DateTime ParsedOpeningTime
        {
            get
            {
                // Uses the same Date as the close time, so both fall on the same day before any
                // rollover.
                return DateTime.Parse(string.Format("{0} {1}", Date, OpeningTime), System.Globalization.DateTimeFormatInfo.InvariantInfo);
            }
        }
    }

    [DataContract]
    public class Coordinates
    {
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
    }
}
