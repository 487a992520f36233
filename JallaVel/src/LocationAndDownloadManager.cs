/*
 * Gets the device position, then downloads up to 20 nearby store records as JSON for that
 * position. It exposes the location, the store list and error text as change-notifying properties.
 * StartGetDataAsync starts a GeoCoordinateWatcher, and each position fix leads to LoadDataAsync.
 * Requests in flight are tracked in activeWebClients under a lock. That list lets a repeat request
 * for the same URL be skipped and older requests be cancelled. Completion retries failed downloads
 * up to a threshold, sets ErrorString after the last failure, or publishes the parsed stores.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Linq;
using System.Net;
using System.ComponentModel;
using RalvefenLocatorWebClient;
using System.Globalization;
using Microsoft.Phone.Net.NetworkInformation;

namespace JallaVel
{
    public class LocationAndDownloadManager : INotifyPropertyChanged
    {
        GeoCoordinateWatcher locationWatcher;

        string _errorString;

        GeoCoordinate _curentLocation;
        List<RalvefenLocationsStore> _ralvefenLocationsFromJson;

        /// <summary>
        /// Holds every started download that has not yet completed. It is read and changed only
        /// inside lock(activeWebClients).
        /// </summary>
        List<RalvefenLocationApiRequest> activeWebClients = new List<RalvefenLocationApiRequest>();

        public LocationAndDownloadManager()
        {
        }

        public void StartGetDataAsync()
        {
            StartLocation();
        }

        /// <summary>
        /// Counts consecutive download errors toward WEB_REQUEST_FAILURE_THRESHOLD. It resets to 0
        /// only after the final failure.
        /// </summary>
        public int WebRequestFailureCount { get; private set; }

        private void StartLocation()
        {
            // The null check keeps repeated calls from creating a second watcher while one is
            // running.
            if (locationWatcher == null)
            {
                RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "StartLocationLoad", String.Empty);
                locationWatcher = new GeoCoordinateWatcher();
                // Position events are raised only after a move of at least 100 metres.
                locationWatcher.MovementThreshold = 100;
                locationWatcher.StatusChanged += locationWatcher_StatusChanged;
                locationWatcher.PositionChanged += locationWatcher_PositionChanged;
                locationWatcher.Start();
            }
        }

        public string ErrorString
        {
            get
            {
                return _errorString;
            }
            private set
            {
                if (_errorString != value)
                {
                    _errorString = value;
                    NotifyPropertyChanged("ErrorString");
                }
            }
        }

        /// <summary>
        /// Writes the field directly, so no PropertyChanged is raised and bound controls keep
        /// showing the old text.
        /// </summary>
        public void ClearErrorString()
        {
            _errorString = String.Empty;
        }

        public void StopLocation()
        {
            if (locationWatcher != null)
            {
                locationWatcher.Stop();
                // Setting the field to null lets a later StartLocation create a fresh watcher.
                locationWatcher.Dispose();
                locationWatcher = null;
            }
        }

        private void locationWatcher_PositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            CurrentLocation = e.Position.Location;
            // Every fix that arrives before the stop below starts a download for the new location.
            LoadDataAsync();
            // Stops after the first fix once the watcher reports Ready, so later movement does not
            // trigger further downloads and the next refresh starts a new watcher.
            if (locationWatcher != null && locationWatcher.Status == GeoPositionStatus.Ready)
            {
                StopLocation();
            }
        }

        void locationWatcher_StatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            switch (e.Status)
            {
                // Disabled is the failure; a denied permission gets its own message.
                case GeoPositionStatus.Disabled:
                    // if permission is denied
                    if (locationWatcher.Permission == GeoPositionPermission.Denied)
                    {
                        ErrorString = "To display Ralvefen stores near you, we need to access your location. Please turn on location services in your phone settings to get one step closer to your Ralvefen beverage!";
                    }
                    else
                    {
                        ErrorString = "Something went wrong. Location is not functioning on this device.";
                    }
                    // A disabled watcher reports nothing more, so the next refresh starts a new one.
                    StopLocation();
                    break;
                case GeoPositionStatus.Initializing:
                case GeoPositionStatus.NoData:
                case GeoPositionStatus.Ready:
                    break;
            }
        }

        public GeoCoordinate CurrentLocation
        {
            get
            {
                return _curentLocation;
            }
            set
            {
                // Notifies only when a different value is assigned.
                if (value != _curentLocation)
                {
                    _curentLocation = value;
                    NotifyPropertyChanged("CurrentLocation");
                }
            }
        }

        public List<RalvefenLocationsStore> RalvefenLocationsFromJson
        {
            get
            {
                return _ralvefenLocationsFromJson;
            }
            private set
            {
                if (value != _ralvefenLocationsFromJson)
                {
                    _ralvefenLocationsFromJson = value;
                    NotifyPropertyChanged("RalvefenLocationsFromJson");
                }
            }
        }

        private void LoadDataAsync()
        {
            // Nothing is downloaded until a position fix has been stored.
            if (CurrentLocation == null)
            {
                return;
            }

            // The "R" round-trip format with the invariant culture keeps a dot as the decimal
            // separator on every phone locale, so 47.6 is sent as "47.6", not "47,6".
            string ralvefenLocationUrl = "http://www.ralvefen.com/api/location.ashx?&features=&lat=" + CurrentLocation.Latitude.ToString("R", CultureInfo.InvariantCulture) + "&long=" + CurrentLocation.Longitude.ToString("R", CultureInfo.InvariantCulture) + "&limit=20";

            lock(activeWebClients)
            {
                // Requests are matched by the full URL, so a fix at exactly the same coordinates
                // reuses the pending request.
                if (activeWebClients.Where(req => req.RequestUrl == ralvefenLocationUrl).Count() > 0)
                {
                    //Currently in the process of performing this query
                    return;
                }

                //Outstanding requests, but not for this location, so cancel
                if (activeWebClients.Count > 0)
                {
                    // Each cancelled client still raises DownloadStringCompleted with Cancelled
                    // set, and that handler removes it from the list.
                    foreach (var req in activeWebClients)
                    {
                        req.WebClient.CancelAsync();
                    }
                }
            }

            var ralvefenDataWebClient = new WebClient();
            ralvefenDataWebClient.DownloadStringCompleted +=
                new DownloadStringCompletedEventHandler(webClient_DownloadStringCompleted);

            // The request is added to the list before the download starts, so the completion
            // handler can always find and remove it.
            var newRequest = new RalvefenLocationApiRequest(ralvefenLocationUrl, ralvefenDataWebClient);
            lock (activeWebClients)
            {
                activeWebClients.Add(newRequest);
            }

            // The request object is passed as the user state so the completion handler gets back
            // this exact instance.
            ralvefenDataWebClient.DownloadStringAsync(new Uri(ralvefenLocationUrl), newRequest);
        }

        /// <summary>
        /// With 3, the first and second errors each retry, and the third error sets ErrorString and
        /// stops.
        /// </summary>
        static readonly int WEB_REQUEST_FAILURE_THRESHOLD = 3;

        void webClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Recovers the request object passed to DownloadStringAsync.
            var state = e.UserState as RalvefenLocationApiRequest;
            lock (activeWebClients)
            {
                activeWebClients.Remove(state);
            }

            // A cancelled request is not counted as a failure.
            if (e.Cancelled)
            {
                return;
            }

            if (e.Error != null)
            {
                WebRequestFailureCount++;
                RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_WARN,
                    "LocationsJsonDownloadError", String.Format("Error downloading JSON location data for URL {0}. Retry count: {1}. Error message {2}.", state.RequestUrl, WebRequestFailureCount, e.Error.ToString()));

                if (WebRequestFailureCount < WEB_REQUEST_FAILURE_THRESHOLD)
                {
                    // The retry rebuilds the URL from CurrentLocation as it is now, which may
                    // differ from the failed request's location.
                    LoadDataAsync();
                    return;
                }
                else
                {
                    ErrorString = "We can't connect to Ralvefen right now. \r\nCheck your cellular data or Wi-Fi connection.";

                    RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_ERROR,
                        "LocationsJsonDownloadErrorFinal", "Ralvefen Location JSON download threshold reached. Giving up. Error message " + e.Error.ToString());
                    // Resetting the count lets a later refresh get a full set of retries.
                    WebRequestFailureCount = 0;
                    return;
                }
            }

            var downloadResult = e.Result;

            var ralvefenLocations = JsonHelper.DeserializeArray<RalvefenLocationsStore>(downloadResult);
            // A new list is always a new reference, so the setter notifies even when the stores
            // are unchanged.
            RalvefenLocationsFromJson = new List<RalvefenLocationsStore>(ralvefenLocations);

            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO,
                "LocationsLoad", "Ralvefen locations successfully downloaded for url " + state.RequestUrl);
        }

        /// <summary>
        /// Pairs a URL with its WebClient so a pending request can be matched by URL and cancelled.
        /// </summary>
        private class RalvefenLocationApiRequest
        {
            public string RequestUrl { get; private set; }
            public WebClient WebClient { get; private set; }

            public RalvefenLocationApiRequest(string requestUrl, WebClient webClient)
            {
                RequestUrl = requestUrl;
                WebClient = webClient;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null handler.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
