/*
 * Builds a UPC-A barcode image for a card and stores it in isolated storage as a JPEG named after
 * the card's id. SaveBarcode removes any old file first, asks GenerateBarcode for the bitmap,
 * writes it, points the card's ImageUrl at the file and saves the settings so that link persists.
 */
using MessagingToolkit.Barcode;
using System;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;
using System.Windows;
using JallaVel;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public class BarcodeGenerator
    {
        public static void SaveBarcode(RalvefenCard card)
        {
            // For CardId 42 the file is "42.jpg"; BarcodeDisplay later opens it by way of
            // ImageUrl.
            string resourceName = card.CardId.ToString() + ".jpg";

            IsolatedStorageFile isolatedStore = IsolatedStorageFile.GetUserStoreForApplication();
            if (isolatedStore.FileExists(resourceName))
            {
                // Deleting first means a failed encode leaves no stale image file behind.
                isolatedStore.DeleteFile(resourceName);
            }
            // A number the encoder cannot hold gives no barcode, and the card is kept without one.
            WriteableBitmap barcodeImage = GenerateBarcode(card);
            if (barcodeImage == null)
                return;
            using (IsolatedStorageFileStream stream = isolatedStore.CreateFile(resourceName))
            {
                Uri uriResource = new Uri(resourceName, UriKind.Relative);
                Application.GetResourceStream(uriResource);

                // Written at the bitmap's own pixel size with JPEG quality 100.
                barcodeImage.SaveJpeg(stream, barcodeImage.PixelWidth, barcodeImage.PixelHeight, 0, 100);

                card.ImageUrl = uriResource;
            }
            // Persists the new ImageUrl along with the rest of the settings.
            App.LocationsViewModel.Settings.Save();
        }

        /// <summary>
        /// Returns null when the card is null or encoding fails, as for a number that UPC-A cannot
        /// hold. Failures are logged, not thrown.
        /// </summary>
        private static WriteableBitmap GenerateBarcode(RalvefenCard ralvefenCard)
        {
            if (ralvefenCard == null)
                return null;
            string cardNumber = ralvefenCard.CardNumber;
            WriteableBitmap barcode = null;
            try
            {
                BarcodeEncoder encoder = new BarcodeEncoder() { Width = 200, Height = 250 };
                barcode = encoder.Encode(BarcodeFormat.UPC_A, cardNumber);
            }
            catch (Exception exception)
            {
                Debugger.Break();
                RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_ERROR, "ErrorCreatingBarcode", "Error creating barcode. Exception details: " + exception.ToString());
            }

            return barcode;
        }
    }
}
