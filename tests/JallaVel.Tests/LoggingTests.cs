/*
 * Checks that log entries and crash reports reach the logging service, whose printed lines are
 * read from the phone's captured console. Arrived waits for a matching line after a mark and
 * returns it, so a test can compare the client id across processes. The crash test writes a report
 * in this process and sends it from a NextProcess, as the next start would.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace JallaVel.Tests
{
    public class LoggingTests : PhoneTest
    {
        static Match Arrived(int mark, string level, string tag, string message)
        {
            // The tag and message go into the pattern unescaped, so callers can pass regex such as
            // ".*"; the group captures the 36-character client id.
            var entry = new Regex(@"\[CloudLogger\] " + level + " " + tag + ": " + message + @" \(client ([-0-9a-f]{36}), version 1\.0\.0\.0\)");
            // Lines arrive asynchronously, so the test polls for up to 30 seconds.
            Phone.WaitUntil(() => entry.IsMatch(Phone.PrintedSince(mark)));
            return entry.Match(Phone.PrintedSince(mark));
        }

        [Fact]
        public void EntryArrivesWithTheClientIdOfTheNextProcess()
        {
            int mark = Phone.Mark();
            string tag = "Tag" + Guid.NewGuid().ToString("N");

            RalvefenLocatorLogger.Log(RalvefenLocatorLogger.LOG_LEVEL_WARN, tag, "first call");
            // The next process has its own statics, so an equal client id shows that the id is
            // read back from the isolated store.
            new NextProcess().Type("JallaVel.RalvefenLocatorLogger").GetMethod("Log").Invoke(null, new object[] { "INFO", tag, "next call" });

            string clientId = Arrived(mark, "WARN", tag, "first call").Groups[1].Value;
            Assert.Equal(clientId, Arrived(mark, "INFO", tag, "next call").Groups[1].Value);
        }

        [Fact]
        public void CrashReportArrivesOnceAtTheNextStart()
        {
            int mark = Phone.Mark();
            string crash = "Crash" + Guid.NewGuid().ToString("N");
            LittleWatson.ReportException(new InvalidOperationException(crash), "Crash_UnhandledException at " + DateTime.Now);

            var send = new NextProcess().Type("JallaVel.LittleWatson").GetMethod("SendPreviousExceptionToLogEndpoint");
            send.Invoke(null, null);
            Arrived(mark, "ERROR", "PreviousCrash", "Crash_UnhandledException at .*\n.*InvalidOperationException: " + crash);

            // The second send must print nothing new; the pause gives a duplicate time to appear
            // before the count.
            send.Invoke(null, null);
            Thread.Sleep(500);
            Assert.Single(Regex.Matches(Phone.PrintedSince(mark), "InvalidOperationException: " + crash));
        }
    }
}
