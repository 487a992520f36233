/*
 * Keeps the app's user settings (whether location use is on, whether distances are in kilometers,
 * and the list of Ralvefen cards) in isolated-storage application settings. It exposes them as
 * change-notifying properties. Each property reads its stored value once on first get and caches
 * it in a backing field. Each setter writes through AddOrUpdateValue, then calls Save and raises
 * PropertyChanged only when the store reports a change. Every touch of the settings store is
 * wrapped in the same shared lock object. In the designer the store is never opened and sample
 * values are used instead.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public class AppSettings : INotifyPropertyChanged
    {
        #region Setting Constants
        /// <summary>
        /// Each setting lives under a key string, and its paired constant is used when the key is
        /// missing, so location starts enabled and kilometers start disabled.
        /// </summary>
        const string LocationEnabledKeyName = "LocationEnabledSetting";
        const bool LocationEnabledSettingDefault = true;

        const string DistanceUnitKilometersEnabledKeyName = "DistanceUnitKilometersEnabledSetting";
        const bool DistanceUnitKilometersEnabledDefault = false;

        const string RalvefenCardsKeyName = "RalvefenCards";
        /// <summary>
        /// A single empty collection instance; the RalvefenCards getter compares against this exact
        /// reference to tell that nothing was stored yet.
        /// </summary>
        private readonly ObservableCollection<RalvefenCard> RalvefenCardsDefault = new ObservableCollection<RalvefenCard>();
        #endregion

        // Our isolated storage settings
        IsolatedStorageSettings settings;

        /// <summary>
        /// Constructor that gets the application settings.
        /// </summary>
        public AppSettings()
        {
            // Get the settings for this application.
            if (DesignerProperties.IsInDesignTool)
            {
                // In the designer the backing fields are filled up front, so the getters return
                // these samples without reading storage, and settings stays null.
                _locationEnabled = true;
                _distanceUnitKilometersEnabled = false;
                _ralvefenCards = new ObservableCollection<RalvefenCard>();
                _ralvefenCards.Add(new RalvefenCard { CardNumber = "1234567890123456", Name = "Default card", IsDefault = true });
                _ralvefenCards.Add(new RalvefenCard { CardNumber = "1234567890123456", Name = "card 2" });
                _ralvefenCards.Add(new RalvefenCard { CardNumber = "1234567890123456", Name = "card 3" });
            }
            else
            {
                lock (IsolatedStorageLock.ISOLATED_STORAGE_SETTINGS_LOCK)
                {
                    // Outside the designer nothing is read yet; each property loads its value on
                    // its first get.
                    settings = IsolatedStorageSettings.ApplicationSettings;
                }
            }
        }

        /// <summary>
        /// Update a setting value for our application. If the setting does not
        /// exist, then add the setting.
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="value"></param>
        /// <returns>True if the value is changed, false if not.</returns>
        public bool AddOrUpdateValue(string Key, object value)
        {
            // Stays false only when the key exists and the != test finds the stored object equal;
            // a missing key is always added. Nothing reaches disk until Save.
            bool valueChanged = false;
            lock (IsolatedStorageLock.ISOLATED_STORAGE_SETTINGS_LOCK)
            {
                // If the key exists
                if (settings.Contains(Key))
                {
                    // If the value has changed
                    if (settings[Key] != value)
                    {
                        // Store the new value
                        settings[Key] = value;
                        valueChanged = true;
                    }
                }
                // Otherwise create the key.
                else
                {
                    settings.Add(Key, value);
                    valueChanged = true;
                }
            }
            return valueChanged;
        }

        /// <summary>
        /// Get the current value of the setting, or if it is not found, set the 
        /// setting to the default setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="Key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public T GetValueOrDefault<T>(string Key, T defaultValue)
        {
            T value;

            lock (IsolatedStorageLock.ISOLATED_STORAGE_SETTINGS_LOCK)
            {
                // If the key exists, retrieve the value.
                if (settings.Contains(Key))
                {
                    // The stored object is cast to T, so a value stored under another type makes
                    // the cast throw. A missing key returns defaultValue without storing it.
                    value = (T)settings[Key];
                }
                // Otherwise, use the default value.
                else
                {
                    value = defaultValue;
                }
            }

            return value;
        }

        /// <summary>
        /// Save the settings.
        /// </summary>
        public void Save()
        {
            lock (IsolatedStorageLock.ISOLATED_STORAGE_SETTINGS_LOCK)
            {
                // Writes the whole settings store, so pending changes under every key are written
                // together.
                settings.Save();
            }
        }

        /// <summary>
        /// Null means not read yet; the first get fills it from storage and later gets use the
        /// cached value.
        /// </summary>
        private bool? _locationEnabled = null;

        public bool LocationEnabled
        {
            get
            {
                if (!_locationEnabled.HasValue)
                {
                    _locationEnabled = GetValueOrDefault<bool>(LocationEnabledKeyName, LocationEnabledSettingDefault);
                }

                return _locationEnabled.Value;
            }

            set
            {
                // Skips storage when the cached value already matches; before the first get the
                // cache is empty, so the write path runs.
                if (_locationEnabled.HasValue && _locationEnabled.Value == value)
                    return;

                // The cache update, disk write and change notice happen only when AddOrUpdateValue
                // reports a change.
                if (this.AddOrUpdateValue(LocationEnabledKeyName, value))
                {
                    _locationEnabled = value;
                    Save();
                    NotifyPropertyChanged("LocationEnabled");
                }
            }
        }

        private bool? _distanceUnitKilometersEnabled = null;

        public bool DistanceUnitKilometersEnabled
        {
            get
            {
                if (!_distanceUnitKilometersEnabled.HasValue)
                {
                    _distanceUnitKilometersEnabled = GetValueOrDefault<bool>(DistanceUnitKilometersEnabledKeyName, DistanceUnitKilometersEnabledDefault);
                }

                return _distanceUnitKilometersEnabled.Value;
            }

            set
            {
                if (_distanceUnitKilometersEnabled.HasValue && _distanceUnitKilometersEnabled.Value == value)
                    return;

                if (this.AddOrUpdateValue(DistanceUnitKilometersEnabledKeyName, value))
                {
                    _distanceUnitKilometersEnabled = value;
                    Save();
                    NotifyPropertyChanged("DistanceUnitKilometersEnabled");
                }
            }
        }

        private ObservableCollection<RalvefenCard> _ralvefenCards = null;

        public ObservableCollection<RalvefenCard> RalvefenCards
        {
            get
            {
                if (_ralvefenCards == null)
                {
                    _ralvefenCards = GetValueOrDefault<ObservableCollection<RalvefenCard>>(RalvefenCardsKeyName, RalvefenCardsDefault);
                    // Reference equality with the default instance means the key was missing. The
                    // empty collection is then put into the settings so cards added to it later
                    // belong to the stored value, although disk is written only at the next Save.
                    if (_ralvefenCards == RalvefenCardsDefault)
                    {
                        this.AddOrUpdateValue(RalvefenCardsKeyName, _ralvefenCards);
                    }
                }

                return _ralvefenCards;
            }

            set
            {
                // Unlike the bool setters, this setter does not check against the cached
                // collection. The notification name is the key constant, which reads the same as
                // the property name.
                if (this.AddOrUpdateValue(RalvefenCardsKeyName, value))
                {
                    _ralvefenCards = value;
                    Save();
                    NotifyPropertyChanged(RalvefenCardsKeyName);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            // Copying the handler to a local means a subscriber removed between the null check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
