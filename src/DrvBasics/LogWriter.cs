using System;
using System.IO;

namespace DrvBasics
{
    /// <summary>
    /// The burner log, Writer.log in the burner exchange folder.
    /// </summary>
    public static class LogWriter
    {
        private static readonly object sync = new object();

        public static string LogFile
        {
            // Reading BurnerExchangeDir creates the folder, so appending never meets a missing
            // directory.
            get { return Path.Combine(CommonVars.BurnerExchangeDir, "Writer.log"); }
        }

        public static void WriteLine(string line)
        {
            // The lock keeps lines from threads of this process from interleaving.
            lock (sync)
            {
                // Each line starts with the local time in the sortable "s" format.
                File.AppendAllText(LogFile, DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
            }
        }

        public static void WriteExceptionLine(Exception ex)
        {
            WriteLine(ex.GetType().Name + ": " + ex.Message);
        }
    }

    /// <summary>
    /// An error of the burner tools; written to the log when raised.
    /// </summary>
    public class LogError : Exception
    {
        public LogError(string message) : base(message)
        {
            // The message is logged when the error is constructed, even if it is never thrown.
            LogWriter.WriteLine(message);
        }
    }
}
