/*
 * Code-behind for the main pivot page, bound to the shared App.LocationsViewModel. On each Loaded
 * it subscribes to view-model changes, starts the location load if data is not loaded, and adds a
 * progress indicator. Changes to CurrentLocation move the ad control's location. The selected
 * pivot item is kept in the page State across navigations. On a fresh entry, the second pivot item
 * opens when saved cards exist.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Advertising;
using System.Device.Location;

namespace JallaVel
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
            // Setting the DataContext here means the progress binding made in
            // SetupProgressIndicator resolves against the view model.
            DataContext = App.LocationsViewModel;

            Loaded += MainPage_Loaded;
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded runs again on each return to this page, so the handler is removed before it
            // is added and is never held twice.
            App.LocationsViewModel.PropertyChanged -= LocationsViewModel_PropertyChanged;
            App.LocationsViewModel.PropertyChanged += LocationsViewModel_PropertyChanged;

            if (!App.LocationsViewModel.IsDataLoaded)
            {
                App.LocationsViewModel.StartLoadLocationData();
            }

            SetupProgressIndicator();

            // Passes any previously recorded exception to LittleWatson on each load of the page.
            LittleWatson.SendPreviousExceptionToLogEndpoint();

        }

        void LocationsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentLocation")
            {
                SetAdControlLocation();
            }
        }

        public void SetAdControlLocation()
        {
            // Only CurrentLocation changes reach this method, through
            // LocationsViewModel_PropertyChanged.
            var location = App.LocationsViewModel.CurrentLocation;
            if (App.LocationsViewModel != null && location != null)
            {
                adControl1.Latitude = location.Latitude;
                adControl1.Longitude = location.Longitude;
                adControl1.CountryOrRegion = "US";
            }
        }

        void SetupProgressIndicator()
        {
            // An indicator already in the tray is left alone, so the binding is made only once.
            var indicator = SystemTray.ProgressIndicator;
            if (indicator != null)
            {
                return;
            }

            indicator = new ProgressIndicator();
            indicator.IsIndeterminate = true;
            SystemTray.SetProgressIndicator(this, indicator);
            // The binding has no Source, so "IsDataLoaded" is read from the page's DataContext.
            var visBinding = new Binding("IsDataLoaded") { Converter = new ReverseBoolConverter() };
            BindingOperations.SetBinding(indicator, ProgressIndicator.IsVisibleProperty, visBinding);
        }

        private void adControl1_ErrorOccurred(object sender, AdErrorEventArgs e)
        {
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Save the index of the current visible list to the PhoneApplicationPage.State dictionary.
            if (e.NavigationMode != NavigationMode.Back)
            {
                State["currentPivotIndex"] = contentPivot.SelectedIndex;
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            //Get the index of the list that was visible the last time the application was active
            if (State.Count > 0)
            {
                object currentPivotIndex;
                if (State.TryGetValue("currentPivotIndex", out currentPivotIndex))
                {
                    // Index 0 is the default selection, so it is skipped. The upper bound guards
                    // against a pivot with fewer items, for example with 2 items only 1 is
                    // applied.
                    int index = (int)currentPivotIndex;
                    if (index > 0 && index < contentPivot.Items.Count &&
                        index != contentPivot.SelectedIndex)
                    {
                        contentPivot.SelectedIndex = index;
                    }
                }
            } 
            else
            {
                //If we're entering the app and we have a loyalty card, show the second pivot item
                if (App.LocationsViewModel.Settings.RalvefenCards.Count > 0)
                {
                    contentPivot.SelectedIndex = 1;
                }
            }

        }
    }
}
