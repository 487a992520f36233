/*
 * Code-behind for the map page, which shares App.LocationsViewModel with the other pages. Its
 * Loaded handler sets the DataContext and adds the same tray progress indicator used on the main
 * page, bound to IsDataLoaded. The refresh handler restarts the location and store load, and each
 * navigation to the page is logged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Device.Location;
using RalvefenLocatorWebClient;
using Microsoft.Phone.Net.NetworkInformation;
using System.Windows.Data;

namespace JallaVel
{
    public partial class MapPage : PhoneApplicationPage
    {
        public MapPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "NavigateMapPage", "");
        }

        void SetupProgressIndicator()
        {
            // Skips setup when an indicator is already present, so the binding is created once.
            var indicator = SystemTray.ProgressIndicator;
            if (indicator != null)
            {
                return;
            }

            indicator = new ProgressIndicator();
            indicator.IsIndeterminate = true;
            SystemTray.SetProgressIndicator(this, indicator);
            // Without an explicit Source, this binding reads IsDataLoaded from the DataContext set
            // in PhoneApplicationPage_Loaded.
            var visBinding = new Binding("IsDataLoaded") { Converter = new ReverseBoolConverter() };
            BindingOperations.SetBinding(indicator, ProgressIndicator.IsVisibleProperty, visBinding);
        }

        private void Refresh_Click(object sender, EventArgs e)
        {
            App.LocationsViewModel.StartLoadLocationData();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The DataContext is set before the indicator so its binding has the view model to
            // resolve against.
            DataContext = App.LocationsViewModel;

            SetupProgressIndicator();

        }
    }
}
