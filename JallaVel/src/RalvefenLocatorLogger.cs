/*
 * Sends log entries to a remote logging service, tagged with the app name and version, a level, a
 * per-install client id and a snapshot of device and network state. Log queues the work on the
 * thread pool so callers return at once; the worker builds the message, fills in instrumentation
 * through PopulateInstrumentationData and hands it to the shared LoggerClient. ClientId is read
 * from, or created and saved to, the application settings under a lock shared with other settings
 * code.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO.IsolatedStorage;
using System.Text;
using System.Globalization;
using Microsoft.Phone.Info;
using Microsoft.Phone.Net.NetworkInformation;
using System.Threading;
using System.Reflection;

namespace JallaVel
{
    public class RalvefenLocatorLogger
    {
        /// <summary>
        /// Copied into the Test field of every message sent.
        /// </summary>
        private static readonly bool TEST_FLAG = false;
        private static readonly string APP_LOG_NAME = "JallaVel";

        public static readonly string LOG_LEVEL_WARN = "WARN";
        public static readonly string LOG_LEVEL_DEBUG = "DEBUG";
        public static readonly string LOG_LEVEL_ERROR = "ERROR";
        public static readonly string LOG_LEVEL_INFO = "INFO";

        /// <summary>
        /// One client instance is used by every Log call, whichever pool thread runs it.
        /// </summary>
        static CloudLogger.LoggerClient logger = new CloudLogger.LoggerClient();
        private static string _clientId;
        private static readonly string CLIENTID_APPSETTINGS_KEY = "ClientId";

        public static string ClientId
        {
            get
            {
                // A stored value that is not a string reads as null here, so the lookup is tried
                // again on the next call.
                if (String.IsNullOrWhiteSpace(_clientId))
                {
                    // Two callers can pass the outer check together; the second then finds the key
                    // the first one saved and reads the same id instead of creating another.
                    lock (IsolatedStorageLock.ISOLATED_STORAGE_SETTINGS_LOCK)
                    {
                        var settings = IsolatedStorageSettings.ApplicationSettings;

                        if (settings.Contains(CLIENTID_APPSETTINGS_KEY))
                        {
                            _clientId = settings[CLIENTID_APPSETTINGS_KEY] as String;
                        }
                        else
                        {
                            // A new GUID is made only the first time, and saving it keeps the same
                            // id across app restarts.
                            _clientId = Guid.NewGuid().ToString();
                            settings[CLIENTID_APPSETTINGS_KEY] = _clientId;
                            settings.Save();
                        }
                    }
                }
                return _clientId;
            }
        }

        //  Attempt to get the current application version so that we can log it
        public static string GetVersion()
        {
            string fullName = Assembly.GetExecutingAssembly().FullName;
            // For a full name like "JallaVel, Version=a.b.c.d, Culture=...", start points just
            // past "Version=" and end at the following comma, so the substring taken is "a.b.c.d".
            int start = fullName.IndexOf("Version=") + "Version=".Length;
            int end = fullName.IndexOf(',', start + 1);

            string versionNumber = fullName.Substring(start, end - start);

            return versionNumber;
        }

        /// <summary>
        /// Populates the given log message with the current device and phone instrumentation associated with this device
        /// </summary>
        public static void PopulateInstrumentationData(JallaVel.CloudLogger.LogMessage LogMessageToPopulate)
        {
            LogMessageToPopulate.DeviceManufacturer = DeviceStatus.DeviceManufacturer;
            LogMessageToPopulate.DeviceName = DeviceStatus.DeviceName;
            LogMessageToPopulate.DeviceTotalMemory = DeviceStatus.DeviceTotalMemory.ToString();
            LogMessageToPopulate.ApplicationCurrentMemoryUsage = DeviceStatus.ApplicationCurrentMemoryUsage.ToString();
            LogMessageToPopulate.ApplicationPeakMemoryUsage = DeviceStatus.ApplicationPeakMemoryUsage.ToString();
            LogMessageToPopulate.IsKeyboardPresent = DeviceStatus.IsKeyboardPresent.ToString();
            LogMessageToPopulate.IsKeyboardDeployed = DeviceStatus.IsKeyboardDeployed.ToString();
            LogMessageToPopulate.PowerSource = DeviceStatus.PowerSource.ToString();
            LogMessageToPopulate.CellularMobileOperator = DeviceNetworkInformation.CellularMobileOperator;
            LogMessageToPopulate.IsWiFiEnabled = DeviceNetworkInformation.IsWiFiEnabled.ToString();
            LogMessageToPopulate.IsCellularDataEnabled = DeviceNetworkInformation.IsCellularDataEnabled.ToString();
            // DeviceTime is local time as text in the current culture's format.
            LogMessageToPopulate.DeviceTime = System.DateTime.Now.ToString();
            LogMessageToPopulate.CurrentCulture = System.Globalization.CultureInfo.CurrentCulture.ToString();
            LogMessageToPopulate.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture.ToString();
        }

        /// <summary>
        /// Returns a string representing the current device and phone instrumentation associated with this device
        /// </summary>
        public static string GetInstrumentationString()
        {
            // Holds the same device and network fields as PopulateInstrumentationData, without the
            // time and culture values, one "Name: value" pair per line.
            StringBuilder sb = new StringBuilder();
            sb.Append("DeviceManufacturer: ").AppendLine(DeviceStatus.DeviceManufacturer);
            sb.Append("DeviceName: ").AppendLine(DeviceStatus.DeviceName);
            sb.Append("DeviceTotalMemory: ").AppendLine(DeviceStatus.DeviceTotalMemory.ToString());
            sb.Append("ApplicationCurrentMemoryUsage: ").AppendLine(DeviceStatus.ApplicationCurrentMemoryUsage.ToString());
            sb.Append("ApplicationPeakMemoryUsage: ").AppendLine(DeviceStatus.ApplicationPeakMemoryUsage.ToString());
            sb.Append("IsKeyboardPresent: ").AppendLine(DeviceStatus.IsKeyboardPresent.ToString());
            sb.Append("IsKeyboardDeployed: ").AppendLine(DeviceStatus.IsKeyboardDeployed.ToString());
            sb.Append("PowerSource: ").AppendLine(DeviceStatus.PowerSource.ToString());
            sb.Append("CellularMobileOperator: ").AppendLine(DeviceNetworkInformation.CellularMobileOperator);
            sb.Append("IsWiFiEnabled: ").AppendLine(DeviceNetworkInformation.IsWiFiEnabled.ToString());
            sb.Append("IsCellularDataEnabled: ").AppendLine(DeviceNetworkInformation.IsCellularDataEnabled.ToString());
            return sb.ToString();
        }

        public static void Log(string level, string tagName, string message)
        {
            // Everything below runs later on a pool thread, so Created and DeviceTime record when
            // the item runs, not when Log was called.
            System.Threading.ThreadPool.QueueUserWorkItem((state) =>
            {
                CloudLogger.LogMessage logMessage = new CloudLogger.LogMessage
                {
                    Application = APP_LOG_NAME,
                    ApplicationVersion = GetVersion(),
                    Created = DateTime.Now,
                    LogLevel = level,
                    RequestId = Guid.NewGuid(),
                    ClientId = ClientId,
                    TagName = tagName,
                    Message = message,
                    Test = TEST_FLAG,
                };
                PopulateInstrumentationData(logMessage);

                // Sent without waiting; nothing here observes the result.
                logger.LogMessageAsync(logMessage);
            });
        }
    }
}
