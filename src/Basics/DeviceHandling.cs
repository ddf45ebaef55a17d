namespace TORBENIX.Basics
{
    // How the recordings of a receiver are handled (an entry of the device list's DeviceHandling table)
    public class DeviceHandling
    {
    }
}
