// Stand-in for the burners themselves, shared by the burner SDK stand-in (AVSDKDemo.NativeAPIWrapper) and the
// ImgBurn.exe stand-in: TORBENIX_RECORDERS names a folder, each sub folder is one recorder named by the folder,
// the disc in it is its file disc.iso (none: a blank disc). Images are real ISO 9660 images (DiscUtils.Iso9660).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using DiscUtils.Iso9660;

namespace VirtualBurner
{
    public static class VirtualRecorders
    {
        public static List<string> Names()
        {
            List<string> names = new List<string>();
            string root = Environment.GetEnvironmentVariable("TORBENIX_RECORDERS");
            if (!String.IsNullOrEmpty(root) && Directory.Exists(root))
            {
                foreach (string d in Directory.GetDirectories(root)) names.Add(Path.GetFileName(d));
                names.Sort(StringComparer.Ordinal);
            }
            return names;
        }

        // the disc file of the named recorder; null when there is no such recorder
        public static string DiscOf(string name)
        {
            if (String.IsNullOrEmpty(name) || !Names().Contains(name)) return null;
            return Path.Combine(Environment.GetEnvironmentVariable("TORBENIX_RECORDERS"), name, "disc.iso");
        }

        // files of a folder with their names on the disc ("dir\\file")
        public static List<KeyValuePair<string, string>> FolderFiles(string folder)
        {
            List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                files.Add(new KeyValuePair<string, string>(f, f.Substring(root.Length + 1).Replace('/', '\\')));
            return files;
        }

        // builds an ISO 9660 image of the files into target, reporting progress 0..100; cancel stops it (returns false)
        public static bool BuildIso(List<KeyValuePair<string, string>> files, string label, string target, Action<int> progress, Func<bool> cancel)
        {
            CDBuilder builder = new CDBuilder();
            builder.UseJoliet = true;
            builder.VolumeIdentifier = Label(label);
            foreach (KeyValuePair<string, string> f in files) builder.AddFile(f.Value, f.Key);
            string tmp = target + ".part";
            using (Stream iso = builder.Build())
                if (!Copy(iso, tmp, progress, cancel)) return false;
            if (File.Exists(target)) File.Delete(target);
            File.Move(tmp, target);
            return true;
        }

        // copies an image to target in twenty steps, reporting progress; cancel stops it
        public static bool Copy(Stream src, string target, Action<int> progress, Func<bool> cancel)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
            long chunk = Math.Max(2048, src.Length / 20 + 1);
            byte[] buffer = new byte[chunk];
            using (FileStream dst = File.Create(target))
            {
                progress(0);
                int n;
                while ((n = src.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (cancel()) break;
                    dst.Write(buffer, 0, n);
                    Thread.Sleep(50);
                    progress((int)(dst.Length * 100 / Math.Max(1, src.Length)));
                }
            }
            if (!cancel()) return true;
            File.Delete(target);
            return false;
        }

        // erases the recorder's disc; a full erase overwrites it before
        public static void Erase(string disc, bool full, Action<int> progress)
        {
            if (full && File.Exists(disc))
                using (FileStream fs = File.OpenWrite(disc)) fs.Write(new byte[fs.Length], 0, (int)fs.Length);
            if (File.Exists(disc)) File.Delete(disc);
            progress(100);
        }

        static string Label(string label)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in (label ?? "DISC").ToUpperInvariant())
                if ((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_') sb.Append(c);
            string s = sb.Length == 0 ? "DISC" : sb.ToString();
            return s.Length > 32 ? s.Substring(0, 32) : s;
        }
    }
}
