/*
 * Page listing the stored cards, bound on load to the shared App.LocationsViewModel. Selecting an
 * item makes that card the default. Context menu items either open the edit page with the card's
 * number or remove the card through the view model. Each navigation to the page and each action is
 * logged with card counts or positions.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public partial class RalvefenCardsList : PhoneApplicationPage
    {
        public RalvefenCardsList()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = App.LocationsViewModel;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            RalvefenLocatorLogger.Log(
                RalvefenLocatorLogger.LOG_LEVEL_INFO,
                "NavigateCardList",
                String.Format("TotalCards: {0}",App.LocationsViewModel.Settings.RalvefenCards.Count));
        }

        private void AddCard_Click(object sender, EventArgs e)
        {
            // No card number is passed, so the edit page opens in add mode with a new card.
            App.LocationsViewModel.NavigateToEditRalvefenCardPage();
        }

        private void lbCards_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedCard = lbCards.SelectedItem as RalvefenCard;
            // Any selection change immediately makes the selected card the default. The log
            // records its index and the item count.
            App.LocationsViewModel.SetDefaultCard(selectedCard);

            RalvefenLocatorLogger.Log(
                RalvefenLocatorLogger.LOG_LEVEL_INFO,
                "CardListDefaultCardChanged",
                String.Format("Default card change to {0} of {1}",lbCards.SelectedIndex, lbCards.Items.Count));
        }

        private void EditItem_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // The menu item's DataContext is the bound item. ContainerFromItem maps it to its
            // ListBoxItem, whose DataContext gives the card.
            ListBoxItem container = lbCards.ItemContainerGenerator.ContainerFromItem((sender as MenuItem).DataContext) as ListBoxItem;
            var card = container.DataContext as RalvefenCard;
            // The card number lets the edit page find this card among the stored ones.
            App.LocationsViewModel.NavigateToEditRalvefenCardPage(card.CardNumber);
        }

        private void DeleteItem_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            ListBoxItem container = lbCards.ItemContainerGenerator.ContainerFromItem((sender as MenuItem).DataContext) as ListBoxItem;

            // ContainerFromItem gives null when no container exists for the item, and the delete
            // is then skipped.
            if (container == null)
                return;

            var card = container.DataContext as RalvefenCard;
            App.LocationsViewModel.RemoveCard(card);

            RalvefenLocatorLogger.Log(
                RalvefenLocatorLogger.LOG_LEVEL_INFO,
                "CardListDeleteCard",
                String.Format("Deleted card. Cards remaining {0}",lbCards.Items.Count));
        }
    }
}
