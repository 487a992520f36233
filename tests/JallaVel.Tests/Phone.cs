using System;
using System.Collections.Generic;
using System.Device.Location;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using JallaVel;
using JallaVel.CloudLogger;
using RalvefenServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JallaVel.Tests
{
    /// <summary>
    /// The phone for the tests: the stand-in services on the address that the app's settings name,
    /// the app's outside calls pointed at them, the device in downtown Seattle and App created.
    /// What the phone and the services print is kept for the tests to read.
    /// </summary>
    public class Phone : IDisposable
    {
        public static readonly GeoCoordinate Downtown = new GeoCoordinate(47.6097, -122.3331);
        static readonly StringWriter printed = new StringWriter();
        static readonly TextWriter console = TextWriter.Synchronized(printed);
        readonly IsolatedStoreSnapshot snapshot = new IsolatedStoreSnapshot();
        readonly IDisposable services;

        public Phone()
        {
            Console.SetOut(console);
            string address = ClientConfig.Address(null).Uri.GetLeftPart(UriPartial.Authority);
            Environment.SetEnvironmentVariable("http_proxy", address);
            services = RalvefenServicesHost.Start(address);
            GeoCoordinateWatcher.DevicePosition = Downtown;
            new App();
            // Read once here, so that the id is stored before any test takes its snapshot.
            Assert.NotNull(RalvefenLocatorLogger.ClientId);
        }

        public void Dispose()
        {
            services.Dispose();
            snapshot.Dispose();
        }

        /// <summary>Where the printed text ends now; PrintedSince reads from there on.</summary>
        public static int Mark()
        {
            lock (console) return printed.GetStringBuilder().Length;
        }

        public static string PrintedSince(int mark)
        {
            lock (console) return printed.GetStringBuilder().ToString(mark, printed.GetStringBuilder().Length - mark);
        }

        public static string WaitForPrinted(int mark, string text)
        {
            WaitUntil(() => PrintedSince(mark).Contains(text));
            return PrintedSince(mark);
        }

        public static void WaitUntil(Func<bool> condition)
        {
            var deadline = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < deadline, "Waited 30 seconds in vain.");
                Thread.Sleep(20);
            }
        }
    }

    [CollectionDefinition("Phone")]
    public class PhoneCollection : ICollectionFixture<Phone>
    {
    }

    /// <summary>Each test leaves the app's isolated store as it found it.</summary>
    [Collection("Phone")]
    public abstract class PhoneTest : IDisposable
    {
        readonly IsolatedStoreSnapshot snapshot = new IsolatedStoreSnapshot();

        public void Dispose()
        {
            snapshot.Dispose();
        }
    }

    public class IsolatedStoreSnapshot : IDisposable
    {
        readonly IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
        readonly Dictionary<string, byte[]> files;

        public IsolatedStoreSnapshot()
        {
            files = store.GetFileNames("*").ToDictionary(name => name, name =>
            {
                using (var stream = store.OpenFile(name, FileMode.Open, FileAccess.Read))
                using (var copy = new MemoryStream())
                {
                    stream.CopyTo(copy);
                    return copy.ToArray();
                }
            });
        }

        public void Dispose()
        {
            foreach (var name in store.GetFileNames("*").Except(files.Keys))
                store.DeleteFile(name);
            foreach (var file in files)
                using (var stream = store.CreateFile(file.Key))
                    stream.Write(file.Value);
        }
    }

    /// <summary>
    /// The app's next process on the same phone: its assemblies and the phone stand-in loaded
    /// again, with statics of their own, reading the same isolated store.
    /// </summary>
    public class NextProcess : AssemblyLoadContext
    {
        static readonly string[] Reloaded = { "JallaVel", "RalvefenLocatorWebClient", "WindowsPhone", "MessagingToolkit.Barcode" };

        protected override Assembly Load(AssemblyName name)
        {
            return Reloaded.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
        }

        public Type Type(string name)
        {
            return Reloaded.Select(assembly => LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name)).First(type => type != null);
        }

        public object Static(string type, string property)
        {
            return Type(type).GetProperty(property).GetValue(null);
        }
    }
}
