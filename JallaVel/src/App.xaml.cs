/*
 * Starts the phone application. The constructor hooks crash reporting, builds the navigation frame
 * and, under a debugger, shows the frame rate and keeps the screen awake. One shared locations
 * view model is created lazily and reused by activation, refresh and the menu handlers, which
 * either start a data load or ask it to navigate to a page. The frame is created early but becomes
 * the visible root only after its first navigation completes. Navigation failures and unhandled
 * exceptions both go to LittleWatson.ReportException with a label and the local time, then break
 * into an attached debugger.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Controls;

namespace JallaVel
{
    public partial class App : Application
    {
        /// <summary>
        /// Backing field for ViewModel. On first read it is filled from LocationsViewModel, so both
        /// properties hand out the same instance.
        /// </summary>
        private static RalvefenLocationsViewModel viewModel;
        public static RalvefenLocationsViewModel ViewModel
        {
            get
            {
                if (viewModel == null)
                {
                    viewModel = LocationsViewModel;
                }

                return viewModel;
            }
        }

        /// <summary>
        /// Created on first read of LocationsViewModel and never reset in this class. Every handler
        /// below reaches the view model through that property.
        /// </summary>
        private static RalvefenLocationsViewModel locationsViewModel;
        public static RalvefenLocationsViewModel LocationsViewModel
        {
            get
            {
                if (locationsViewModel == null)
                {
                    locationsViewModel = new RalvefenLocationsViewModel();
                }

                return locationsViewModel;
            }
        }

        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            UnhandledException += Application_UnhandledException;

            InitializeComponent();

            InitializePhoneApplication();

            // Debug-only settings: the frame-rate counter is turned on, and idle detection is
            // turned off so the screen does not lock while debugging.
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Loads only when the shared view model reports no data yet, so returning to the app
            // keeps results that were already fetched.
            if (!LocationsViewModel.IsDataLoaded)
            {
                LocationsViewModel.StartLoadLocationData();
            }
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // The message combines the failing URI with DateTime.Now as text, so each report shows
            // where and when navigation failed.
            LittleWatson.ReportException(e.Exception, "Crash_NavigationFailed at " + e.Uri + " on " + DateTime.Now.ToString());
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            LittleWatson.ReportException(e.ExceptionObject, "Crash_UnhandledException at " + DateTime.Now.ToString());
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        /// <summary>
        /// Guards InitializePhoneApplication so the frame and its handlers are created and attached
        /// only once.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // A TransitionFrame, which is a PhoneApplicationFrame from the phone toolkit, serves
            // as the root frame.
            RootFrame = new TransitionFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // RootVisual is set here rather than in InitializePhoneApplication, so nothing
            // replaces the current visual until the first page has navigated.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Unhooked after the first call, so later navigations do not run this again.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        private void Refresh_Click(object sender, EventArgs e)
        {
            // Unlike Application_Activated, this restarts the load whatever IsDataLoaded says, and
            // only then logs the click.
            App.LocationsViewModel.StartLoadLocationData();
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "RefreshButtonClick", "");
        }

        private void Map_Click(object sender, EventArgs e)
        {
            App.LocationsViewModel.NavigateToMapPage();
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_INFO, "NavigateAbout", "");
            App.LocationsViewModel.NavigateToAboutPage();
        }

        private void Settings_Click(object sender, EventArgs e)
        {
            App.LocationsViewModel.NavigateToSettingsPage();
        }

        private void Cards_Click(object sender, EventArgs e)
        {
            App.LocationsViewModel.NavigateToCardsListPage();
        }
    }
}
