// Stand-in for the phone's location service. The device's position and whether the user lets
// apps use it are settings that the host sets; the watcher reports them as the phone does, on
// another thread: Initializing, then Ready and the position, or Disabled with Permission Denied.
using System;
using System.Globalization;
using System.Threading;

namespace System.Device.Location
{
    public class GeoCoordinate
    {
        /// <summary>
        /// No range check here, unlike the platform's GeoCoordinate, which throws
        /// ArgumentOutOfRangeException for a latitude outside -90 to 90 or a longitude outside -180
        /// to 180.
        /// </summary>
        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public override string ToString()
        {
            return Latitude.ToString(CultureInfo.InvariantCulture) + ", " + Longitude.ToString(CultureInfo.InvariantCulture);
        }
    }

    public enum GeoPositionStatus
    {
        Ready,
        Initializing,
        NoData,
        Disabled
    }

    public enum GeoPositionPermission
    {
        Unknown,
        Granted,
        Denied
    }

    public class GeoPosition<T>
    {
        public GeoPosition(T location)
        {
            Location = location;
        }

        public T Location { get; private set; }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        public GeoPositionChangedEventArgs(GeoPosition<T> position)
        {
            Position = position;
        }

        public GeoPosition<T> Position { get; private set; }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        public GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            Status = status;
        }

        public GeoPositionStatus Status { get; private set; }
    }

    public class GeoCoordinateWatcher : IDisposable
    {
        /// <summary>Where the device is: set by the host.</summary>
        public static GeoCoordinate DevicePosition { get; set; }

        /// <summary>Denied when location is refused or off in the phone's settings: set by the host.</summary>
        public static GeoPositionPermission DevicePermission { get; set; } = GeoPositionPermission.Granted;

        private volatile bool started;

        /// <summary>
        /// Stored but never read here: each Start reports one position, whereas the phone's watcher
        /// raises PositionChanged again whenever the device moves farther than this many metres.
        /// </summary>
        public double MovementThreshold { get; set; }

        public GeoPositionStatus Status { get; private set; } = GeoPositionStatus.Disabled;

        public GeoPositionPermission Permission { get; private set; } = GeoPositionPermission.Unknown;

        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;

        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;

        public void Start()
        {
            started = true;
            ThreadPool.QueueUserWorkItem(state =>
            {
                ReportStatus(GeoPositionStatus.Initializing);
                Permission = DevicePermission;
                if (Permission == GeoPositionPermission.Denied)
                {
                    ReportStatus(GeoPositionStatus.Disabled);
                    return;
                }
                ReportStatus(GeoPositionStatus.Ready);
                var handler = PositionChanged;
                if (started && handler != null)
                    handler(this, new GeoPositionChangedEventArgs<GeoCoordinate>(new GeoPosition<GeoCoordinate>(DevicePosition)));
            });
        }

        private void ReportStatus(GeoPositionStatus status)
        {
            Status = status;
            var handler = StatusChanged;
            if (started && handler != null)
                handler(this, new GeoPositionStatusChangedEventArgs(status));
        }

        public void Stop()
        {
            started = false;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
