using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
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

        private bool isScanning;

        private Thread ScanThread;

        private List<string> writerDevices;

        private string writerDevice;

        private int lastStatus;

        private bool isInitialised;

        private static List<int> writerErrors;

        private static WriterMessageCallBack messageCallback;

        /**
         *  Writer setup.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Setup()
        {
            return false;
        }

        /**
         *  Constructor.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WriterInterfacePoint()
        {
        }

        /**
         *  List of burner devices connected to the system.
         */
        public override List<string> Devices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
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
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /**
         *  Thread to check how many burners are available.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ScanDevicesThread()
        {
            return 0;
        }

        /**
         *  Get media info.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override MediaInfo GetMediaInfo()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Abort()
        {
        }

        /**
         *  Quick erase the disk.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool EraseDisk()
        {
            return false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool EraseDisk(IntPtr progressHandle)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool EraseDiskFull(IntPtr progressHandle)
        {
            return false;
        }

        /**
         *  Thread to do a disk operation.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoDiskOperation(object op)
        {
        }

        /**
         *  Get progess information.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public avProgress GetProgress()
        {
            return writer.GetProgress();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Write(string folder, IntPtr progressHandle)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool WriteImage(string isoName, IntPtr progressHandle)
        {
            return false;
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
            return false;
        }

        /**
         *  Create BD Image.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreateBdImage(string bdmvFolder, string imagePath, IntPtr progressHandle)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BeginProgress(IntPtr progressHandle)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndProgress(IntPtr progressHandle)
        {
        }

        /**
         *  List of writer errors.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> WriterErrorList()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoQuickErase()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DoFullErase()
        {
        }

        /**
         *  Writer error event.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriterError(string description, WriterErrorType error)
        {
        }


        /**
         *  Writer message callback.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriterMessage(IntPtr ptr, ref WriterMessageStructure data)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static WriterInterfacePoint()
        {
        }
    }
}
