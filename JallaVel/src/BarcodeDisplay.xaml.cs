/*
 * Shows the default card's barcode image, read from isolated storage, and keeps it current while
 * the control is loaded. Loading subscribes to the settings' card collection, so every change
 * reruns LoadImageFromIsolatedStorage, and a file that cannot be read is rebuilt through
 * BarcodeGenerator.SaveBarcode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using MessagingToolkit.Barcode;
using System.Collections.Specialized;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public partial class BarcodeDisplay
    {
        public BarcodeDisplay()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            App.LocationsViewModel.Settings.RalvefenCards.CollectionChanged += RalvefenCards_CollectionChanged;
            // Deferred through the dispatcher so the image loads after the Loaded handler has
            // returned, not inside it.
            Dispatcher.BeginInvoke(LoadImageFromIsolatedStorage);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing stops the shared settings collection from calling into a control that
            // is no longer shown.
            App.LocationsViewModel.Settings.RalvefenCards.CollectionChanged -= RalvefenCards_CollectionChanged;
        }

        private void RalvefenCards_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadImageFromIsolatedStorage();
        }

        private void LoadImageFromIsolatedStorage()
        {
            RalvefenCard defaultCard = App.LocationsViewModel.DefaultCard;
            // Set before the null check, so bindings also receive null when there is no default
            // card.
            DataContext = defaultCard;
            if (defaultCard == null)
            {
                txtNoCards.Visibility = Visibility.Visible;
                imgBarcode.Source = null;
                return;
            }
            txtNoCards.Visibility = Visibility.Collapsed;
            IsolatedStorageFile isolatedStore = IsolatedStorageFile.GetUserStoreForApplication();
            var image = new BitmapImage();
            try
            {
                // ImageUrl holds the relative file name that SaveBarcode records, such as "42.jpg"
                // for CardId 42; any failure here, including a missing file, falls to the catch
                // below.
                using (var stream = new IsolatedStorageFileStream(defaultCard.ImageUrl.ToString(), FileMode.Open, isolatedStore))
                {
                    image.SetSource(stream);
                }
            }
            catch (Exception)
            {
                // Writes a fresh barcode file and, if encoding works, records its name on the
                // card.
                BarcodeGenerator.SaveBarcode(defaultCard);
            }
            imgBarcode.Source = image;
        }

        /// <summary>
        /// Encodes the barcode in memory with the same UPC-A settings as BarcodeGenerator and shows
        /// it directly, without isolated storage; a failure is logged and leaves the image
        /// unchanged.
        /// </summary>
        private void GenerateImage()
        {
            RalvefenCard defaultCard = App.LocationsViewModel.DefaultCard;
            DataContext = defaultCard;

            if (defaultCard == null)
            {
                imgBarcode.Source = null;
                return;
            }

            string cardNumber = defaultCard.CardNumber;
            try
            {
                BarcodeEncoder encoder = new BarcodeEncoder();
                encoder.Width = 200;
                encoder.Height = 250;
                var barcode = encoder.Encode(BarcodeFormat.UPC_A, cardNumber);
                imgBarcode.Source = barcode;
            }
            catch (Exception ex)
            {
                Debugger.Break();
                RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_ERROR, "ErrorCreatingBarcode", "Error creating barcode. Exception details: " + ex.ToString());
            }
        }
    }
}
