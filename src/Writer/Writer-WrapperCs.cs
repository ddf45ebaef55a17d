using System;
using AVSDKDemo.NativeAPIWrapper;

namespace Writer;

/// <summary>
/// Media Informations
/// </summary>
public struct MediaInfo
{
    public string Bookmark;
    /// <summary>
    /// Kích thước
    /// </summary>
    public long Size;
    /// <summary>
    /// Trạng thái
    /// </summary>
    public string Status;
    /// <summary>
    /// Tốc độ ghi
    /// </summary>
    public int Speed;

    public string ToString()
    {
        // For example, a blank disc of 4700000000 bytes at speed 8 gives "blank, 4700000000 bytes,
        // 8x".
        return Status + ", " + Size + " bytes, " + Speed + "x";
    }
}
/// <summary>
/// Error return from Writer
/// </summary>
public struct ErrAvWriter
{
    /// <summary>
    /// Error message
    /// </summary>
    public string Msg;
    /// <summary>
    /// Function or component producting the error
    /// </summary>
    public string Function;
    /// <summary>
    /// Error code
    /// </summary>
    public int Code;

    public string ToString()
    {
        // For example, Function "avInit", Msg "no device" and Code 5 give "avInit: no device (5)".
        return Function + ": " + Msg + " (" + Code + ")";
    }
}

/// <summary>
/// Writer
/// </summary>
public class Writer : IDisposable
{
    private ErrAvWriter lastErr;

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="verifingResult">if true, verify disk, otherwise skipping</param>
    /// <param name="discChecksum">Original disk's checkSum</param>
    public int Init(bool verifingResult, long discChecksum)
    {
        return Result(NativeAPI.avInit(verifingResult, discChecksum));
    }

    public int GetDevices()
    {
        // This goes around Result, so a failure here never updates the last error; the same holds
        // for GetDeviceName and GetCurrentProgress.
        return NativeAPI.avGetDeviceCount();
    }

    public string GetDeviceName(int deviceNo)
    {
        return NativeAPI.avGetDeviceName(deviceNo);
    }

    /// <summary>
    /// The return type is ValueType so that null can mean failure; on success it is a boxed
    /// MediaInfo.
    /// </summary>
    public ValueType GetMediaInfo(int deviceNo)
    {
        avMediaInfoStruct info;
        if (Result(NativeAPI.avGetMediaInfo(deviceNo, out info)) != 0) return null;
        return new MediaInfo { Bookmark = info.Label, Size = info.Size, Status = info.Blank ? "blank" : "written", Speed = info.Speed };
    }

    public string GetDiscInfo(int deviceNo)
    {
        ValueType info = GetMediaInfo(deviceNo);
        // A null result means the SDK call failed, so the text of the stored last error is
        // returned instead.
        return info == null ? lastErr.ToString() : ((MediaInfo)info).ToString();
    }

    /// <summary>
    /// return progress% + state of current operation
    /// </summary>
    public avProgress GetCurrentProgress()
    {
        double percent;
        int state;
        // The SDK's return value is ignored, and the state is cast without a check, so a number
        // outside avProgressState passes through unchanged.
        NativeAPI.avGetProgress(out percent, out state);
        return new avProgress { Progress = percent, State = (avProgressState)state };
    }

    /// <summary>
    /// Error message
    /// </summary>
    public ErrAvWriter GetLastError()
    {
        return lastErr;
    }

    public int DeviceControl(int deviceNo, avCtrlCmdM cmd)
    {
        return Result(NativeAPI.avDeviceControl(deviceNo, (int)cmd));
    }

    /// <param name="deviceNo"></param>
    /// <param name="mode">avEraseModeM</param>
    public int EraseDisk(int deviceNo, avEraseModeM mode)
    {
        // Only DiscMinimally maps to true; any other value requests a full erase.
        return Result(NativeAPI.avEraseDisc(deviceNo, mode == avEraseModeM.DiscMinimally));
    }

    /// <summary>
    /// write DVD-Video to disc
    /// </summary>
    /// <param name="path">Path + filename</param>
    /// <param name="deviceNo">to which devices</param>
    /// <param name="fullspeed">Write at full speed</param>
    /// <param name="validLabel">Disc label</param>
    public int WriteDvdVideoToDisc(int deviceNo, string path, bool fullspeed, string validLabel)
    {
        return Result(NativeAPI.avWriteFolder(deviceNo, path, null, false, fullspeed, validLabel));
    }

