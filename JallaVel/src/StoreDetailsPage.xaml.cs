/*
 * Page that shows one store, taken from the "SelectedStore" entry of the application's transient
 * state each time it is navigated to. The store becomes the DataContext, the ad control is moved
 * to the store's coordinates, and taps on directions, phone and address log an info entry and then
 * hand off to the store's own launch methods.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Runtime.Serialization.Json;
using Microsoft.Phone.Tasks;
using System.Windows.Input;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public partial class StoreDetailsPage : PhoneApplicationPage
    {
        public StoreDetailsPage()
        {
            InitializeComponent();

            // Add tilt effect to Content
            // PhoneApplicationFrame must be references here. TiltableItems is a static field, and if we don't add these here it will add these to every TiltEffect page.
            TiltEffect.TiltableItems.Add(typeof(ContentPresenter));
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // With no such entry the page keeps whatever DataContext it already had.
            if (PhoneApplicationService.Current.State.ContainsKey("SelectedStore"))
            {
                // The store is fetched by key, so the page that navigates here must put it under
                // "SelectedStore" first.
                RalvefenLocationsStore store = PhoneApplicationService.Current.State["SelectedStore"] as RalvefenLocationsStore;
                DataContext = store;
                RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "NavigateStoreDetails", "Store: " + store.ToString());
                // Runs after DataContext is set because it reads the store back from there.
                SetAdControlLocation();
            }
        }

        public void SetAdControlLocation()
        {
            RalvefenLocationsStore store = DataContext as RalvefenLocationsStore;
            // Without a coordinate the ad control keeps its previous location.
            if (store != null && store.GeoCoordinatePosition != null)
            {
                this.adControl1.Latitude = store.GeoCoordinatePosition.Latitude;
                this.adControl1.Longitude = store.GeoCoordinatePosition.Longitude;
            }
        }

        private void Directions_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            RalvefenLocationsStore store = DataContext as RalvefenLocationsStore;
            // The store text is built now, on the UI thread; only the sending runs in the
            // background.
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "StoreDetailsPageDirectionTap", "Store: " + store.ToString());
            store.LaunchDirections();
        }

        private void Phone_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            RalvefenLocationsStore store = DataContext as RalvefenLocationsStore;
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "StoreDetailsPageCallTap", "Store: " + store.ToString());
            store.LaunchPhone();
        }

        private void Address_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            RalvefenLocationsStore store = DataContext as RalvefenLocationsStore;
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "StoreDetailsPageMapTap", "Store: " + store.ToString());
            store.LaunchMapToAddress();
        }
    }
}
