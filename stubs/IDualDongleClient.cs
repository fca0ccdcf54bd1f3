// Stand-in for the device service's client interface: the calls as PairingServiceClient makes them.
using System.Threading.Tasks;
using Contract.DeviceResetLib;
using Contract.DualDongleLib;

namespace Ixtelin.Welbevia.Common
{
    /// <summary>
    /// Requests to the background device service for a receiver.
    /// </summary>
    public interface IDualDongleClient
    {
        /// <summary>
        /// The receiver with its paired devices; null when the service does not know the handle.
        /// </summary>
        Task<DualDongle> GetDeviceConnectionStatus(uint handle);

        Task<bool> ScanDualDongleDevicesAsync(DualDongle dualDongle);

        Task<bool> PairDeviceAsync(DualDongle dualDongle);

        Task<bool> UnpairDeviceAsync(DualDongle dualDongle);

        Task<bool> ResetDongle(DeviceReset deviceReset);
    }
}
