// Stand-in for the phone's page navigation: the root frame opens the pages the app names.
using System;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public class Frame : UIElement
    {
        public Uri CurrentSource { get; private set; }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Navigated is raised before this returns, no page is created, and NavigationFailed is
        /// never raised here, whereas the phone navigates asynchronously.
        /// </summary>
        public bool Navigate(Uri source)
        {
            CurrentSource = source;
            Console.WriteLine("[Navigate] " + source.OriginalString);
            var handler = Navigated;
            if (handler != null)
                handler(this, new NavigationEventArgs(source));
            return true;
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; private set; }

        public Exception Exception { get; private set; }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : System.Windows.Controls.Frame
    {
    }

    /// <summary>The toolkit's frame with page transitions; transitions are not drawn here.</summary>
    public class TransitionFrame : PhoneApplicationFrame
    {
    }
}
