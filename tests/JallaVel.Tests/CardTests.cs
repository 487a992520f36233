/*
 * Tests card handling through the app's own view model, so every test acts on the single instance
 * that App created. Save repeats the card page's save: validate, copy the fields, add the card if
 * it is new, render its barcode, make it the default, then persist the settings. Barcode reads the
 * JPEG back from isolated storage and decodes it with ZXing, which checks the bars themselves. The
 * constructor empties the card list, and the PhoneTest base puts the isolated store back after
 * each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using RalvefenLocatorWebClient;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.PixelFormats;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.OneD;

namespace JallaVel.Tests
{
    public class CardTests : PhoneTest
    {
        /// <summary>
        /// This is a static reference to App's instance, so cards added by one test stay in memory
        /// until the constructor clears them.
        /// </summary>
        static readonly RalvefenLocationsViewModel ViewModel = App.LocationsViewModel;
        static readonly IsolatedStorageFile Store = IsolatedStorageFile.GetUserStoreForApplication();

        public CardTests()
        {
            // The PhoneTest snapshot restores only files, so the in-memory list has to be emptied
            // here or earlier tests' cards would cause duplicate-name errors.
            ViewModel.Settings.RalvefenCards.Clear();
        }

        /// <summary>The calls that the card page's save makes.</summary>
        static IList<string> Save(RalvefenCard card, string name, string number)
        {
            // Any error returns before the card is changed, so a rejected save leaves the card,
            // the list and the store as they were.
            var errors = ViewModel.ValidateCard(card, name, number);
            if (errors.Count > 0)
                return errors;
            card.Name = name;
            card.CardNumber = number;
            // An edited card is already in the list, so this check keeps it in its place instead
            // of adding it a second time.
            if (!ViewModel.Settings.RalvefenCards.Contains(card))
                ViewModel.Settings.RalvefenCards.Add(card);
            // This runs after the new number is set on the card, so the image holds the number
            // just saved.
            BarcodeGenerator.SaveBarcode(card);
            // The default is set before Settings.Save so that the stored settings already mark
            // this card as the default.
            ViewModel.SetDefaultCard(card);
            ViewModel.Settings.Save();
            return errors;
        }

        static RalvefenCard Added(string name, string number)
        {
            var card = new RalvefenCard();
            // A validation error fails the calling test at this point, not later at a confusing
            // assert.
            Assert.Empty(Save(card, name, number));
            return card;
        }

        /// <summary>The number that the bars of the card's JPEG encode.</summary>
        static string Barcode(RalvefenCard card)
        {
            using (var stream = Store.OpenFile(card.ImageUrl.ToString(), FileMode.Open, FileAccess.Read))
            using (var image = Image.Load<L8>(stream, out IImageFormat format))
            {
                Assert.Equal("JPEG", format.Name);
                // L8 gives one byte per pixel, so Width*Height bytes hold the whole image, and
                // Gray8 below reads them the same way.
                var pixels = new byte[image.Width * image.Height];
                image.CopyPixelDataTo(pixels);
                var luminance = new RGBLuminanceSource(pixels, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.Gray8);
                // UPCAReader gives the 12-digit text, check digit included.
                return new UPCAReader().decode(new BinaryBitmap(new HybridBinarizer(luminance))).Text;
            }
        }

        [Fact]
        public void AddedCardIsKeptWithItsBarcodeAndBecomesTheDefault()
        {
            var first = Added("Gold", "036000291452");
            var second = Added("Work", "72527273070");

            Assert.Equal(new[] { first, second }, ViewModel.Settings.RalvefenCards);
            Assert.Equal(second.CardId + ".jpg", second.ImageUrl.ToString());
            // The 11 digits gain UPC-A's check digit: odd places 7+5+7+7+0+0=26, times 3 is 78,
            // plus even places 2+2+2+3+7=16 gives 94, and 10-4 gives 6.
            Assert.Equal("725272730706", Barcode(second));
            Assert.Same(second, ViewModel.DefaultCard);
            Assert.False(first.IsDefault);
        }

        [Fact]
        public void EditedCardKeepsItsPlaceAndGetsNewBars()
        {
            var card = Added("Gold", "036000291452");

            // Validating a card against its own name and number reports no duplicate, so the same
            // name is accepted.
            Assert.Empty(Save(card, "Gold", "72527273070"));

            Assert.Single(ViewModel.Settings.RalvefenCards);
            Assert.Equal("725272730706", Barcode(card));
        }

        [Fact]
        public void DeletedDefaultCardLosesItsImageAndAnotherBecomesDefault()
        {
            var kept = Added("Gold", "036000291452");
            var deleted = Added("Work", "72527273070");

            // RemoveCard has to delete the image as well as remove the card and pass the default
            // to a card that remains.
            ViewModel.RemoveCard(deleted);

            Assert.False(Store.FileExists(deleted.ImageUrl.ToString()));
            Assert.Equal(new[] { kept }, ViewModel.Settings.RalvefenCards);
            Assert.Same(kept, ViewModel.DefaultCard);
        }

        [Fact]
        public void PickedCardIsTheOnlyDefault()
        {
            var first = Added("Gold", "036000291452");
            Added("Work", "72527273070");

            ViewModel.SetDefaultCard(first);

            Assert.Same(first, ViewModel.DefaultCard);
            // Exactly one card in the list may be flagged, so the earlier default must have been
            // cleared.
            Assert.Single(ViewModel.Settings.RalvefenCards, card => card.IsDefault);
        }

        [Fact]
        public void CardsAndSettingsAreThereAgainInTheNextProcess()
        {
            var card = Added("Gold", "036000291452");
            var assigned = new ObservableCollection<RalvefenCard> { card };
            ViewModel.Settings.RalvefenCards = assigned;
            // Same shows that the setter keeps the assigned collection itself, so the card saved
            // below is this one.
            Assert.Same(assigned, ViewModel.Settings.RalvefenCards);
            ViewModel.Settings.DistanceUnitKilometersEnabled = true;
            ViewModel.Settings.LocationEnabled = false;
            try
            {
                // The new process reads AppSettings back from the isolated store with its own
                // statics; dynamic is needed because its types come from another load context and
                // cannot be cast to this one's.
                dynamic settings = Activator.CreateInstance(new NextProcess().Type("JallaVel.AppSettings"));

                var cards = ((IEnumerable)settings.RalvefenCards).Cast<dynamic>().ToList();
                Assert.Single(cards);
                Assert.Equal("Gold", (string)cards[0].Name);
                Assert.Equal("036000291452", (string)cards[0].CardNumber);
                Assert.True((bool)cards[0].IsDefault);
                // Uri comes from the shared framework, so it can be cast across load contexts and
                // compared by value.
                Assert.Equal(card.ImageUrl, (Uri)cards[0].ImageUrl);
                Assert.True((bool)settings.DistanceUnitKilometersEnabled);
                Assert.False((bool)settings.LocationEnabled);
            }
            finally
            {
                // These are reset on the shared settings object; the stored file is restored by
                // the PhoneTest snapshot.
                ViewModel.Settings.DistanceUnitKilometersEnabled = false;
                ViewModel.Settings.LocationEnabled = true;
            }
        }

        [Fact]
        public void NumberThatUpcACannotHoldIsSavedWithoutABarcode()
        {
            // 16 digits do not fit UPC-A's 12, so the save is expected to succeed with no image
            // and no ImageUrl.
            var card = Added("Gold", "1234567890123456");

            Assert.Contains(card, ViewModel.Settings.RalvefenCards);
            Assert.Null(card.ImageUrl);
            Assert.False(Store.FileExists(card.CardId + ".jpg"));
            Assert.Same(card, ViewModel.DefaultCard);
        }

        [Fact]
        public void ValidationMessages()
        {
            var card = Added("Gold", "036000291452");

            Assert.Empty(ViewModel.ValidateCard(card, "Gold", "036000291452"));
            // The number error comes before the name error.
            Assert.Equal(new[] { "A card with this number already exists.", "A card with this name already exists." },
                ViewModel.ValidateCard(new RalvefenCard(), "Gold", "036000291452"));
            // A name of only whitespace counts as missing, while a 10-digit number passes.
            Assert.Equal(new[] { "Please specify a card name." }, ViewModel.ValidateCard(new RalvefenCard(), " ", "1234567890"));
            // 9 and 21 digits are rejected, while 20 digits (the next line) pass.
            Assert.Equal(new[] { "Please input a valid card number. Ex: 1234567890123456" }, ViewModel.ValidateCard(new RalvefenCard(), "Work", "123456789"));
            Assert.Equal(new[] { "Please input a valid card number. Ex: 1234567890123456" }, ViewModel.ValidateCard(new RalvefenCard(), "Work", "123456789012345678901"));
            Assert.Empty(ViewModel.ValidateCard(new RalvefenCard(), "Work", "12345678901234567890"));
            // An empty number gives both the missing-number message and the invalid-number
            // message, in that order.
            Assert.Equal(new[] { "Please input a card number. Ex: 1234567890123456", "Please input a valid card number. Ex: 1234567890123456" },
                ViewModel.ValidateCard(new RalvefenCard(), "Work", ""));
        }

        [Fact]
        public void ZeroOrTwoDefaultsBecomeTheFirstCardAlone()
        {
            var first = Added("Gold", "036000291452");
            var second = Added("Work", "72527273070");

            // With no default flagged, ValidateDefaultCards gives the flag to the first card.
            second.IsDefault = false;
            ViewModel.ValidateDefaultCards();
            Assert.True(first.IsDefault);

            // With two defaults, only the first card keeps the flag.
            second.IsDefault = true;
            ViewModel.ValidateDefaultCards();
            Assert.True(first.IsDefault);
            Assert.False(second.IsDefault);
        }
    }
}
