// Stand-in for the phone's device and network information: figures of this machine.
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Microsoft.Phone.Info
{
    public enum PowerSource
    {
        Battery,
        External
    }

    public static class DeviceStatus
    {
        public static string DeviceManufacturer
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string DeviceName
        {
            get { return Environment.MachineName; }
        }

        public static long DeviceTotalMemory
        {
            get { return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes; }
        }

        public static long ApplicationCurrentMemoryUsage
        {
            get { return Process.GetCurrentProcess().WorkingSet64; }
        }

        public static long ApplicationPeakMemoryUsage
        {
            get { return Process.GetCurrentProcess().PeakWorkingSet64; }
        }

        /// <summary>
        /// The keyboard and power figures are fixed here: a keyboard is always present and deployed
        /// and power always external, whereas the phone reports its actual hardware and charging
        /// state.
        /// </summary>
        public static bool IsKeyboardPresent
        {
            get { return true; }
        }

        public static bool IsKeyboardDeployed
        {
            get { return true; }
        }

        public static PowerSource PowerSource
        {
            get { return PowerSource.External; }
        }
    }
}

namespace Microsoft.Phone.Net.NetworkInformation
{
    public static class DeviceNetworkInformation
    {
        /// <summary>This machine has no cellular modem.</summary>
        public static string CellularMobileOperator
        {
            get { return string.Empty; }
        }

        public static bool IsCellularDataEnabled
        {
            get { return false; }
        }

        public static bool IsWiFiEnabled
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(adapter =>
                    adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && adapter.OperationalStatus == OperationalStatus.Up);
            }
        }
    }
}
