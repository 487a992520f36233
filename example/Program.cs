// The phone's part in a run of JallaVel: the device is at the position given (latitude longitude),
// the phone starts the app and opens its start page, whose Loaded handler loads the stores and
// sends the report of an earlier crash; then each store is printed through the app's converters.
using System;
using System.ComponentModel;
using System.Device.Location;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using JallaVel;
using Microsoft.Phone.Shell;

GeoCoordinateWatcher.DevicePosition = new GeoCoordinate(double.Parse(args[0], CultureInfo.InvariantCulture), double.Parse(args[1], CultureInfo.InvariantCulture));

var app = new App();
PhoneApplicationService.Current.RaiseLaunching();
var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
app.RootFrame.Navigate(new Uri("/" + manifest.Descendants("DefaultTask").Single().Attribute("NavigationPage").Value, UriKind.Relative));

var loaded = new ManualResetEventSlim();
App.LocationsViewModel.PropertyChanged += (sender, e) =>
{
    if (e.PropertyName == "IsDataLoaded" && App.LocationsViewModel.IsDataLoaded)
        loaded.Set();
};
if (!App.LocationsViewModel.IsDataLoaded)
    App.LocationsViewModel.StartLoadLocationData();
LittleWatson.SendPreviousExceptionToLogEndpoint();
if (!loaded.Wait(TimeSpan.FromSeconds(60)))
    throw new TimeoutException("The stores did not load.");

var distance = new DistanceToStoreConverter();
var unit = new DistanceToStoreUnitLabelConverter();
var hours = new FriendlyHoursConverter();
foreach (var store in App.LocationsViewModel.RalvefenLocations)
{
    Console.WriteLine("{0,-28} {1,5}{2}  {3,-22} {4}", store.Name,
        distance.Convert(store.WalkInAddress, typeof(string), null, CultureInfo.CurrentCulture),
        unit.Convert(store.WalkInAddress, typeof(string), null, CultureInfo.CurrentCulture),
        hours.Convert(store.TodaysHours, typeof(string), null, CultureInfo.CurrentCulture),
        store.IsOpen ? "open" : "closed");
}
