using System.Diagnostics;

namespace TORBENIX.Basics
{
    // The program's debug log file: it receives the Trace output; Instance is null until a log is opened
    public class DebugLog : TextWriterTraceListener
    {
        public static DebugLog Instance;

        public readonly string FileName;

        public DebugLog(string fileName) : base(fileName)
        {
            FileName = fileName;
            // Every new log is added to Trace.Listeners; Instance points only at the newest one.
            Trace.Listeners.Add(this);
            Instance = this;
        }
    }
}
