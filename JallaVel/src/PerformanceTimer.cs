/*
 * Measures elapsed wall-clock time between Start and End using DateTime.Now. End records the end
 * time and returns the difference, and ToString reports that difference in milliseconds.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JallaVel
{
    public class PerformanceTimer
    {
        DateTime? StartTime { get; set; }
        DateTime? EndTime { get; set; }

        /// <summary>
        /// Throws until both Start and End have run. Calling End again recomputes the result from
        /// the same start.
        /// </summary>
        public TimeSpan DeltaTime
        {
            get
            {
                if (StartTime.HasValue && EndTime.HasValue)
                {
                    return EndTime.Value - StartTime.Value;
                }
                else
                {
                    throw new InvalidOperationException("Either start or end has not been called");
                }
            }
        }

        public void Start()
        {
            StartTime = DateTime.Now;
        }

        public TimeSpan End()
        {
            EndTime = DateTime.Now;
            return DeltaTime;
        }

        /// <summary>
        /// Reads DeltaTime, so it throws the same way when called before End.
        /// </summary>
        public override string ToString()
        {
            // The whole duration in milliseconds. Example: 1.25 seconds prints 1250.
            return String.Format("took {0} milliseconds.", DeltaTime.TotalMilliseconds);
        }
    }
}
