using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DrvBasics;

namespace TORBENIX.Authoring
{
    // what an ImgBurn layout builds: none: a DVD image, Image: the project's image, Movie: a Blu-ray movie disc
    public enum BluRayType { none, Image, Movie }

    /// <summary>
    /// ImgBurn layout files (.ibb): the list of files ImgBurn builds a disc or image from.
    /// </summary>
    public static class ImgBurnLayout
    {
        /// <summary>
        /// Only the file name; the folder the layout goes into is chosen by the caller.
        /// </summary>
        public const string LayoutFileName = "Layout.ibb";

        /// <summary>
        /// The files of the folder (with its sub folders when recursive); layoutFiles without those
        /// that must not go on the disc: images, layouts and the names in skip.
        /// </summary>
        public static List<FileInfo> GetLayoutFileList(string folder, bool recursive, string[] skip, out List<FileInfo> layoutFiles)
        {
            List<FileInfo> files = new List<FileInfo>(new DirectoryInfo(folder).GetFiles("*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
            // Extensions are compared ignoring case, but skip entries must match f.Name exactly,
            // case included.
            layoutFiles = files.FindAll(f => !f.Extension.Equals(".iso", StringComparison.OrdinalIgnoreCase)
                && !f.Extension.Equals(".ibb", StringComparison.OrdinalIgnoreCase)
                && (skip == null || Array.IndexOf(skip, f.Name) < 0));
            // The full list is returned, so the images and layouts found are still visible to the
            // caller.
            return files;
        }

        /// <summary>
        /// Writes the layout (name.ibb in folder); a DVD or project image (none, Image) is then built by
        /// ImgBurn into project.isoName, a Blu-ray movie layout is left for CreateBdImage.
        /// </summary>
        public static bool WriteLayoutFile(string folder, List<FileInfo> files, BluRayType type, DiskProject project, IntPtr progressHandle, string name = "Layout")
        {
            string layout = Path.Combine(folder, name + ".ibb");
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("IBB");
            sb.AppendLine("[START_BACKUP_OPTIONS]");
            // Image still builds an image file, but with the Blu-ray volume label.
            sb.AppendLine("BuildMode=" + (type == BluRayType.Movie ? "BLURAY" : "IMAGEFILE"));
            sb.AppendLine("VolumeLabel=" + (type == BluRayType.none ? "DVD_VIDEO" : "BLURAY"));
            sb.AppendLine("[END_BACKUP_OPTIONS]");
            sb.AppendLine("[START_BACKUP_LIST]");
            foreach (FileInfo fi in files)
            {
                // a DVD's files go into their folders (VIDEO_TS, AUDIO_TS) at the root, others where they are in folder
                string relative = type != BluRayType.none && fi.FullName.StartsWith(Path.GetFullPath(folder) + Path.DirectorySeparatorChar)
                    ? fi.FullName.Substring(Path.GetFullPath(folder).Length + 1)
                    : Path.Combine(fi.Directory.Name, fi.Name);
                // One entry per line as "source path|path on the disc".
                sb.AppendLine(fi.FullName + "|" + relative);
            }
            sb.AppendLine("[END_BACKUP_LIST]");
            // An existing layout of the same name is overwritten.
            File.WriteAllText(layout, sb.ToString());
            LogWriter.WriteLine("layout " + layout + ": " + files.Count + " files");
            // A Blu-ray movie layout is only written here, and ImgBurn is not started.
            if (type == BluRayType.Movie) return true;

            WriterInterfaceImgBurnIntern imgBurn = new WriterInterfaceImgBurnIntern();
            // The paths are quoted so that folders with spaces reach ImgBurn as one argument.
            return imgBurn.RunImgBurn("/MODE BUILD /BUILDOUTPUTMODE IMAGEFILE /SRC \"" + layout + "\" /DEST \"" + project.isoName + "\" /START /CLOSE", progressHandle);
        }
    }
}
