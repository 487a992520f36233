/*
 * Checks that a fresh process, resumed with no store data loaded, starts loading it when
 * activated. The process gets its own GeoCoordinateWatcher position and App, and is then driven
 * only by its Activated event.
 */
using System.Collections;
using System.Device.Location;
using Xunit;

namespace JallaVel.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void ResumingInANewProcessWithNoStoresLoadedLoadsThem()
        {
            var process = new NextProcess();
            // The position is set on that process's own watcher, and it needs a GeoCoordinate of
            // that context's type.
            process.Type("System.Device.Location.GeoCoordinateWatcher").GetProperty("DevicePosition")
                .SetValue(null, System.Activator.CreateInstance(process.Type("System.Device.Location.GeoCoordinate"), Phone.Downtown.Latitude, Phone.Downtown.Longitude));
            dynamic app = System.Activator.CreateInstance(process.Type("JallaVel.App"));
            dynamic viewModel = process.Static("JallaVel.App", "LocationsViewModel");
            Assert.False(viewModel.IsDataLoaded);

            ((dynamic)process.Static("Microsoft.Phone.Shell.PhoneApplicationService", "Current")).RaiseActivated();

            // Only activation has happened, so this wait shows that the activation handler starts
            // the load.
            Phone.WaitUntil(() => viewModel.IsDataLoaded);
            Assert.NotEmpty((IEnumerable)viewModel.RalvefenLocations);
        }
    }
}
