/*
 * Holds one row of the pairing pages: the contract Device it stands for, with the name, picture,
 * product type, paired flag and unpairing state that views bind to. Each setter stores its value
 * and then raises PropertyChanged through ObservableObjectModel. None of them compares with the
 * old value, so a bound view refreshes on every assignment, even when the value is unchanged.
 */
using Contract.Common;
using Ixtelin.Welbevia.Common;

namespace Ixtelin.Welbevia.PairingControlsModels
{
    /// <summary>
    /// A device as the pairing pages show it: paired to the receiver or found by a scan, with its
    /// name, picture and unpairing state.
    /// </summary>
    public class DongleDevice : ObservableObjectModel
    {
        #region "Veriables"

        /// <summary>
        /// Its product and edition IDs are the keys for the name and picture, and unpairing removes
        /// paired devices by its Product_ID.
        /// </summary>
        private Device device;

        /// <summary>
        /// Empty when the compatible-devices file does not list this product and edition, as the
        /// helper tests show.
        /// </summary>
        private string deviceName;

        /// <summary>
        /// A pack URI ending in "&lt;product&gt;_&lt;edition&gt;.png", for example "5_2.png" for
        /// product 5 edition 2, or a default picture when the device is not listed.
        /// </summary>
        private string pluginImagePath;

        private ProductType deviceType;

        private bool isDevicePaired;

        private bool isUnpairedStarted;

        private UnpairStatus unpairStatus;

        #endregion

        #region "Properties"

        public Device Device
        {
            get { return device; }
            set
            {
                device = value;
                OnPropertyChanged(nameof(Device));
            }
        }

        public string DeviceName
        {
            get { return deviceName; }
            set
            {
                deviceName = value;
                OnPropertyChanged(nameof(DeviceName));
            }
        }

        public string PluginImagePath
        {
            get { return pluginImagePath; }
            set
            {
                pluginImagePath = value;
                OnPropertyChanged(nameof(PluginImagePath));
            }
        }

        public ProductType DeviceType
        {
            get { return deviceType; }
            set
            {
                deviceType = value;
                OnPropertyChanged(nameof(DeviceType));
            }
        }

        public bool IsDevicePaired
        {
            get { return isDevicePaired; }
            set
            {
                isDevicePaired = value;
                OnPropertyChanged(nameof(IsDevicePaired));
            }
        }

        public bool IsUnpairedStarted
        {
            get { return isUnpairedStarted; }
            set
            {
                isUnpairedStarted = value;
                OnPropertyChanged(nameof(IsUnpairedStarted));
            }
        }

        public UnpairStatus UnpairStatus
        {
            get { return unpairStatus; }
            set
            {
                unpairStatus = value;
                OnPropertyChanged(nameof(UnpairStatus));
            }
        }

        #endregion
    }
}
