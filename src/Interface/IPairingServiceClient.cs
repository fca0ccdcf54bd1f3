using System.Threading.Tasks;
using Contract.Common;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.PairingControlsModels;

namespace Ixtelin.Welbevia.PairingControlsVM.Interface
{
    /// <summary>
    /// Interface to support client for dual dongle and async pairing/unpairing request
    /// </summary>
    public interface IPairingServiceClient
    {
        /// <summary>
        /// Get current device connection status
        /// </summary>
        Task<DualDongle> GetCurrentDevicePairingInfo();

        /// <summary>
        /// Start scanning async available dongle pair
        /// </summary>
        Task<bool> StartScanningDevices();

        /// <summary>
        /// Start pairing device async
        /// </summary>
        Task<bool> StartPairingAsync(Device pairingDevice);

        /// <summary>
        /// Start unpairing device async
        /// </summary>
        Task<bool> StartUnpairingAsync(DongleDevice dongleDevice);

        /// <summary>
        /// Reset the device
        /// </summary>
        void ResetDevice();
    }
}
