using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using DrvBasics;

namespace TORBENIX.Authoring
{
    /// <summary>
    /// Base of the writer interfaces (burner SDK, ImgBurn); holds the ImgBurn calls the ImgBurn writers share.
    /// </summary>
    public abstract class WriterInterfaceGeneric
    {
        // ImgBurn.exe the helpers below start (set by the ImgBurn writers)
        protected string ImgBurn;

        public DiskProject DiskProject { get; set; }

        public abstract bool Setup();
        public abstract List<string> Devices { get; }
        public abstract string SelectedDevice { get; set; }
        public abstract MediaInfo GetMediaInfo();
        public abstract void Abort();
        public abstract bool EraseDisk();
        public abstract bool EraseDisk(IntPtr progressHandle);
        public abstract bool EraseDiskFull(IntPtr progressHandle);
        public abstract bool Write(string folder, IntPtr progressHandle);
        public abstract bool WriteImage(string isoName, IntPtr progressHandle);
        public abstract bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle);

        /// <summary>
        /// Writes the folder to the selected device.
        /// </summary>
        public virtual bool WriteDVD(string folder, IntPtr progressHandle)
        {
            // No separate destination and speed 0, so ImgBurn burns at maximum speed.
            return WriteDVD(folder, SelectedDevice, null, 0, progressHandle);
        }

        public bool IsInstalled
        {
            // False while the path is unset, so a writer must set ImgBurn before using the
            // helpers.
            get { return !String.IsNullOrEmpty(ImgBurn) && File.Exists(ImgBurn); }
        }

        /// <summary>
        /// Lets ImgBurn list the drives into its drive usage file (ImgBurn.exe.driveusage.xml).
        /// </summary>
        protected void _doPrepare()
        {
            // Each call rewrites the drive usage file; Devices and GetMediaInfo read it right
            // after.
            RunImgBurn("/MODE DISCOVERY /DRIVEUSAGE \"" + Path.ChangeExtension(ImgBurn, ".exe.driveusage.xml") + "\" /CLOSE", IntPtr.Zero);
        }

        protected bool EraseBlueRay(IntPtr progressHandle)
        {
            return RunImgBurn("/MODE ERASE /DEST \"" + SelectedDevice + "\" /ERASEMODE QUICK /START /CLOSE", progressHandle);
        }

