using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DrvBasics
{
    /// <summary>
    /// A drive in ImgBurn's drive usage file and the medium in it.
    /// </summary>
    public class _CdRomUsage
    {
        public string Name;
        public string Media;
        public long Size;

        /// <summary>
        /// Lists and combo boxes show the drive's name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    public static class ImgBurnHelper
    {
        /// <summary>
        /// The drives ImgBurn listed in its drive usage file (none when the file is missing).
        /// </summary>
        public static List<_CdRomUsage> GetAvailCdRoms(string driveUsagePath)
        {
            List<_CdRomUsage> drives = new List<_CdRomUsage>();
            // A missing file gives an empty list, not an error.
            if (!File.Exists(driveUsagePath)) return drives;
            XmlDocument doc = new XmlDocument();
            doc.Load(driveUsagePath);
            foreach (XmlElement e in doc.SelectNodes("/DriveUsage/Drive"))
            {
                // A Size that is not a whole number makes long.Parse throw, and no drives are
                // returned.
                drives.Add(new _CdRomUsage { Name = e.GetAttribute("Name"), Media = e.GetAttribute("Media"), Size = long.Parse(e.GetAttribute("Size")) });
            }
            return drives;
        }
    }
}
