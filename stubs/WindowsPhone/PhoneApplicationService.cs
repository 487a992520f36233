// Stand-in for the phone's application service: its state, idle mode and the lifetime events,
// which the host (the phone) raises.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
            State = new Dictionary<string, object>();
        }

        public static PhoneApplicationService Current { get; private set; }

        public IDictionary<string, object> State { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        /// <summary>The phone starts the app from its tile.</summary>
        public void RaiseLaunching()
        {
            var handler = Launching;
            if (handler != null)
                handler(this, new LaunchingEventArgs());
        }

        /// <summary>The phone brings the app back from the background.</summary>
        public void RaiseActivated()
        {
            var handler = Activated;
            if (handler != null)
                handler(this, new ActivatedEventArgs());
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
