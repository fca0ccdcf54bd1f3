// Stand-in for the device service's contract (Contract.DeviceResetLib): only the members that the
// pairing view models use.
using Contract.Common;

namespace Contract.DeviceResetLib
{
    public enum DeviceResetType
    {
        Reset
    }

    public enum DeviceResetOption
    {
        Now
    }

    /// <summary>
    /// A request to reset a device.
    /// </summary>
    public class DeviceReset
    {
        public Device Device { get; set; }

        public DeviceResetType Type { get; set; }

        public DeviceResetOption Option { get; set; }
    }
}