    /// <summary>
    /// write DVD-Video to image file
    /// </summary>
    /// <param name="validLabel">Disc label</param>
    public int WriteDvdVideoToImage(string path, string isoFilename, avMediaTypeM targetMedia, string validLabel)
    {
        // Device -1 together with a file name makes the SDK write an image file; image writes
        // always run at full speed.
        return Result(NativeAPI.avWriteFolder(-1, path, isoFilename, false, true, validLabel));
    }

    /// <summary>
    /// write to Blu-Ray
    /// </summary>
    /// <param name="fullspeed">Write at full speed</param>
    /// <param name="validLabel">Disc label</param>
    public int WriteBdToDisc(int deviceNo, string path, bool fullspeed, string validLabel)
    {
        return Result(NativeAPI.avWriteFolder(deviceNo, path, null, true, fullspeed, validLabel));
    }

    /// <summary>
    /// write Blu-Ray to image file
    /// </summary>
    /// <param name="validLabel">Disc label</param>
    public int WriteBdToImage(string path, string isoFilename, avMediaTypeM targetMedia, string validLabel)
    {
        return Result(NativeAPI.avWriteFolder(-1, path, isoFilename, true, true, validLabel));
    }

    /// <summary>
    /// Write a ISO image file to dics
    /// </summary>
    /// <param name="fullspeed">Write at full speed</param>
    public int WriteIsoImage(int deviceNo, string isoFilename, bool fullspeed)
    {
        return Result(NativeAPI.avWriteImage(deviceNo, isoFilename, fullspeed));
    }

    /// <summary>
    /// IDisposable
    /// </summary>
    protected virtual void Dispose(bool s)
    {
        // The SDK is released on every call, whatever the argument.
        NativeAPI.avRelease();
    }

    /// <summary>
    /// IDisposable
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    // keeps the SDK's error of a call that failed as the last error
    private int Result(avErr err)
    {
        // The last error changes only on failure, so after a successful call it still holds the
        // previous failure.
        if (err != avErr.avOK)
        {
            string msg, function;
            NativeAPI.avGetLastError(out msg, out function);
            lastErr = new ErrAvWriter { Msg = msg, Function = function, Code = (int)err };
        }
        // The raw SDK code is returned so callers can compare it; GetMediaInfo treats any non-zero
        // value as failure.
        return (int)err;
    }
}
/// <summary>
/// Device control commands
/// </summary>
public enum avCtrlCmdM
{
    /// <summary>
    /// Just close current tray
    /// </summary>
    CloseTrayQuick = 4,
    /// <summary>
    /// Reset the lock counter
    /// </summary>
    ResetLockCounter = 3,
    /// <summary>
    /// Close the tray
    /// </summary>
    CloseTray = 2,
    /// <summary>
    /// Open the tray
    /// </summary>
    OpenTray = 1,
    /// <summary>
    /// Force to check media inserted
    /// </summary>
    CheckDisc = 0,
}
/// <summary>
/// Mode of Erasing
/// </summary>
public enum avEraseModeM
{
    DiscMinimally = 1,
    Disc = 0,
}
/// <summary>
/// Disk type (media types)
/// </summary>
public enum avMediaTypeM
{
    HdDvdRam = 44,
    HdDvdR = 41,
    HdDvdRom = 40,
    BdRam = 33,
    BdRSR = 31,
    BdRom = 30,
    DvdPlusRW = 12,
    DvdPlusRDL = 18,
    DvdPlusR = 11,
    DvdRam = 7,
    DvdROW = 13,
    DvdRW = 6,
    DvdRDLJR = 21,
    DvdRDLSR = 20,
    DvdR = 5,
    DvdRom = 4,
    CdRW = 3,
    CdR = 2,
    CdRom = 1,
    Unknown = 0,
}
public struct avProgress
{
    /// <summary>
    /// progress%
    /// </summary>
    public double Progress;
    /// <summary>
    /// state of progress in progress%
    /// </summary>
    public avProgressState State;
}
/// <summary>
/// To which state the Progress% is
/// </summary>
public enum avProgressState
{
    avSTO_Reading = 7,
    avSTO_Verifying = 6,
    avSTO_Erasing = 5,
    avSTO_Formatting = 4,
    avSTO_Finalising = 3,
    avSTO_ScanningFile = 2,
    avSTO_Writing = 1,
    avSTO_NotSpecified = 0,
}
