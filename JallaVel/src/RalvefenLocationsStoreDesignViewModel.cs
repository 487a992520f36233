/*
 * Builds one store from fixed sample values on construction: a single day's hours dated today,
 * product, service and station features, contact details and a walk-in address. Nothing is
 * fetched, so the instance can be bound wherever a RalvefenLocationsStore is expected.
 */
using System;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public class RalvefenLocationsStoreDesignViewModel : RalvefenLocationsStore
    {
        public RalvefenLocationsStoreDesignViewModel()
        {
            // The date is today's short date in the current culture, so these hours read as
            // today's whenever the instance is created.
            var hoursArray = new Hours[] 
            {
                new Hours() 
                { 
                    OpeningTime = "8:00 AM", 
                    ClosingTime = "4:00 PM",
                    Open24Hours = false ,
                    Date = DateTime.Now.ToShortDateString()
                }
            };

            var features = new Features 
            { 
                Products = new string[] { "Lunch", "Oven-warmed Food" },
                Service = new string[] { "Ralvefen Card Mobile", "Wireless Hotspot" },
                Stations = new string[] { "Drive-Through" }
            };

            Hours = hoursArray;
            Name = "Safeway-Los Gatos #2815";
            PhoneNumber = "408-354-9708";
            OwnershipType = "Licensed";
            Features = features;
            // This address sets a distance but no Coordinates.
            WalkInAddress = new WalkInAddress() 
            { 
                Line1 = "470 N Santa Cruz Ave",
                City = "Los Gatos",
                State = "CA",
                PostalCode = "95073",
                Distance = 2336.081008846463
            };
        }
    }
}
