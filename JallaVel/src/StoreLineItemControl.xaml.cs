/*
 * A list row for a store; a tap passes its bound store to the view model, which handles navigation
 * to the details page.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Security;
using System.Windows.Input;
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public partial class StoreLineItemControl
    {
        public StoreLineItemControl()
        {
            InitializeComponent();
        }

        private void UserControl_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigateToStoreDetailsPage();
        }

        private void NavigateToStoreDetailsPage()
        {
            // A DataContext that is not a store reaches the view model as null.
            RalvefenLocationsStore store = DataContext as RalvefenLocationsStore;
            App.LocationsViewModel.NavigateToStoreDetailsPage(store);
        }
    }
}