        /// <summary>
        /// Copies the folder to an external device (a mounted volume).
        /// </summary>
        protected bool CopyFolder(string folder, string dest, IntPtr progressHandle)
        {
            ContainerProgress cp = new ContainerProgress(progressHandle, (int)CommonVars.CommonVarsKey.Write);
            try
            {
                // An empty folder copies nothing and still returns true.
                string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
                for (int i = 0; i < files.Length; i++)
                {
                    // The path below folder, with leading separators removed so Path.Combine does
                    // not treat it as rooted. Example: folder C:\p and file C:\p\VIDEO_TS\A.VOB
                    // give VIDEO_TS\A.VOB under dest.
                    string target = Path.Combine(dest, files[i].Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar, '\\'));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(files[i], target, true);
                    // Progress grows with the files done: with 3 files it is Range/3 after the
                    // first. Multiplying before dividing keeps small steps from rounding to 0.
                    cp.Progress = (i + 1) * (int)CommonVars.CommonVarsKey.Range / files.Length;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogWriter.WriteExceptionLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Burns the folder with ImgBurn to the device (destDevice if given, else selectedDevice) at destSpeed (0: maximum).
        /// </summary>
        protected bool WriteDVD(string folder, string selectedDevice, string destDevice, int destSpeed, IntPtr progressHandle)
        {
            string device = String.IsNullOrEmpty(destDevice) ? selectedDevice : destDevice;
            // Any speed of 0 or less is passed as MAX.
            return RunImgBurn("/MODE BUILD /BUILDOUTPUTMODE DEVICE /SRC \"" + folder + "\" /DEST \"" + device + "\" /SPEED "
                + (destSpeed > 0 ? destSpeed + "x" : "MAX") + " /START /CLOSE", progressHandle);
        }

        /// <summary>
        /// Writes the ImgBurn layout of the whole project folder (name.ibb) and lets ImgBurn build it.
        /// </summary>
        protected bool WriteSetupFile(string name, BluRayType type)
        {
            List<FileInfo> files;
            ImgBurnLayout.GetLayoutFileList(DiskProject.CombinedProjectFolder, true, null, out files);
            return ImgBurnLayout.WriteLayoutFile(DiskProject.CombinedProjectFolder, files, type, DiskProject, IntPtr.Zero, name);
        }

        /// <summary>
        /// Makes the Blu-ray images of a folder: isoBd.iso (BDMV, CERTIFICATE) and isoMeta.iso (the files beside them).
        /// </summary>
        protected bool MakeBluRayFolder(string folder, IntPtr progressHandle, BluRayType type)
        {
            List<FileInfo> meta;
            ImgBurnLayout.GetLayoutFileList(folder, false, null, out meta);
            List<FileInfo> bd = new List<FileInfo>();
            // Only BDMV and CERTIFICATE go into isoBd; a missing subfolder is skipped.
            foreach (string sub in new string[] { "BDMV", "CERTIFICATE" })
            {
                if (Directory.Exists(Path.Combine(folder, sub)))
                {
                    bd.AddRange(new DirectoryInfo(Path.Combine(folder, sub)).GetFiles("*", SearchOption.AllDirectories));
                }
            }
            // CreateBdImage looks for a layout named like the image, so each layout is written
            // just before its image; the chain stops at the first failed step.
            return ImgBurnLayout.WriteLayoutFile(folder, bd, type, DiskProject, progressHandle, "isoBd")
                && CreateBdImage(folder, Path.Combine(folder, "isoBd.iso"), false, 0, 0, progressHandle)
                && ImgBurnLayout.WriteLayoutFile(folder, meta, type, DiskProject, progressHandle, "isoMeta")
                && CreateBdImage(folder, Path.Combine(folder, "isoMeta.iso"), false, 0, 0, progressHandle);
        }

        /// <summary>
        /// The files of the DVD folders (VIDEO_TS, AUDIO_TS, DVD_RTAV) in or at folder.
        /// </summary>
        public static List<FileInfo> FindVrFolders(string folder)
        {
            List<FileInfo> files = new List<FileInfo>();
            DirectoryInfo di = new DirectoryInfo(folder);
            List<DirectoryInfo> dirs = new List<DirectoryInfo>(di.GetDirectories());
            // The folder itself is checked first, so a path that is VIDEO_TS counts as well as its
            // direct subfolders; names compare case-insensitively.
            dirs.Insert(0, di);
            foreach (DirectoryInfo d in dirs)
            {
                string name = d.Name.ToUpperInvariant();
                if (name == "VIDEO_TS" || name == "AUDIO_TS" || name == "DVD_RTAV")
                {
                    files.AddRange(d.GetFiles());
                }
            }
            return files;
        }

        /// <summary>
        /// Lets ImgBurn build a Blu-ray image from the folder's layout file (or the whole folder when it has none).
        /// </summary>
        public bool CreateBdImage(string folder, string imagePath, bool verify, int speed, int copies, IntPtr progressHandle)
        {
            // Example: image C:\out\isoMeta.iso looks for isoMeta.ibb in folder, then the default
            // layout file, then takes the folder itself.
            string layout = Path.Combine(folder, Path.GetFileNameWithoutExtension(imagePath) + ".ibb");
            if (!File.Exists(layout)) layout = Path.Combine(folder, ImgBurnLayout.LayoutFileName);
            return RunImgBurn("/MODE BUILD /BUILDOUTPUTMODE IMAGEFILE /SRC \"" + (File.Exists(layout) ? layout : folder) + "\" /DEST \"" + imagePath + "\""
                + (verify ? " /VERIFY YES" : "") + (speed > 0 ? " /SPEED " + speed + "x" : "") + (copies > 1 ? " /COPIES " + copies : "")
                + " /START /CLOSE", progressHandle);
        }

        /// <summary>
        /// Starts ImgBurn with the command line, shows its progress (lines "Progress: n%") and waits for it.
        /// </summary>
        protected internal bool RunImgBurn(string arguments, IntPtr progressHandle)
        {
            ContainerProgress cp = new ContainerProgress(progressHandle, (int)CommonVars.CommonVarsKey.Write);
            ProcessStartInfo psi = new ProcessStartInfo(ImgBurn, arguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.CreateNoWindow = true;
            using (Process p = Process.Start(psi))
            {
                // Standard error is read asynchronously while standard output is read here;
                // reading both in turn could block when one pipe fills.
                p.ErrorDataReceived += (s, e) => { if (e.Data != null) LogWriter.WriteLine(e.Data); };
                p.BeginErrorReadLine();
                string line;
                while ((line = p.StandardOutput.ReadLine()) != null)
                {
                    int n;
                    // Example: "Progress: 42%" sets 42; lines that do not parse are ignored.
                    if (line.StartsWith("Progress: ") && int.TryParse(line.Substring(10).TrimEnd('%'), out n)) cp.Progress = n;
                }
                // Runs after standard output has ended, so the exit code is available.
                p.WaitForExit();
                if (p.ExitCode != 0) LogWriter.WriteLine("ImgBurn " + arguments + " failed: " + p.ExitCode);
                return p.ExitCode == 0;
            }
        }
    }
}
