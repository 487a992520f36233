/*
 * Page for adding or editing a stored card. On navigation, DataContext is bound to the card whose
 * number matches the "cardNumber" query value, or to a new card when there is none. The save,
 * cancel and delete handlers then act on that DataContext. Saving validates the text box input,
 * copies it into the card, adds the card to settings if it is new, saves a barcode, makes it the
 * default card, persists settings and navigates back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using RalvefenLocatorWebClient;
using JallaVel;

namespace RalvefenLocator
{
    public partial class EditRalvefenCard : PhoneApplicationPage
    {
        public EditRalvefenCard()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string cardNumber = "";

            // if we already have card info, don't overwrite it
            if (DataContext != null)
                return;

            if (NavigationContext.QueryString.TryGetValue("cardNumber", out cardNumber))
            {
                var cards = App.LocationsViewModel.Settings.RalvefenCards.Where(c => c.CardNumber == cardNumber);
                // If no stored card has that number, FirstOrDefault gives null, so DataContext
                // stays null and the save and delete handlers just navigate back.
                var card = cards.FirstOrDefault();
                DataContext = card;
				RalvefenLocatorLogger.Log(
					RalvefenLocatorLogger.LOG_LEVEL_INFO,
					"NavigateEditCard",
					string.Empty);
                return;
            }

            // With no query value the page is in add mode. The new card is not in the settings
            // list yet; it is added only on save.
            DataContext = new RalvefenCard();
			RalvefenLocatorLogger.Log(
				RalvefenLocatorLogger.LOG_LEVEL_INFO,
				"NavigateAddCard",
				string.Empty);
        }

        private void SaveCard_Click(object sender, EventArgs e)
        {
            var card = DataContext as RalvefenCard;

            if (card == null)
            {
                NavigationService.GoBack();
                return;
            }

            // Validation checks the text box values, not the card's fields, so a failed check
            // leaves the card untouched. Only the first error is logged and shown.
            var validationErrors = App.LocationsViewModel.ValidateCard(card, txtCardName.Text, txtCardNumber.Text);
            if (validationErrors.Count > 0)
            {
                RalvefenLocatorLogger.Log(
                    RalvefenLocatorLogger.LOG_LEVEL_INFO,
                    "EditCardValidationError",
                    validationErrors.FirstOrDefault());
                MessageBox.Show(validationErrors.FirstOrDefault());
                return;
            }

			card.Name = txtCardName.Text;
            card.CardNumber = txtCardNumber.Text;

            // Contains tells a new card from an edited one, so saving an existing card does not
            // add a second entry.
            if (!App.LocationsViewModel.Settings.RalvefenCards.Contains(card))
            {
                App.LocationsViewModel.Settings.RalvefenCards.Add(card);
            }

            // The barcode is saved after the name and number are copied in, so it gets the updated
            // card.
            BarcodeGenerator.SaveBarcode(card);

            App.LocationsViewModel.SetDefaultCard(card);
            // Settings are persisted only after the list and the default card have both changed.
            App.LocationsViewModel.Settings.Save();

			RalvefenLocatorLogger.Log(
				RalvefenLocatorLogger.LOG_LEVEL_INFO,
				"EditCardSaveClick",
				String.Format("Saved card {0} with length {1}",card.Name,card.CardNumber.Length));

            NavigationService.GoBack();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            NavigationService.GoBack();
        }

        private void DeleteCard_Click(object sender, EventArgs e)
        {
            var card = DataContext as RalvefenCard;

            if (card == null)
            {
                NavigationService.GoBack();
                return;
            }

            // A card created in add mode and never saved is not in the list, so there is nothing
            // to remove; the handler only logs and goes back.
            if (App.LocationsViewModel.Settings.RalvefenCards.Contains(card))
            {
                App.LocationsViewModel.RemoveCard(card);
                RalvefenLocatorLogger.Log(
                    RalvefenLocatorLogger.LOG_LEVEL_INFO,
                    "EditCardDeleteCard",
                    String.Format("Deleted card. Cards remaining {0}",App.LocationsViewModel.Settings.RalvefenCards.Count));
            }
            else
            {
                RalvefenLocatorLogger.Log(
                    RalvefenLocatorLogger.LOG_LEVEL_INFO,
                    "EditCardDeleteNewCard",
                    String.Format("Deleted card. Cards remaining {0}", App.LocationsViewModel.Settings.RalvefenCards.Count));
            }

            NavigationService.GoBack();
        }
    }
}
