// Stand-in for the phone's launchers: each prints what the phone would open, with the app's values.
using System;
using System.Device.Location;

namespace Microsoft.Phone.Tasks
{
    /// <summary>
    /// Show only writes one line to Console.Out; on Windows Phone, Show opens Maps or the call
    /// prompt instead.
    /// </summary>
    public class LabeledMapLocation
    {
        public LabeledMapLocation(string label, GeoCoordinate location)
        {
            Label = label;
            Location = location;
        }

        public string Label { get; set; }

        public GeoCoordinate Location { get; set; }
    }

    public class BingMapsDirectionsTask
    {
        public LabeledMapLocation End { get; set; }

        public void Show()
        {
            Console.WriteLine("[Directions] from here to " + End.Label + " at " + End.Location);
        }
    }

    public class BingMapsTask
    {
        public GeoCoordinate Center { get; set; }

        public string SearchTerm { get; set; }

        public void Show()
        {
            Console.WriteLine("[Map] " + SearchTerm + " near " + Center);
        }
    }

    public class PhoneCallTask
    {
        public string DisplayName { get; set; }

        public string PhoneNumber { get; set; }

        public void Show()
        {
            Console.WriteLine("[Call] " + DisplayName + " " + PhoneNumber);
        }
    }
}
