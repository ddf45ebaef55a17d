using System;

namespace TORBENIX.Projects
{
    public static class TimeConverter
    {
        /// <summary>
        /// Converts a time in milliseconds into a TimeSpan.
        /// </summary>
        public static TimeSpan ConvertTimestamp(double milliseconds)
        {
            // Example: 1500 ms gives a span of 1.5 seconds.
            return TimeSpan.FromMilliseconds(milliseconds);
        }
    }
}
