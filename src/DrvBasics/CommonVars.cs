using System.IO;

namespace DrvBasics
{
    public static class CommonVars
    {
        // keys of a burner job's progress: Write is the step, Range the value of a finished step
        public enum CommonVarsKey
        {
            Write = 0,
            Range = 100
        }

        /// <summary>
        /// Folder where the burner tools exchange their work files (layouts, logs, shrink work files).
        /// </summary>
        public static string BurnerExchangeDir
        {
            // CreateDirectory also returns an existing folder, so every read makes sure the folder
            // exists under the temp path.
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BurnerExchange")).FullName; }
        }
    }
}
