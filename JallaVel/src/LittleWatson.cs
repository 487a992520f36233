using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace JallaVel
{
    /// <summary>
    /// Keeps the report of a crash in isolated storage, since the app may not live to send it, and
    /// sends it to the log endpoint once at the next start.
    /// </summary>
    public class LittleWatson
    {
        static readonly string REPORT_FILE_NAME = "LittleWatson.txt";

        /// <summary>
        /// Replaces any earlier report that was not sent yet.
        /// </summary>
        public static void ReportException(Exception exception, string extra)
        {
            IsolatedStorageFile isolatedStore = IsolatedStorageFile.GetUserStoreForApplication();
            using (var writer = new StreamWriter(isolatedStore.CreateFile(REPORT_FILE_NAME)))
            {
                writer.WriteLine(extra);
                writer.Write(exception.ToString());
            }
        }

        public static void SendPreviousExceptionToLogEndpoint()
        {
            IsolatedStorageFile isolatedStore = IsolatedStorageFile.GetUserStoreForApplication();
            if (!isolatedStore.FileExists(REPORT_FILE_NAME))
            {
                return;
            }

            string report;
            using (var reader = new StreamReader(isolatedStore.OpenFile(REPORT_FILE_NAME, FileMode.Open)))
            {
                report = reader.ReadToEnd();
            }
            isolatedStore.DeleteFile(REPORT_FILE_NAME);
            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_ERROR, "PreviousCrash", report);
        }
    }
}
