using TORBENIX.Basics;

namespace DrvBasics
{
    /// <summary>
    /// Where a folder is burnt to: the device kept in the authoring preferences (WriterDevice) and its speed
    /// (ReduceWriteSpeed). A device given as a path or drive ("d:\...", "/media/...") is an external device
    /// the folder is copied to.
    /// </summary>
    public class _DiskBurnerId
    {
        public string DestDevice;
        public int DestSpeed;
        public bool IsUnixLike;

        public _DiskBurnerId(string folder)
        {
            AuthoringPreferences prefs = new AuthoringPreferences();
            DestDevice = prefs.WriterDevice;
            // 4 when a reduced write speed is set, otherwise 0.
            DestSpeed = prefs.ReduceWriteSpeed ? 4 : 0;
            // True for any device text with a colon, slash or backslash. A null device gives
            // false.
            IsUnixLike = DestDevice != null && (DestDevice.Contains(":") || DestDevice.Contains("/") || DestDevice.Contains("\\"));
        }
    }
}
