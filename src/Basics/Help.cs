using System.IO;

namespace TORBENIX.Basics
{
    // The program's folders and texts; the program sets Helper at its start
    public class Help
    {
        public static Help Helper;

        public string ProgramDirectory;
        public string DataDirectory;

        public Help(string programDirectory, string dataDirectory)
        {
            ProgramDirectory = programDirectory;
            DataDirectory = dataDirectory;
            // Creates the data folder when it is missing; an existing folder is left unchanged.
            Directory.CreateDirectory(dataDirectory);
        }

        // Returns the text in the user's language; the texts of this program are their own (English) keys
        public static string Language(string text)
        {
            // Null becomes an empty string, so callers can always concatenate the result.
            return text ?? "";
        }
    }
}
