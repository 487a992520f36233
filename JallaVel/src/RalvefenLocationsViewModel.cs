/*
 * View model for the store-finder and card screens. Location and store loading are handed to a
 * LocationAndDownloadManager. StartLoadLocationData first checks the LocationEnabled setting and
 * then starts the manager's async fetch. The manager's PropertyChanged notices flow back through
 * one handler: the current position is mirrored, and downloaded stores are copied into
 * RalvefenLocations. Errors are shown in a message box. IsDataLoaded goes false when a load starts
 * and true after results arrive, after an error, or when location is disabled. The same class
 * checks, defaults and removes cards kept in AppSettings, and navigates the phone frame to the
 * app's pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Device.Location;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using JallaVel;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public class RalvefenLocationsViewModel : INotifyPropertyChanged
    {
        public RalvefenLocationsViewModel()
        {
            // Starts as not loaded, with an empty collection that bindings can use before any data
            // arrives.
            this.IsDataLoaded = false;
            this.RalvefenLocations = new System.Collections.ObjectModel.ObservableCollection<RalvefenLocationsStore>();
            this.locationAndDownloadManager.PropertyChanged += this.locationAndDownloadManager_PropertyChanged;
        }

        /// <summary>
        /// Source of position and downloaded store data; its PropertyChanged notices drive the
        /// updates in the handler below.
        /// </summary>
        private LocationAndDownloadManager locationAndDownloadManager = new LocationAndDownloadManager();

        private AppSettings _settings = new AppSettings();

        public virtual void StartLoadLocationData()
        {
            // With location disabled no download starts, and IsDataLoaded is still set true so
            // loading counts as finished.
            if (!Settings.LocationEnabled)
            {
                System.Windows.MessageBox.Show("In order to find Ralvefen stores near you, we need to know where you are. Please enable location data on the settings page.");
                IsDataLoaded = true;
                return;
            }

            // Reset to false before starting, so a result or an error can set it back to true and
            // raise a change.
            IsDataLoaded = false;
            this.locationAndDownloadManager.StartGetDataAsync();
        }

        private void locationAndDownloadManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentLocation")
            {
                this.CurrentLocation = this.locationAndDownloadManager.CurrentLocation;
            }
            else if (e.PropertyName == "RalvefenLocationsFromJson")
            {
                this.UpdateRalvefenLocationsFromLocationManager();
            }
            else if (e.PropertyName == "ErrorString" && !string.IsNullOrWhiteSpace(this.locationAndDownloadManager.ErrorString))
            {
                // The condition above ignores an empty or whitespace ErrorString. After a real
                // error is shown, it is cleared on the manager.
                this.DisplayErrorMessage(this.locationAndDownloadManager.ErrorString);
                this.locationAndDownloadManager.ClearErrorString();
            }
        }

        private void DisplayErrorMessage(string errorString)
        {
            System.Windows.MessageBox.Show(errorString);
            // An error also ends loading, so IsDataLoaded does not stay false after a failed
            // download.
            this.IsDataLoaded = true;
        }

        private void UpdateRalvefenLocationsFromLocationManager()
        {
            // The collection is cleared and refilled rather than replaced, so bindings to this
            // same instance see the new stores.
            this.RalvefenLocations.Clear();
            foreach (var ralvefenLocation in this.locationAndDownloadManager.RalvefenLocationsFromJson)
            {
                this.RalvefenLocations.Add(ralvefenLocation);
            }

            // For example, an empty result gives Count 0, so NoStoresFound becomes true before
            // loading is marked done.
            this.NoStoresFound = this.RalvefenLocations.Count <= 0;

            this.IsDataLoaded = true;
        }

        private bool _isDataLoaded = false;
        public bool IsDataLoaded
        {
            get
            {
                return this._isDataLoaded;
            }

            private set
            {
                if (value != this._isDataLoaded)
                {
                    this._isDataLoaded = value;
                    this.NotifyPropertyChanged("IsDataLoaded");
                }
            }
        }

        private bool _noStoresFound;
        public bool NoStoresFound
        {
            get
            {
                return this._noStoresFound;
            }

            private set
            {
                if (value != this._noStoresFound)
                {
                    this._noStoresFound = value;
                    this.NotifyPropertyChanged("NoStoresFound");
                }
            }
        }

        private GeoCoordinate _curentLocation;
        public GeoCoordinate CurrentLocation
        {
            get
            {
                return this._curentLocation;
            }

            set
            {
                if (value != this._curentLocation)
                {
                    this._curentLocation = value;
                    this.NotifyPropertyChanged("CurrentLocation");
                }
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<RalvefenLocationsStore> RalvefenLocations { get; private set; }

        public RalvefenCard DefaultCard
        {
            get
            {
                // Returns the first card flagged IsDefault, or null when there are no cards or
                // none is flagged.
                if (Settings.RalvefenCards != null && Settings.RalvefenCards.Count > 0)
                {
                    var defaultCards = Settings.RalvefenCards.Where(c => c.IsDefault);
                    return defaultCards.FirstOrDefault();
                }
                return null;
            }
        }

        public void ValidateDefaultCards()
        {
            if (Settings.RalvefenCards != null && Settings.RalvefenCards.Count > 0)
            {
                var defaultCards = Settings.RalvefenCards.Where(c => c.IsDefault);
                // Zero defaults and several defaults both trigger a reset. With three cards of
                // which two are default, SetDefaultCard(first) clears both flags and flags the
                // first card.
                if (defaultCards.Count() != 1)
                {
                    this.SetDefaultCard(Settings.RalvefenCards.FirstOrDefault());
                }
            }
        }

        public IList<string> ValidateCard(RalvefenCard card, string newCardName, string newCardNumber)
        {
            // Every failed check adds its message, so one input can yield several; an empty list
            // means the input passes.
            var errors = new List<string>();

            // c != card excludes the card being edited, so saving it with its own unchanged number
            // or name is not a duplicate.
            var cardsWithSameNumber = Settings.RalvefenCards.Where(c => c.CardNumber == newCardNumber && c != card);
            if (cardsWithSameNumber.Count() > 0)
            {
                errors.Add("A card with this number already exists.");
            }

            if (string.IsNullOrWhiteSpace(newCardName))
            {
                errors.Add("Please specify a card name.");
            }
            var cardsWithSameName = Settings.RalvefenCards.Where(c => c.Name == newCardName && c != card);
            if (cardsWithSameName.Count() > 0)
            {
                errors.Add("A card with this name already exists.");
            }

            if (string.IsNullOrWhiteSpace(newCardNumber))
            {
                errors.Add("Please input a card number. Ex: 1234567890123456");
            }

            // Length must be 10 to 20 characters inclusive. An empty number fails both this and
            // the check above, which gives two messages.
            if (newCardNumber.Length < 10 ||
                newCardNumber.Length > 20)
            {
                errors.Add("Please input a valid card number. Ex: 1234567890123456");
            }

            return errors;
        }

        public void SetDefaultCard(RalvefenCard card)
        {
            // Does nothing for null or for a card that is not in the stored list.
            if (card == null) return;

            if (!Settings.RalvefenCards.Contains(card))
                return;

            var defaultCards = Settings.RalvefenCards.Where(c => c.IsDefault);
            // When the card is already the only default, nothing changes and nothing is saved.
            if (defaultCards.Count() == 1 && defaultCards.FirstOrDefault() == card)
                return;

            // Every flagged card is cleared before the chosen one is set, which leaves exactly one
            // default.
            foreach (var defaultCard in defaultCards)
            {
                defaultCard.IsDefault = false;
            }
            card.IsDefault = true;

            // Saves through the app-wide view model's settings, not through this instance's
            // Settings property.
            App.LocationsViewModel.Settings.Save();
        }

        public void RemoveCard(RalvefenCard card)
        {
            // The card's image is deleted first, then the card is removed. The defaults are
            // re-checked in case the removed card held the flag, and only then are the settings
            // saved.
            card.DeleteCardImage();
            App.LocationsViewModel.Settings.RalvefenCards.Remove(card);
            App.LocationsViewModel.ValidateDefaultCards();
            App.LocationsViewModel.Settings.Save();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void NavigateToStoreDetailsPage(RalvefenLocationsStore store)
        {
            // The store is put into the phone application state under SelectedStore before
            // navigating, so the details page can read it from there.
            PhoneApplicationService.Current.State["SelectedStore"] = store;
            (System.Windows.Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new System.Uri("/StoreDetailsPage.xaml", UriKind.Relative));
        }

        public void NavigateToMapPage()
        {
            (System.Windows.Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new System.Uri("/MapPage.xaml", UriKind.Relative));
        }

        public void NavigateToAboutPage()
        {
            (System.Windows.Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new System.Uri("/YourLastAboutDialog;component/AboutPage.xaml", UriKind.Relative));
        }

        public void NavigateToSettingsPage()
        {
            (System.Windows.Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new System.Uri("/SettingsPage.xaml", UriKind.Relative));
        }

        public void NavigateToCardsListPage()
        {
            (System.Windows.Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new System.Uri("/RalvefenCardsList.xaml", UriKind.Relative));
        }

        public void NavigateToEditRalvefenCardPage()
        {
            (System.Windows.Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new System.Uri("/EditRalvefenCard.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Passes the number to the edit page as the cardNumber query parameter; the overload
        /// without it opens the page with no number.
        /// </summary>
        public void NavigateToEditRalvefenCardPage(string cardNumber)
        {
            (System.Windows.Application.Current.RootVisual as PhoneApplicationFrame).Navigate(new System.Uri("/EditRalvefenCard.xaml?cardNumber=" + cardNumber, UriKind.Relative));
        }

        public AppSettings Settings
        {
            get
            {
                return this._settings;
            }
        }
    }
}
