// Stand-in for the burner SDK (AVSDKDemo.NativeAPIWrapper, the wrapper of the native burning library that
// src/Writer's Writer.Writer calls). Its burners are the virtual recorders of TORBENIX_RECORDERS (VirtualRecorders.cs).
using System;
using System.Collections.Generic;
using System.IO;
using VirtualBurner;

namespace AVSDKDemo.NativeAPIWrapper
{
    public enum avErr
    {
        avOK = 0,
        avErrNotInitialised = 1,
        avErrNoDevice = 2,
        avErrPathNotFound = 3,
        avErrAborted = 4,
        avErrWrite = 5
    }

    public enum avMsg
    {
        avMsgInfo = 0,
        avMsgError = 1,
        avMsgFinished = 2
    }

    public struct avMsgStruct
    {
        public avMsg Type;
        public avErr Error;
        public string Text;
    }

    public delegate void avMsgCbFunc(IntPtr ptr, ref avMsgStruct data);

    public struct avMediaInfoStruct
    {
        public bool Blank;
        public long Size;
        public int Speed;
        public string Label;
    }

    public static class NativeAPI
    {
        private static bool initialised;
        private static volatile bool cancel;
        private static avMsgCbFunc callback;
        private static IntPtr callbackData;
        private static double progress;
        private static int state;
        private static avErr lastError;
        private static string lastErrorText = "", lastErrorFunction = "";

        public static avErr avInit(bool verify, long discChecksum)
        {
            initialised = true;
            cancel = false;
            progress = 0;
            return avErr.avOK;
        }

        // stops a running operation and releases the library
        public static void avRelease()
        {
            cancel = true;
            initialised = false;
        }

        public static void avSetMsgCallback(avMsgCbFunc func, IntPtr data)
        {
            callback = func;
            callbackData = data;
        }

        public static int avGetDeviceCount()
        {
            return initialised ? VirtualRecorders.Names().Count : 0;
        }

        public static string avGetDeviceName(int device)
        {
            List<string> names = VirtualRecorders.Names();
            return initialised && device >= 0 && device < names.Count ? names[device] : null;
        }

        public static avErr avGetMediaInfo(int device, out avMediaInfoStruct info)
        {
            info = new avMediaInfoStruct();
            string disc = Disc(device, "avGetMediaInfo");
            if (disc == null) return lastError;
            info.Blank = !File.Exists(disc);
            info.Size = info.Blank ? 0 : new FileInfo(disc).Length;
            info.Speed = 16;
            info.Label = avGetDeviceName(device);
            return avErr.avOK;
        }

        public static void avGetProgress(out double percent, out int progressState)
        {
            percent = progress;
            progressState = state;
        }

        public static avErr avEraseDisc(int device, bool minimally)
        {
            string disc = Disc(device, "avEraseDisc");
            if (disc == null) return lastError;
            state = 5;
            VirtualRecorders.Erase(disc, !minimally, p => progress = p);
            return Finish("avEraseDisc");
        }

        // writes a DVD-Video or BD folder to the disc (bd: BDMV folder) or, device < 0, to the image file isoFilename
        public static avErr avWriteFolder(int device, string path, string isoFilename, bool bd, bool fullspeed, string label)
        {
            string target = device < 0 && isoFilename != null ? isoFilename : Disc(device, "avWriteFolder");
            if (target == null) return lastError;
            if (!Directory.Exists(path)) return Fail(avErr.avErrPathNotFound, "folder not found: " + path, "avWriteFolder");
            state = 1;
            try
            {
                if (!VirtualRecorders.BuildIso(VirtualRecorders.FolderFiles(path), label, target, p => progress = p, () => cancel))
                    return Fail(avErr.avErrAborted, "aborted", "avWriteFolder");
            }
            catch (Exception ex)
            {
                return Fail(avErr.avErrWrite, ex.Message, "avWriteFolder");
            }
            return Finish("avWriteFolder");
        }

        public static avErr avWriteImage(int device, string isoFilename, bool fullspeed)
        {
            string disc = Disc(device, "avWriteImage");
            if (disc == null) return lastError;
            if (!File.Exists(isoFilename)) return Fail(avErr.avErrPathNotFound, "image not found: " + isoFilename, "avWriteImage");
            state = 1;
            using (FileStream src = File.OpenRead(isoFilename))
                if (!VirtualRecorders.Copy(src, disc, p => progress = p, () => cancel))
                    return Fail(avErr.avErrAborted, "aborted", "avWriteImage");
            return Finish("avWriteImage");
        }

        // tray commands have nothing to move on a virtual recorder; the device must exist
        public static avErr avDeviceControl(int device, int command)
        {
            return Disc(device, "avDeviceControl") == null ? lastError : avErr.avOK;
        }

        public static avErr avGetLastError(out string text, out string function)
        {
            text = lastErrorText;
            function = lastErrorFunction;
            return lastError;
        }

        private static string Disc(int device, string function)
        {
            if (!initialised)
            {
                Fail(avErr.avErrNotInitialised, "not initialised", function);
                return null;
            }
            string disc = VirtualRecorders.DiscOf(avGetDeviceName(device));
            if (disc == null) Fail(avErr.avErrNoDevice, "no such device: " + device, function);
            return disc;
        }

        private static avErr Fail(avErr error, string text, string function)
        {
            lastError = error;
            lastErrorText = text;
            lastErrorFunction = function;
            state = 0;
            Send(avMsg.avMsgError, error, text);
            return error;
        }

        private static avErr Finish(string function)
        {
            progress = 100;
            state = 0;
            Send(avMsg.avMsgFinished, avErr.avOK, function + " done");
            return avErr.avOK;
        }

        private static void Send(avMsg type, avErr error, string text)
        {
            avMsgStruct msg = new avMsgStruct { Type = type, Error = error, Text = text };
            if (callback != null) callback(callbackData, ref msg);
        }
    }
}
