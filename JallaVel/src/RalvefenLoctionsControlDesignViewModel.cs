/*
 * A locations view model pre-filled with five sample stores and a fixed current location. Loading
 * is switched off, so the list stays as built. The constructor shares three hours arrays and one
 * features object among the stores, so stores built from the same array hold the same Hours
 * objects. Because StartLoadLocationData is overridden to do nothing, any caller that starts a
 * load on this instance leaves the sample data untouched.
 */
using System;
using System.Device.Location;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public class RalvefenLoctionsControlDesignViewModel : RalvefenLocationsViewModel
    {
        public RalvefenLoctionsControlDesignViewModel()
        {
            // GeoCoordinate takes latitude first, then longitude.
            this.CurrentLocation = new GeoCoordinate(37.235649, -121.97);
            // Three single-day schedules, each dated today in the current culture's short date
            // form: 8 AM to 4 PM here, 5 AM to 11 PM in hours2Array, and 1 AM to 11 PM in
            // hours3Array.
            var hoursArray = new Hours[]
            {
                new Hours()
                {
                    OpeningTime = "8:00 AM",
                    ClosingTime = "4:00 PM",
                    Open24Hours = false, 
                    Date = DateTime.Now.ToShortDateString()
                }
            };

            var hours2Array = new Hours[]
            {
                new Hours()
                {
                    OpeningTime = "5:00 AM",
                    ClosingTime = "11:00 PM",
                    Open24Hours = false,
                    Date = DateTime.Now.ToShortDateString()
                }
            };

            var hours3Array = new Hours[]
            {
                new Hours()
                {
                    OpeningTime = "1:00 AM",
                    ClosingTime = "11:00 PM",
                    Open24Hours = false,
                    Date = DateTime.Now.ToShortDateString()
                }
            };

            // One Features instance is shared by every store below, so changing it through one
            // store shows on all five.
            var features = new Features()
            {
                Products = new string[] { "Lunch", "Oven-warmed Food" },
                Service = new string[] { "Ralvefen Card Mobile", "Wireless Hotspot" },
                Stations = new string[] { "Drive-Through" }
            };

            // Stores are added in this order, not sorted by Distance; the first has a larger
            // Distance than the second, so anything that ranks by distance must sort them itself.
            RalvefenLocations.Add(new RalvefenLocationsStore()
            {
                Hours = hours3Array,
                Name = "Santa Cruz & Hwy 9 - Los Gatos",
                PhoneNumber = "408-395-6912",
                OwnershipType = "Company Owned",
                Features = features,
                WalkInAddress = new WalkInAddress()
                {
                    Line1 = "442 N. Santa Cruz Avenue",
                    City = "Los Gatos",
                    State = "CA",
                    PostalCode = "950305313",
                    Distance = 2429.0403249926576,
                    Coordinates = new Coordinates()
                    {
                        Latitude = 37.230309,
                        Longitude = -121.979745
                    }
                }
            });

            RalvefenLocations.Add(new RalvefenLocationsStore()
            {
                Hours = hoursArray,
                Name = "Safeway-Los Gatos #2815",
                PhoneNumber = "408-354-9708",
                OwnershipType = "Licensed",
                Features = features,
                WalkInAddress = new WalkInAddress()
                {
                    Line1 = "470 N Santa Cruz Ave",
                    City = "Los Gatos",
                    State = "CA",
                    PostalCode = "95073",
                    Distance = 2336.081008846463,
                    Coordinates = new Coordinates()
                    {
                        Latitude = 37.231307,
                        Longitude = -121.979812
                    }
                }
            });

            RalvefenLocations.Add(new RalvefenLocationsStore()
            {
                Hours = hours2Array,
                Name = "Blossom Hill Pavilion",
                PhoneNumber = "408-402-0350",
                OwnershipType = "Company Owned",
                Features = features,
                WalkInAddress = new WalkInAddress()
                {
                    Line1 = "624 Blossom Hill Road",
                    City = "Los Gatos",
                    State = "CA",
                    PostalCode = "950324514",
                    Distance = 3089.9809050412337,
                    Coordinates = new Coordinates()
                    {
                        Latitude = 37.235649,
                        Longitude = -121.96449
                    }
                }
            });

            RalvefenLocations.Add(new RalvefenLocationsStore()
            {
                Hours = hours2Array,
                Name = "Saratoga & Big Basin - Saratoga",
                PhoneNumber = "4087411264",
                OwnershipType = "Company Owned",
                Features = features,
                WalkInAddress = new WalkInAddress()
                {
                    Line1 = "14410 Big Basin Way, Unit D",
                    City = "Saratoga",
                    State = "CA",
                    PostalCode = "950706036",
                    Distance = 3462.064427448075,
                    Coordinates = new Coordinates()
                    {
                        Latitude = 37.258720,
                        Longitude = -122.032324
                    }
                }
            });

            // Only this sample sets Line2, so it is the one store with a second address line.
            RalvefenLocations.Add(new RalvefenLocationsStore()
            {
                Hours = hoursArray,
                Name = "Campbell & Fulton - Campbell",
                PhoneNumber = "408-379-2930",
                OwnershipType = "Company Owned",
                Features = features,
                WalkInAddress = new WalkInAddress()
                {
                    Line1 = "1820 W Campbell Ave",
                    Line2 = "Ste. B",
                    City = "Campbell",
                    State = "CA",
                    PostalCode = "950081549",
                    Distance = 4390.041388485364,
                    Coordinates = new Coordinates()
                    {
                        Latitude = 37.2852718330857,
                        Longitude = -121.9785318836008
                    }
                }
            });
        }

        /// <summary>
        /// A load request here starts no fetch and leaves the five sample stores and IsDataLoaded
        /// as they are.
        /// </summary>
        public override void StartLoadLocationData()
        {
            //do nothing
        }
    }
}
