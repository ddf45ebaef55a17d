// Stand-in for ImgBurn.exe (the burning program TORBENIX ships and starts with command lines), the work that the
// native launcher ImgBurn.exe (launcher.c) runs as ImgBurnCore.exe. It takes the
// command lines WriterInterfaceGeneric/ImgBurnLayout give it; its drives are the virtual recorders of
// TORBENIX_RECORDERS (VirtualRecorders.cs). Progress goes to standard output as "Progress: n%"; exit code 0: done.
//   /MODE DISCOVERY /DRIVEUSAGE file                       lists the drives and their media into file
//   /MODE BUILD /BUILDOUTPUTMODE DEVICE|IMAGEFILE /SRC folder|layout.ibb /DEST drive|image.iso [/SPEED ..]
//   /MODE WRITE /SRC image.iso /DEST drive                 writes an image to the drive
//   /MODE ERASE /DEST drive /ERASEMODE QUICK|FULL          erases the disc
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VirtualBurner;

static class ImgBurn
{
    // switches without a value; every other switch takes the next argument
    static readonly List<string> Flags = new List<string> { "/START", "/CLOSE", "/NOIMAGEDETAILS" };

    static int Main(string[] args)
    {
        Dictionary<string, string> opt = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i++)
            if (Flags.Contains(args[i].ToUpperInvariant())) opt[args[i].Substring(1)] = "";
            else if (args[i].StartsWith("/")) opt[args[i].Substring(1)] = i + 1 < args.Length ? args[++i] : "";
        // /SPEED and /START are parsed but never read, so every operation starts at once and runs
        // at one fixed pace, unlike ImgBurn, which waits for the user without /START and sets the
        // write speed from /SPEED.
        string mode = Get(opt, "MODE").ToUpperInvariant();
        string src = Get(opt, "SRC"), dest = Get(opt, "DEST");
        Action<int> progress = p => Console.WriteLine("Progress: " + p + "%");
        try
        {
            if (mode == "DISCOVERY")
            {
                XmlWriterSettings xs = new XmlWriterSettings { Indent = true };
                using (XmlWriter w = XmlWriter.Create(Get(opt, "DRIVEUSAGE"), xs))
                {
                    w.WriteStartElement("DriveUsage");
                    foreach (string name in VirtualRecorders.Names())
                    {
                        string disc = VirtualRecorders.DiscOf(name);
                        w.WriteStartElement("Drive");
                        w.WriteAttributeString("Name", name);
                        w.WriteAttributeString("Media", File.Exists(disc) ? "written" : "blank");
                        w.WriteAttributeString("Size", (File.Exists(disc) ? new FileInfo(disc).Length : 0).ToString());
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                return 0;
            }
            if (mode == "ERASE")
            {
                VirtualRecorders.Erase(Drive(dest), Get(opt, "ERASEMODE").ToUpperInvariant() == "FULL", progress);
                return 0;
            }
            if (mode == "WRITE")
            {
                using (FileStream s = File.OpenRead(src)) VirtualRecorders.Copy(s, Drive(dest), progress, () => false);
                return 0;
            }
            if (mode == "BUILD")
            {
                string label = "DISC";
                List<KeyValuePair<string, string>> files;
                if (File.Exists(src) && src.EndsWith(".ibb", StringComparison.OrdinalIgnoreCase))
                    files = ReadLayout(src, ref label);
                else if (Directory.Exists(src))
                {
                    files = VirtualRecorders.FolderFiles(src);
                    label = Path.GetFileName(Path.GetFullPath(src).TrimEnd(Path.DirectorySeparatorChar));
                }
                else throw new FileNotFoundException("source not found: " + src);
                string target = Get(opt, "BUILDOUTPUTMODE").ToUpperInvariant() == "DEVICE" ? Drive(dest) : dest;
                VirtualRecorders.BuildIso(files, label, target, progress, () => false);
                return 0;
            }
            throw new ArgumentException("unknown mode: " + mode);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }

    static string Get(Dictionary<string, string> opt, string key)
    {
        string v;
        return opt.TryGetValue(key, out v) ? v : "";
    }

    static string Drive(string name)
    {
        string disc = VirtualRecorders.DiscOf(name);
        if (disc == null) throw new ArgumentException("no such drive: " + name);
        return disc;
    }

    // an .ibb layout: options, then the backup list of "source path|path on the disc"
    static List<KeyValuePair<string, string>> ReadLayout(string file, ref string label)
    {
        List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
        bool list = false;
        foreach (string line in File.ReadAllLines(file))
        {
            if (line.StartsWith("VolumeLabel=")) label = line.Substring(12);
            else if (line == "[START_BACKUP_LIST]") list = true;
            else if (line == "[END_BACKUP_LIST]") list = false;
            else if (list && line.Contains("|"))
                files.Add(new KeyValuePair<string, string>(line.Substring(0, line.IndexOf('|')), line.Substring(line.IndexOf('|') + 1).Replace('/', '\\')));
        }
        return files;
    }
}
