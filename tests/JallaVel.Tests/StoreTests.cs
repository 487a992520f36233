/*
 * Tests loading the store list: ordering by distance from the device position, the two messages
 * shown when location is off or refused, and the retry path when downloads fail. Load sets the
 * watcher's position, starts a load, and polls IsDataLoaded. Tests that change the position,
 * permission, setting or proxy restore them in finally, because the view model and these statics
 * are shared by all tests.
 */
using System.Device.Location;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace JallaVel.Tests
{
    public class StoreTests : PhoneTest
    {
        static readonly GeoCoordinate Northgate = new GeoCoordinate(47.7060, -122.3250);

        /// <summary>
        /// Any later assert sees a finished load for the given position.
        /// </summary>
        static void Load(GeoCoordinate position)
        {
            GeoCoordinateWatcher.DevicePosition = position;
            App.LocationsViewModel.StartLoadLocationData();
            Phone.WaitUntil(() => App.LocationsViewModel.IsDataLoaded);
        }

        [Fact]
        public void EachRefreshListsTheStoresNearestThePhoneFirst()
        {
            int mark = Phone.Mark();
            try
            {
                Load(Phone.Downtown);
                var stores = App.LocationsViewModel.RalvefenLocations;
                // The services host returns these 12 stores.
                Assert.Equal(12, stores.Count);
                Assert.Equal("Harbor Steps", stores[0].Name);
                // Distances must already be in ascending order, which is the order sorting would
                // give.
                Assert.Equal(stores.Select(s => s.WalkInAddress.Distance).OrderBy(d => d), stores.Select(s => s.WalkInAddress.Distance));
                // Harbor Steps is expected about 400 to 500 metres from the Downtown point.
                Assert.InRange(stores[0].WalkInAddress.Distance, 400, 500);
                // CurrentLocation is the very object the watcher reports, not a copy.
                Assert.Same(App.LocationsViewModel.CurrentLocation, Phone.Downtown);
                Assert.False(App.LocationsViewModel.NoStoresFound);

                Load(Northgate);
                Assert.Equal("Northgate Commons", App.LocationsViewModel.RalvefenLocations[0].Name);
                // A successful load shows no message box.
                Assert.DoesNotContain("[MessageBox]", Phone.PrintedSince(mark));
            }
            finally
            {
                GeoCoordinateWatcher.DevicePosition = Phone.Downtown;
            }
        }

        [Fact]
        public void LocationRefusedOnThePhoneAsksToTurnItOn()
        {
            int mark = Phone.Mark();
            // The watcher then refuses access, as a phone with location turned off would.
            GeoCoordinateWatcher.DevicePermission = GeoPositionPermission.Denied;
            try
            {
                App.LocationsViewModel.StartLoadLocationData();
                Phone.WaitUntil(() => App.LocationsViewModel.IsDataLoaded);
            }
            finally
            {
                GeoCoordinateWatcher.DevicePermission = GeoPositionPermission.Granted;
            }
            Assert.Contains("[MessageBox] To display Ralvefen stores near you, we need to access your location. Please turn on location services in your phone settings", Phone.PrintedSince(mark));

            // Once permission is back, a normal load works again, so the refusal left no broken
            // state.
            Load(Phone.Downtown);
            Assert.NotEmpty(App.LocationsViewModel.RalvefenLocations);
        }

        [Fact]
        public void LocationDataSettingOffAsksToEnableItAndMakesNoRequest()
        {
            int mark = Phone.Mark();
            App.LocationsViewModel.Settings.LocationEnabled = false;
            try
            {
                App.LocationsViewModel.StartLoadLocationData();
                // No wait is needed: with the setting off, loading finishes at once without a
                // request.
                Assert.True(App.LocationsViewModel.IsDataLoaded);
            }
            finally
            {
                App.LocationsViewModel.Settings.LocationEnabled = true;
            }
            Assert.Contains("[MessageBox] In order to find Ralvefen stores near you, we need to know where you are. Please enable location data on the settings page.", Phone.PrintedSince(mark));
        }

        [Fact]
        public void ThirdFailedDownloadTellsTheUserAndEndsLoading()
        {
            int mark = Phone.Mark();
            var network = WebRequest.DefaultWebProxy;
            // Every request then goes through an unreachable local proxy, so each download fails.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            try
            {
                App.LocationsViewModel.StartLoadLocationData();
                Phone.WaitUntil(() => App.LocationsViewModel.IsDataLoaded);
            }
            finally
            {
                WebRequest.DefaultWebProxy = network;
            }
            var retries = new Regex(@"LocationsJsonDownloadError: .* Retry count: \d\.");
            // Three retry lines must appear before the final error is awaited.
            Phone.WaitUntil(() => retries.Matches(Phone.PrintedSince(mark)).Count >= 3);
            string printed = Phone.WaitForPrinted(mark, "LocationsJsonDownloadErrorFinal");
            // After the retries, the user is told exactly once.
            Assert.Single(Regex.Matches(printed, "We can't connect to Ralvefen right now"));
            // Exactly three retries: the final error stops further attempts.
            Assert.Equal(3, retries.Matches(printed).Count);

            Load(Phone.Downtown);
            Assert.NotEmpty(App.LocationsViewModel.RalvefenLocations);
        }
    }
}
