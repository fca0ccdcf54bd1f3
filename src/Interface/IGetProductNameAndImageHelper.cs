using Contract.Common;

namespace Ixtelin.Welbevia.PairingControlsVM.Interface
{
    /// <summary>
    /// Interface for get device information
    /// </summary>
    public interface IGetProductNameAndImageHelper
    {
        #region Methods

        /// <summary>
        /// Get Dual dongle compatible devices info
        /// </summary>
        void GetDualDongleCompatibleDevicesInfoFromFile();

        /// <summary>
        /// Get device name to be rendered on screen
        /// </summary>
        string GetProductName(Device device);

        /// <summary>
        /// Get device image path to be rendered on screen
        /// </summary>
        string GetPluginImagePath(Device device);

        /// <summary>
        /// Get default device image to be rendered on screen based on pairing type
        /// </summary>
        string GetDefaultPluginImagePath(string pairingType);

        #endregion
    }
}
