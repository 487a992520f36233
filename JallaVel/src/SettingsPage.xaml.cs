/*
 * Code-behind for the settings page. It listens for Settings changes only while the page is shown:
 * it subscribes in OnNavigatedTo and unsubscribes in OnNavigatedFrom, so one handler is attached
 * per visit. It warns when location is switched off, reloads the store data when the distance unit
 * changes, and logs both setting values on leaving.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Notification;
using Microsoft.Phone.Shell;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "NavigateSettingsPage", "");
            // This is paired with the removal in OnNavigatedFrom, so repeat visits do not attach
            // the handler more than once.
            App.LocationsViewModel.Settings.PropertyChanged += Settings_PropertyChanged;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
           
            // Removing the handler here stops setting changes made elsewhere from showing this
            // page's message box.
            App.LocationsViewModel.Settings.PropertyChanged -= Settings_PropertyChanged;
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "NavigateFromSettings",
                String.Format("KilometersEnabled: {0}; Location Data {1}", App.LocationsViewModel.Settings.DistanceUnitKilometersEnabled, App.LocationsViewModel.Settings.LocationEnabled));
        }

        void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LocationEnabled")
            {
                // The warning appears only when location is turned off, not when it is turned back
                // on.
                if (!App.LocationsViewModel.Settings.LocationEnabled)
                {
                    MessageBox.Show("In order to find Ralvefen stores near you, we need to know where you are. This app will not function without location data. Please enable Location Data below.");
                }
            }
            else if (e.PropertyName == "DistanceUnitKilometersEnabled")
            {
                // A new load is started when the distance unit changes.
                App.LocationsViewModel.StartLoadLocationData();
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = App.LocationsViewModel;
        }
    }
}
