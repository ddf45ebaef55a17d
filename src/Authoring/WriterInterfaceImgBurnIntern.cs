/*
 * Drives the ImgBurn.exe in the application's base directory through the WriterInterfaceGeneric
 * contract that DiskProject calls. Both the writer list and media info are read from a drive-usage
 * XML file beside the executable, after _doPrepare. Most branches depend on
 * DiskProject.FormatType. format2 (DVD) folders are written with a parsed destination or through
 * the base class. format4 (Blu-ray) uses the isoBd.iso and isoMeta.iso images or a layout file,
 * and format3 appears only in Abort. Write is the hub: an image file goes straight to one ImgBurn
 * command, and a folder is dispatched by what _DiskBurnerId parses from it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DrvBasics;
using System.Collections.Generic;
using TORBENIX.Basics;

namespace TORBENIX.Authoring
{
	/// <summary>
	/// Writer-Interface for ImgBurn.exe
	/// </summary>
	public class WriterInterfaceImgBurnIntern : WriterInterfaceGeneric
	{
		private string m_ImgBurnExe;
		private List<String> m_lstDevices;
        /// <summary>
        /// Static and shared by every instance; WriterErrorList hands out this same list object.
        /// </summary>
        private static List<int> m_ErrorList = new List<int>{ 9, 17 };
        /// <summary>
        /// GetMediaInfo matches this against _CdRomUsage.ToString(), so it must hold the exact text
        /// that Devices produced.
        /// </summary>
        private string m_sSelectedDevice;

		public string ImgBurnExe
		{
			get
			{
                return m_ImgBurnExe;
			}
		}

        /// <summary>
        /// The same path is stored in the field and in the base ImgBurn property.
        /// </summary>
        public WriterInterfaceImgBurnIntern()
		{
            // the ImgBurn shipped with the program
            m_ImgBurnExe = ImgBurn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImgBurn.exe");
		}

        /// <summary>
        /// Nothing to prepare here; it always reports success.
        /// </summary>
        public override bool Setup()
        {
            return true;
        }

		/// <summary>
		/// When ImgBurn is installed, returns one string per drive or throws LogError if there are
		/// none. When it is not installed, it shows a message box, logs the fact and returns null,
		/// so callers must handle null.
		/// </summary>
		public override System.Collections.Generic.List<string> Devices
		{
			get	
			{
                // info code to get all interno rw devices
                List< _CdRomUsage > lstCdRomUsage;
                List<String> lstStr;
                bool bCheckIOInstall = IsInstalled;
                // ChangeExtension swaps the .exe extension, e.g. C:\App\ImgBurn.exe becomes
                // C:\App\ImgBurn.exe.driveusage.xml.
                string sDriveUsagePath = System.IO.Path.ChangeExtension(m_ImgBurnExe, ".exe.driveusage.xml");

                if (bCheckIOInstall)
                {
                    _doPrepare();
                    lstCdRomUsage = DrvBasics.ImgBurnHelper.GetAvailCdRoms(sDriveUsagePath);
                    lstStr = new List<string>();
                    foreach (_CdRomUsage cdus in lstCdRomUsage)
                    {
                        lstStr.Add(cdus.ToString());
                    }

                    if (lstStr == null || lstStr.Count == 0)
                    {
                        throw new LogError("no usable writer found!");
                    }
                }
                else
                {
                    MessageBox.Show("ImgBurn is not installed!", "Error!");
                    LogWriter.WriteLine("ImgBurn is not installed!");
                    return null;
                }
          	return lstStr;
            }
		}

        public override string SelectedDevice
        {
            get
            { return m_sSelectedDevice; }
            set
            { m_sSelectedDevice = value; }
        }

        /// <summary>
        /// Reads the drive list again on each call and returns the first drive whose text equals
        /// the selected device; returns null when none matches or no device is selected.
        /// </summary>
        public override MediaInfo GetMediaInfo()
        {
            _doPrepare();
            foreach (_CdRomUsage cdus in ImgBurnHelper.GetAvailCdRoms(System.IO.Path.ChangeExtension(m_ImgBurnExe, ".exe.driveusage.xml")))
            {
                if (cdus.ToString() == m_sSelectedDevice) return new MediaInfo { Status = cdus.Media, Size = cdus.Size };
            }
            return null;
        }

        /// <summary>
        /// format4 asks ImgBurn to close only when exactly one process named imgBurn runs. format3
        /// kills every cdrecord process. Other formats do nothing.
        /// </summary>
        public override void Abort()
        {
            if (DiskProject.FormatType == DiskProject.Type.format4)
            {
                Process[] iapActiveImgBurn = Process.GetProcessesByName("imgBurn");
                if (iapActiveImgBurn.Length == 1)
                {
                    iapActiveImgBurn[0].CloseMainWindow();
                }
            }
           if (DiskProject.FormatType == DiskProject.Type.format3)
           {
               foreach (Process p in Process.GetProcessesByName("cdrecord"))
               {
                   p.Kill();
               }
           }
        }

        public override bool EraseDisk()
        {
            return EraseDisk(IntPtr.Zero);
        }

        /// <summary>
        /// Only format4 can be erased here; every other format returns false without touching the
        /// disc.
        /// </summary>
        public override bool EraseDisk(IntPtr progressHandle)
        {
            if (DiskProject.FormatType == DiskProject.Type.format4)
            {
                return EraseBlueRay(progressHandle);
            }
            return false;
        }

        /// <summary>
        /// A full erase takes the same path as a quick one.
        /// </summary>
        public override bool EraseDiskFull(IntPtr progressHandle)
        {
            if (DiskProject.FormatType == DiskProject.Type.format4)
            {
                return EraseBlueRay(progressHandle);
            }
            return false;
        }

        /// <summary>
        /// An empty string is passed as /DEST when no device is selected.
        /// </summary>
        private String GetImgBurnDeviceId()
        {
          return m_sSelectedDevice ?? "";
        }

        /// <param name="folder">Folder to be burned</param>
		public override bool Write(string folder, IntPtr progressHandle)
		{
            bool bRet = false;
            bool bWrite = false;
            _DiskBurnerId dbi;

            // These checks throw before the try block below, so the exceptions reach the caller.
            if (string.IsNullOrEmpty(folder)) throw new MissingMemberException("No project file!");
            if (! Directory.Exists(folder) && ! File.Exists(folder)) throw new MissingMemberException("Folder not exists!");

            // Without ImgBurn.exe the method returns false without writing.
            if (File.Exists(m_ImgBurnExe))
            {
                // an image file (the Blu-ray images isoBd.iso, isoMeta.iso) is written as it is
                if (File.Exists(folder)) return RunImgBurn("/MODE WRITE /SRC \"" + folder + "\" /DEST \"" + GetImgBurnDeviceId() + "\" /START /CLOSE", progressHandle);

                ContainerProgress cm = new ContainerProgress(progressHandle, (int)(CommonVars.CommonVarsKey.Write));
                dbi = new _DiskBurnerId(folder);

                try 
                {
                    // info write to external device; unix like
                    if (dbi.IsUnixLike && !String.IsNullOrEmpty(dbi.DestDevice))
                    {
                        // Lowercases the destination, then replaces each "d:"; e.g. "D:\Disc"
                        // becomes "/volume\disc".
                        string dev = dbi.DestDevice.ToLower().Replace("d:", "/volume");
                        if (CopyFolder(folder, dev, progressHandle))
                        {
                            bWrite = true;
                            cm.Progress = (int)(CommonVars.CommonVarsKey.Range);
                            bRet = true;
                        }
                        else
                        {
                            // On a failed copy the bar is first moved to full, then reset to 0.
                            cm.Progress = (int)(CommonVars.CommonVarsKey.Range);
                            cm.Progress = 0;
                        }
                        return bRet;
                    }

                    // info write to burnerdrive with separation of speed and drive
                    if (!bWrite && !dbi.IsUnixLike && !String.IsNullOrEmpty(dbi.DestDevice))
                    {
                        // The selected device is passed along with the drive and speed parsed from
                        // the folder.
                        bRet = WriteDVD(folder, this.SelectedDevice, dbi.DestDevice, dbi.DestSpeed, progressHandle);
                        cm.Progress = (int)(CommonVars.CommonVarsKey.Range);
                        return bRet;
                    }

                    // With no parsed destination, falls back to the two-argument WriteDVD, which
                    // dispatches by format.
                    if (bWrite) return bRet;
                    else return WriteDVD(folder, progressHandle);
                    
                }
                catch (Exception ex)
                {
                    // Any failure inside the write is shown, logged and turned into a false
                    // result.
                    MessageBox.Show(ex.Message, "Error");
                    LogWriter.WriteExceptionLine(ex);
                    bRet = false;
                }
            }
            return bRet;
        }

        public override bool WriteImage(string isoName, IntPtr progressHandle)
       {
            bool bRet = false;
            // The image name is stored on DiskProject, which the layout step receives; Write
            // itself gets only the folder.
            this.DiskProject.isoName = isoName;
            string sImagePath = this.DiskProject.CombinedProjectFolder;
            // The folder is not cleared here, so an image authored earlier is kept; an empty
            // folder gives false.
            if (DiskProject.PrepareImageFolder(false))
            {
                if (! DiskProject.BurnImageIsAvalible()) return false;
                
                if (DiskProject.BlueRayIsFactoryCompatibel)
                {
                    WriteSetupFile("burnimage", BluRayType.Image);
                }
                else
                {
                    List<FileInfo> lfiOut;
                    ImgBurnLayout.GetLayoutFileList(DiskProject.CombinedProjectFolder, true, null, out lfiOut);
                    // Write layout
                    if (! ImgBurnLayout.WriteLayoutFile(this.DiskProject.CombinedProjectFolder, lfiOut, BluRayType.Image, this.DiskProject, progressHandle)) return false;
                }
                bRet = Write(sImagePath, progressHandle);
            }
            return bRet;
        }

        /// <summary>
        /// An empty folder, format3 and any other unhandled format all give false.
        /// </summary>
        public override bool WriteDVD(string folder, IntPtr progressHandle)
        {
            bool bRet = false;
            bool bWrite = false;
            _DiskBurnerId dbi;

            if (! String.IsNullOrEmpty(folder))
            {
                dbi = new _DiskBurnerId(folder);

                if (DiskProject.FormatType == DiskProject.Type.format2)
                {
                    if (!String.IsNullOrEmpty(dbi.DestDevice))
                    {
                        // Strips one trailing backslash, e.g. "C:\Out\Disc\" becomes
                        // "C:\Out\Disc", but only on the path with a parsed destination.
                        if (folder.EndsWith("\\")) folder = folder.Substring(0, folder.Length - 1);
                        bWrite = true;
                        bRet = WriteDVD(folder, this.SelectedDevice, dbi.DestDevice, dbi.DestSpeed, progressHandle);
                    }

                    if (!bWrite) bRet = base.WriteDVD(folder, progressHandle);
                }
                else if (DiskProject.FormatType == DiskProject.Type.format4)
                {
                    string sImagePath = folder + "\\isoBd.iso";
                    string sImagePathMeta = folder + "\\isoMeta.iso";
                    bool BurnImageIsAvalible = File.Exists(sImagePath);
                    // Factory-compatible output with no isoBd.iso yet: build the images, then
                    // write isoBd.iso and, only if that succeeds, isoMeta.iso.
                    if (DiskProject.BlueRayIsFactoryCompatibel && !BurnImageIsAvalible)
                    {
                        bRet = MakeBluRayFolder(folder, progressHandle, BluRayType.Movie);
                        if (bRet && File.Exists(sImagePath) && File.Exists(sImagePathMeta))
                        {
                            return Write(sImagePath, progressHandle)
                                && Write(sImagePathMeta, progressHandle);
                        }
                    }
                    else if (BurnImageIsAvalible)
                    {
                        // Existing images are written in the same order whatever the factory flag
                        // is.
                        return Write(sImagePath, progressHandle)
                                && Write(sImagePathMeta, progressHandle);
                    }
                    else
                    {
                        // Without images, a movie layout is written and then turned into
                        // folder\isoMeta.iso.
                        List<FileInfo> lfiOut;
                        ImgBurnLayout.GetLayoutFileList(folder, false, null, out lfiOut);
                        bRet = ImgBurnLayout.WriteLayoutFile(folder, lfiOut, BluRayType.Movie, this.DiskProject, progressHandle);
                        if (bRet)
                        {
                            sImagePath = folder + "\\isoMeta.iso";
                            return CreateBdImage(folder, sImagePath, progressHandle);
                        }
                    }
                }
            }
            return bRet;
        }

        public override bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle)
        {
            this.DiskProject.isoName = imagePath;
            // The layout file goes into the image's directory and lists the VR folders found under
            // the given folder.
            List<FileInfo> lFi = WriterInterfaceGeneric.FindVrFolders(videoTsFolder);
            return ImgBurnLayout.WriteLayoutFile(System.IO.Path.GetDirectoryName(imagePath), lFi, BluRayType.none, this.DiskProject, progressHandle);
        }

        /// <summary>
        /// DiskProject.CreateImage calls this overload when the writer is not a
        /// WriterInterfacePoint; it passes false, 0 and 0 to the full overload.
        /// </summary>
        public bool CreateBdImage(string folder, string imagePath, IntPtr progressHandle)
        {
            return CreateBdImage(folder, imagePath, false, 0, 0, progressHandle);
        }

        public static List<int> WriterErrorList()
        {
            return m_ErrorList;
        }
	}// eof class
}// eof namespace
