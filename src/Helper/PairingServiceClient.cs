/*
 * Wraps the dual-dongle client so callers can query, scan, pair, unpair and reset the receiver of
 * the device currently chosen in application settings. Every request is built from that current
 * device, which is converted again on each call, so changing the setting redirects later calls.
 * Pairing and unpairing results are pushed to the static PairingStateMachine event, so other views
 * can react without holding this object. A successful pair or unpair also resets the receiver
 * before the event is raised.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Contract.Common;
using Contract.DeviceResetLib;
using Contract.DualDongleLib;
using Ixtelin.Welbevia.Common;
using Ixtelin.Welbevia.PairingControlsModels;
using Ixtelin.Welbevia.PairingControlsVM.Interface;

namespace Ixtelin.Welbevia.PairingControlsVM.Helper
{
    public class PairingServiceClient : IPairingServiceClient
    {
        #region Fields

        /// <summary>
        /// Injected transport that carries every request this class sends.
        /// </summary>
        private IDualDongleClient dualDongleClient;

        #endregion Fields

        #region Ctor

        public PairingServiceClient(IDualDongleClient dualDongleClient)
        {
            this.dualDongleClient = dualDongleClient;
        }

        #endregion Ctor

        #region Methods

        public async Task<DualDongle> GetCurrentDevicePairingInfo()
        {
            var device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            // Status is looked up by the converted device's handle rather than by the whole
            // device.
            return await dualDongleClient.GetDeviceConnectionStatus(device.Handle);
        }

        public async Task<bool> StartScanningDevices()
        {
            DualDongle dualDongle = new DualDongle()
            {
                Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice),
            };

            // The scan request carries only the device, with no pairing status or device lists.
            return await dualDongleClient.ScanDualDongleDevicesAsync(dualDongle);
        }

        public async Task<bool> StartPairingAsync(Device pairingDevice)
        {
            DualDongle dualDongle = new DualDongle()
            {
                Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice),
                PairingStatus = DevicePairingStatus.Pair,
                PairedDevices = new List<PairedDevice>()
                {
                    new PairedDevice()
                    {
                        // The target is named by product and edition ID only, inside a one-item
                        // list.
                        Product_ID = pairingDevice.Product_ID,
                        Edition_ID = pairingDevice.Edition_ID
                    }
                }
            };

            var isPairingStarted = await dualDongleClient.PairDeviceAsync(dualDongle);

            if (isPairingStarted)
            {
                // After a pairing request is accepted the receiver is reset and subscribers hear
                // the success state.
                ResetDevice();
                PairingStateMachine.PairingOperationStatusChanged(PairingOperationState.PairedSuccessfully);
            }
            // A false result raises no state event, so callers must act on the return value
            // themselves.
            return isPairingStarted;
        }

        public async Task<bool> StartUnpairingAsync(DongleDevice dongleDevice)
        {
            DualDongle dualDongle = new DualDongle()
            {
                Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice),
                UnpairDevices = new List<UnPairDevice>()
                {
                    new UnPairDevice()
                    {
                        // Unpairing names the target by product ID alone, without the edition ID
                        // that pairing sends.
                        Product_ID = dongleDevice.Device.Product_ID
                    }
                }
            };

            var isUnpairingStarted = await dualDongleClient.UnpairDeviceAsync(dualDongle);
            if (isUnpairingStarted)
            {
                // The receiver is reset, and the home page and the window hear that unpairing
                // completed.
                ResetDevice();
                PairingStateMachine.PairingOperationStatusChanged(PairingOperationState.UnpairingComplete);
                return isUnpairingStarted;
            }

            // Unlike pairing, a rejected unpair request is also announced, as UnpairingFailed.
            PairingStateMachine.PairingOperationStatusChanged(PairingOperationState.UnpairingFailed);
            return isUnpairingStarted;
        }

        public void ResetDevice()
        {
            DeviceReset deviceReset = new DeviceReset()
            {
                Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice),
                Type = DeviceResetType.Reset,
                Option = DeviceResetOption.Now
            };

            // Asks for an immediate reset of the current device's receiver. This runs after both
            // accepted pairing and accepted unpairing.
            dualDongleClient.ResetDongle(deviceReset);
        }

        #endregion Methods
    }
}
