using System.Globalization;

namespace TORBENIX.Basics
{
    /// <summary>
    /// Use NFI to read and write numbers in files, so that "1.5" is never written as "1,5".
    /// </summary>
    public static class InOut
    {
        /// <summary>
        /// The number format of the files the program writes and reads, the same on every system.
        /// </summary>
        public static readonly NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;
    }
}
