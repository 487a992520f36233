// Stand-in for the phone's Silverlight application model (System.Windows): the application object,
// its resources and host, message boxes and the visual types the app's code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Resources;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
            // The phone's dark theme, as the converters read it.
            Resources = new ResourceDictionary
            {
                { "PhoneForegroundBrush", new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF)) },
                { "PhoneDisabledBrush", new SolidColorBrush(Color.FromArgb(0x66, 0xFF, 0xFF, 0xFF)) },
                { "PhoneAccentBrush", new SolidColorBrush(Color.FromArgb(0xFF, 0x1B, 0xA1, 0xE2)) },
            };
            // The phone hands an exception that nothing caught to the application's handler.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                var handler = UnhandledException;
                if (handler != null)
                    handler(this, new ApplicationUnhandledExceptionEventArgs((Exception)e.ExceptionObject));
            };
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; private set; }

        public SilverlightHost Host { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// "/Assembly;component/Path" names a resource of that assembly, a plain relative path one of
        /// the application's; null when the assembly does not hold it.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var component = Regex.Match(uriResource.OriginalString, "^/([^;]+);component/(.+)$");
            var assembly = component.Success ? Assembly.Load(component.Groups[1].Value) : Current.GetType().Assembly;
            var stream = assembly.GetManifestResourceStream(component.Success ? component.Groups[2].Value : uriResource.OriginalString.TrimStart('/'));
            return stream == null ? null : new StreamResourceInfo(stream);
        }

        /// <summary>
        /// Reads the component's XAML and creates its lifetime objects, subscribing the component's
        /// handlers that their attributes name to their events.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var xaml = XDocument.Load(GetResourceStream(resourceLocator).Stream);
            foreach (var element in xaml.Descendants().Where(e => e.Name.LocalName == "PhoneApplicationService"))
            {
                var service = new PhoneApplicationService();
                foreach (var attribute in element.Attributes())
                {
                    var lifetimeEvent = typeof(PhoneApplicationService).GetEvent(attribute.Name.LocalName);
                    if (lifetimeEvent == null)
                        continue;
                    var handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    lifetimeEvent.AddEventHandler(service, Delegate.CreateDelegate(lifetimeEvent.EventHandlerType, component, handler));
                }
            }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class UIElement
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine("[MessageBox] " + messageBoxText);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        /// <summary>Code here runs on the phone, never in a designer.</summary>
        public static bool IsInDesignTool
        {
            get { return false; }
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, Globalization.CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, Globalization.CultureInfo culture);
    }
}
