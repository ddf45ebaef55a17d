using System.IO;

namespace TORBENIX.Basics
{
    public static class FileHandling
    {
        // Joins a folder and a file or folder name
        public static string CombinePaths(string path1, string path2)
        {
            // When path2 is rooted, path1 is dropped; a null argument throws.
            return Path.Combine(path1, path2);
        }
    }
}
