/*
 * implements WriterInterfaceGeneric over a native writer SDK wrapper. Setup initialises the SDK
 * and registers a static message callback that logs each message and collects error codes. Each
 * operation (folder to disc, image to disc, DVD or BD image, quick or full erase) first stores its
 * paths in fields. Run then executes DoDiskOperation on its own thread and copies the SDK's
 * progress into a ContainerProgress every 100 ms until the thread ends; the result is lastStatus
 * == 0. The device is found by looking up SelectedDevice in the list from the last scan, so
 * Devices must have been read before an operation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.IO;
using DrvBasics;
using TORBENIX.Basics;
using WriterErrorType = AVSDKDemo.NativeAPIWrapper.avErr;
using WriterMessageType = AVSDKDemo.NativeAPIWrapper.avMsg;
using WriterMessageStructure = AVSDKDemo.NativeAPIWrapper.avMsgStruct;
using WriterMessageCallBack = AVSDKDemo.NativeAPIWrapper.avMsgCbFunc;
using Writer;
using TORBENIX.Projects;

namespace TORBENIX.Authoring
{
    public class WriterInterfacePoint : WriterInterfaceGeneric
    {
        private enum WriteMode
        {
            WriteBdDisc, WriteBdIso, WriteDvdDisc, WriteDvdIso, WriteIso,
            EraseQuick, EraseFull
        }

        private Writer.Writer writer;

        /// <summary>
        /// true while a scan thread is running, so Devices does not start a second one.
        /// </summary>
        private bool isScanning;

        private Thread ScanThread;

        /// <summary>
        /// replaced as a whole by each scan.
        /// </summary>
        private List<string> writerDevices;

        /// <summary>
        /// device name; it is looked up in writerDevices at each operation.
        /// </summary>
        private string writerDevice;

        /// <summary>
        /// 0 means success; set by Init and by each operation.
        /// </summary>
        private int lastStatus;

        /// <summary>
        /// false again after Abort, so the next call runs Setup anew.
        /// </summary>
        private bool isInitialised;

        /// <summary>
        /// shared by all instances; WriterError appends each reported error code.
        /// </summary>
        private static List<int> writerErrors;

        /// <summary>
        /// held in a static field so the delegate handed to native code stays reachable.
        /// </summary>
        private static WriterMessageCallBack messageCallback;

        // the writer whose operation runs (the erase threads reach it)
        private static WriterInterfacePoint current;

        // what the running operation writes and where to
        private string sourcePath;

        private string targetPath;

        private ContainerProgress progress;

        /**
         *  Writer setup.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Setup()
        {
            lastStatus = writer.Init(false, 0);
            // messages from the SDK reach WriterMessage from here on.
            AVSDKDemo.NativeAPIWrapper.NativeAPI.avSetMsgCallback(messageCallback, IntPtr.Zero);
            isInitialised = lastStatus == 0;
            return isInitialised;
        }

        /**
         *  Constructor.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WriterInterfacePoint()
        {
            writer = new Writer.Writer();
            writerDevices = new List<string>();
        }

        /**
         *  List of burner devices connected to the system.
         */
        public override List<string> Devices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // the SDK is initialised lazily.
                if (!isInitialised) Setup();
                if (!isScanning)
                {
                    isScanning = true;
                    ScanThread = new Thread(() => ScanDevicesThread());
                    ScanThread.Start();
                }
                // the scan runs on a thread, but the caller waits for it, so the returned list is
                // that scan's result.
                ScanThread.Join();
                return writerDevices;
            }
        }

        /**
         *  Selected device to use.
         */
        public override string SelectedDevice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return writerDevice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                writerDevice = value;
            }
        }

        /**
         *  Thread to check how many burners are available.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ScanDevicesThread()
        {
            List<string> devices = new List<string>();
            int count = writer.GetDevices();
            for (int i = 0; i < count; i++)
            {
                devices.Add(writer.GetDeviceName(i));
            }
            // the new list is built first and then swapped in.
            writerDevices = devices;
            isScanning = false;
            return count;
        }

        /**
         *  Get media info.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override MediaInfo GetMediaInfo()
        {
            if (!isInitialised) Setup();
            // the SDK returns a boxed structure or null, which is copied into this program's
            // MediaInfo.
            ValueType info = writer.GetMediaInfo(writerDevices.IndexOf(writerDevice));
            if (info == null) return null;
            Writer.MediaInfo mi = (Writer.MediaInfo)info;
            return new MediaInfo { Status = mi.Status, Size = mi.Size, Speed = mi.Speed };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Abort()
        {
            // releasing the SDK stops its running operation
            writer.Dispose();
            isInitialised = false;
        }

        /**
         *  Quick erase the disk.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool EraseDisk()
        {
            // without a window handle for progress.
            return EraseDisk(IntPtr.Zero);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool EraseDisk(IntPtr progressHandle)
        {
            return Run(WriteMode.EraseQuick, progressHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool EraseDiskFull(IntPtr progressHandle)
        {
            return Run(WriteMode.EraseFull, progressHandle);
        }

        /**
         *  Runs a disk operation on its thread and shows its progress until it ends.
         */
        private bool Run(WriteMode mode, IntPtr progressHandle)
        {
            // returns false when the SDK cannot be initialised.
            if (!isInitialised && !Setup()) return false;
            Thread operation = new Thread(DoDiskOperation);
            // the progress object must exist before the loop below writes to it.
            BeginProgress(progressHandle);
            operation.Start(mode);
            // polls every 100 ms until the operation thread ends.
            while (!operation.Join(100))
            {
                progress.Progress = (int)GetProgress().Progress;
            }
            // the final value is the full range on success and 0 on failure.
            EndProgress(progressHandle);
            return lastStatus == 0;
        }

        /**
         *  Thread to do a disk operation.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoDiskOperation(object op)
        {
            int device = writerDevices.IndexOf(writerDevice);
            // full speed unless the preferences ask for reduced speed.
            bool fullSpeed = !new AuthoringPreferences().ReduceWriteSpeed;
            // the disc label is the source's name without extension, trailing slashes trimmed; for
            // example, a folder "C:\out\MyDisc\" gives "MyDisc".
            string label = sourcePath == null ? null : Path.GetFileNameWithoutExtension(sourcePath.TrimEnd('\\', '/'));
            // must be set before the erase cases, which reach this instance only through the
            // static field.
            current = this;
            switch ((WriteMode)op)
            {
                case WriteMode.WriteBdDisc: lastStatus = writer.WriteBdToDisc(device, sourcePath, fullSpeed, label); break;
                case WriteMode.WriteDvdDisc: lastStatus = writer.WriteDvdVideoToDisc(device, sourcePath, fullSpeed, label); break;
                case WriteMode.WriteBdIso: lastStatus = writer.WriteBdToImage(sourcePath, targetPath, avMediaTypeM.BdRSR, label); break;
                case WriteMode.WriteDvdIso: lastStatus = writer.WriteDvdVideoToImage(sourcePath, targetPath, avMediaTypeM.DvdR, label); break;
                case WriteMode.WriteIso: lastStatus = writer.WriteIsoImage(device, sourcePath, fullSpeed); break;
                case WriteMode.EraseQuick: DoQuickErase(); break;
                case WriteMode.EraseFull: DoFullErase(); break;
            }
        }

        /**
         *  Get progess information.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public avProgress GetProgress()
        {
            return writer.GetCurrentProgress();
        }

        /**
         *  Open the tray of the selected device (auto eject after writing).
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Eject()
        {
            return writer.DeviceControl(writerDevices.IndexOf(writerDevice), avCtrlCmdM.OpenTray) == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Write(string folder, IntPtr progressHandle)
        {
            sourcePath = folder;
            // a source with a BDMV subfolder is written as Blu-ray, any other folder as DVD-Video.
            return Run(Directory.Exists(Path.Combine(folder, "BDMV")) ? WriteMode.WriteBdDisc : WriteMode.WriteDvdDisc, progressHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool WriteImage(string isoName, IntPtr progressHandle)
        {
            // the image file to burn is passed through sourcePath.
            sourcePath = isoName;
            return Run(WriteMode.WriteIso, progressHandle);
        }

        /**
         *  Write to a DVD disk.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool WriteDVD(string folder, IntPtr progressHandle)
        {
            return Write(folder, progressHandle);
        }

        /**
         *  Create DVD Image.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle)
        {
            sourcePath = videoTsFolder;
            targetPath = imagePath;
            return Run(WriteMode.WriteDvdIso, progressHandle);
        }

        /**
         *  Create BD Image.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreateBdImage(string bdmvFolder, string imagePath, IntPtr progressHandle)
        {
            sourcePath = bdmvFolder;
            targetPath = imagePath;
            return Run(WriteMode.WriteBdIso, progressHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginProgress(IntPtr progressHandle)
        {
            progress = new ContainerProgress(progressHandle, (int)CommonVars.CommonVarsKey.Write);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndProgress(IntPtr progressHandle)
        {
            // on success the bar is set to its full range, otherwise back to 0.
            progress.Progress = lastStatus == 0 ? (int)CommonVars.CommonVarsKey.Range : 0;
        }

        /**
         *  List of writer errors.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> WriterErrorList()
        {
            return writerErrors;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoQuickErase()
        {
            // quick erase blanks the disc minimally.
            current.lastStatus = current.writer.EraseDisk(current.writerDevices.IndexOf(current.writerDevice), avEraseModeM.DiscMinimally);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoFullErase()
        {
            // full erase blanks the whole disc.
            current.lastStatus = current.writer.EraseDisk(current.writerDevices.IndexOf(current.writerDevice), avEraseModeM.Disc);
        }

        /**
         *  Writer error event.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriterError(string description, WriterErrorType error)
        {
            // the code is kept in the shared list and logged with its description.
            writerErrors.Add((int)error);
            LogWriter.WriteLine("Writer error " + error + ": " + description);
        }


        /**
         *  Writer message callback.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriterMessage(IntPtr ptr, ref WriterMessageStructure data)
        {
            // error messages are recorded and logged with their code; all others are logged as
            // text only.
            if (data.Type == WriterMessageType.avMsgError)
            {
                WriterError(data.Text, data.Error);
            }
            else
            {
                LogWriter.WriteLine(data.Text);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static WriterInterfacePoint()
        {
            writerErrors = new List<int>();
            // the delegate is created once for all instances and registered in Setup.
            messageCallback = new WriterMessageCallBack(WriterMessage);
        }
    }
}
