/*
 * A saved card holds a name, a number and a default flag, each raising PropertyChanged when it
 * changes, plus a fixed random id. It also holds an optional image path in the app's isolated
 * storage, which DeleteCardImage removes.
 */
using System;
using System.ComponentModel;
using System.IO.IsolatedStorage;

namespace RalvefenLocatorWebClient
{
    public class RalvefenCard :INotifyPropertyChanged
    {
        /// <summary>
        /// Each new card gets a fresh Guid, and the private setter keeps it from changing
        /// afterwards.
        /// </summary>
        public RalvefenCard()
        {
            CardId = Guid.NewGuid();
        }

        public string _name;
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                // Assigning the same value again raises no event, so bindings are not refreshed
                // needlessly.
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public string _cardNumber;
        public string CardNumber
        {
            get
            {
                return _cardNumber;
            }
            set
            {
                if (_cardNumber != value)
                {
                    _cardNumber = value;
                    NotifyPropertyChanged("CardNumber");
                }
            }
        }

        public bool _isDefault;
        public bool IsDefault
        {
            get
            {
                return _isDefault;
            }
            set
            {
                if (_isDefault != value)
                {
                    _isDefault = value;
                    NotifyPropertyChanged("IsDefault");
                }
            }
        }

        public Uri ImageUrl { get; set; }

        /// <summary>
        /// Treats the Uri's text as an isolated-storage path; a null Uri or a missing file makes
        /// this a no-op.
        /// </summary>
        public void DeleteCardImage()
        {
            if (ImageUrl == null)
            {
                return;
            }
            string isoFilePath = ImageUrl.ToString();
            using (IsolatedStorageFile myFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (myFile.FileExists(isoFilePath))
                {
                    myFile.DeleteFile(isoFilePath);
                }
            }
        }

        public Guid CardId { get; private set; }

        public override string ToString()
        {
            // A null name or number shows as empty text in the concatenation.
            return "Name: " + Name + " Number: " + CardNumber;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
