using System.Collections.Generic;
using System.ComponentModel;
using System.Device.Location;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Phone.Controls.Maps;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public partial class RalvefenMap : UserControl
    {
        /// <summary>
        /// Registers Pushpin with the toolkit's tilt effect so tapped pins give the same press
        /// feedback as other tiltable items; the registration is static and is repeated for every
        /// instance created.
        /// </summary>
        public RalvefenMap()
        {
            InitializeComponent();
            Microsoft.Phone.Controls.TiltEffect.TiltableItems.Add(typeof(Pushpin));
        }

        /// <summary>
        /// Guards against Loaded firing more than once, which would subscribe the handler twice and
        /// restart loading.
        /// </summary>
        private bool isLoaded = false;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isLoaded)
            {
                isLoaded = true;
                var viewModel = App.LocationsViewModel;
                if (viewModel != null)
                {
                    this.DataContext = viewModel;
                    // Removed on Unloaded, so the view model does not keep this control reachable
                    // after it leaves the screen.
                    viewModel.PropertyChanged += this.viewModel_PropertyChanged;

                    if (!viewModel.IsDataLoaded)
                    {
                        // Loading only when data is absent keeps a return to this control from
                        // refetching; the result arrives later through the IsDataLoaded change.
                        viewModel.StartLoadLocationData();
                    }

                    UpdateView();
                }
            }
            else
            {
                // Back on screen: subscribed again after Unloaded released it, and never twice.
                App.LocationsViewModel.PropertyChanged -= this.viewModel_PropertyChanged;
                App.LocationsViewModel.PropertyChanged += this.viewModel_PropertyChanged;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            App.LocationsViewModel.PropertyChanged -= this.viewModel_PropertyChanged;
        }
        /// <summary>
        /// Assumes DataContext is still the RalvefenLocationsViewModel set at load; any other
        /// context makes viewModel null and the branches below throw.
        /// </summary>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = this.DataContext as RalvefenLocationsViewModel;
            if (e.PropertyName == "CurrentLocation")
            {
                // Keeps the current zoom so a moving position only pans the map.
                this.map1.SetView(viewModel.CurrentLocation, this.map1.ZoomLevel);
            }
            else if (e.PropertyName == "IsDataLoaded")
            {
                SetViewToBoundTopLocations();
            }
        }

        /// <summary>
        /// Frames the five nearest stores plus the user's position, centred on their box, or falls
        /// back to the user at zoom 13 when there are no stores.
        /// </summary>
        private void SetViewToBoundTopLocations()
        {
            var viewModel = this.DataContext as RalvefenLocationsViewModel;

            if (viewModel.RalvefenLocations.Count > 0)
            {
                // Fewer than five stores is fine; Take returns what exists.
                List<RalvefenLocationsStore> nearest5 = viewModel.RalvefenLocations.OrderBy(s => s.WalkInAddress.Distance).Take(5).ToList();
                List<GeoCoordinate> topLocations = nearest5.Select(s => s.GeoCoordinatePosition).ToList();

                //adding current location to bounding box for now
                topLocations.Add(viewModel.CurrentLocation);

                // The user's position is in the list, so the box always covers the user even if
                // every store lies on one side.
                double maxLat = topLocations.Max(s => s.Latitude);
                double minLat = topLocations.Min(s => s.Latitude);
                double maxLong = topLocations.Max(s => s.Longitude);
                double minLong = topLocations.Min(s => s.Longitude);

                // Padding in degrees so a single store at the user's own position still gives a
                // non-zero box. Example: all points equal gives a 0.0005 by 0.0005 degree view.
                double buffer = 0.0005;

                var width = (maxLong - minLong + buffer);
                var height = (maxLat - minLat + buffer);

                // Centred on the box midpoint, so the full spans cover stores that all lie on one
                // side of the user.
                this.map1.SetView(new LocationRect(new GeoCoordinate((maxLat + minLat) / 2, (maxLong + minLong) / 2), width, height));
            }
            else
            {
                if (viewModel.CurrentLocation != null)
                {
                    this.map1.SetView(viewModel.CurrentLocation, 13);
                }
            }
        }

        private void UpdateView()
        {
            var viewModel = this.DataContext as RalvefenLocationsViewModel;
            // Unlike SetViewToBoundTopLocations, this checks the collection for null before
            // counting.
            if ((viewModel.RalvefenLocations != null) && (viewModel.RalvefenLocations.Count > 0))
            {
                SetViewToBoundTopLocations();
            }
            else
            {
                if (viewModel.CurrentLocation != null)
                {
                    double zoom = this.map1.ZoomLevel;
                    // Below zoom 8 the map is showing a region too wide to be useful, so jump to
                    // street-level zoom 13; otherwise keep the user's zoom.
                    if (zoom < 8)
                    {
                        zoom = 13;
                    }
                    this.map1.SetView(viewModel.CurrentLocation, zoom);
                }
            }
        }

        private void RalvefenLocationPushpin_Tap(object sender, GestureEventArgs e)
        {
            Pushpin p = sender as Pushpin;
            // The pin is hosted in a ContentPresenter generated by the items control; raising that
            // presenter's z-index, not the pin's, brings the tapped pin above its neighbours.
            ContentPresenter cp = p.FindVisualParent<ContentPresenter>();
            Canvas.SetZIndex(cp, 99);
            var store = p.DataContext as RalvefenLocationsStore;
            App.LocationsViewModel.NavigateToStoreDetailsPage(store);
        }
    }

    public static class FindVisualParentExtension
    {
        /// <summary>
        /// Walks up the visual tree from the parent of obj, so obj itself is never returned;
        /// returns null when no ancestor is of type T.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject obj)
            where T : DependencyObject
        {
            var current = VisualTreeHelper.GetParent(obj);
            while (current != null)
            {
                T returnObj = current as T;
                if (returnObj != null)
                {
                    return returnObj;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            return null;
        }
    }
}
