// Stand-in for the background device service and the one receiver it drives. It keeps the
// receiver's paired devices and the devices in pairing mode within its reach, changes them as
// requests come, and raises the scanning and pairing status events through DeviceEventsClient.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Contract.Common;
using Contract.DeviceResetLib;
using Contract.DualDongle;
using Contract.DualDongleLib;

namespace Ixtelin.Welbevia.Common
{
    public class StandInDualDongleClient : IDualDongleClient
    {
        private readonly Device receiver;

        private readonly List<PairedDevice> pairedDevices;

        private readonly List<ScannedDevices> devicesInReach;

        private readonly DeviceEventsClient events = DeviceEventsClient.getInstance();

        public StandInDualDongleClient(Device receiver, IEnumerable<PairedDevice> pairedDevices, IEnumerable<ScannedDevices> devicesInReach)
        {
            this.receiver = receiver;
            this.pairedDevices = pairedDevices.ToList();
            this.devicesInReach = devicesInReach.ToList();
        }

        /// <summary>
        /// The reset requests that the receiver has had, in order.
        /// </summary>
        public List<DeviceReset> Resets { get; } = new List<DeviceReset>();

        public Task<DualDongle> GetDeviceConnectionStatus(uint handle)
        {
            if (handle != receiver.Handle)
            {
                return Task.FromResult<DualDongle>(null);
            }
            return Task.FromResult(new DualDongle() { Device = receiver, PairedDevices = pairedDevices.ToList() });
        }

        /// <summary>
        /// Reports Scanning, then Completed with the devices in reach that are not paired yet.
        /// </summary>
        public Task<bool> ScanDualDongleDevicesAsync(DualDongle dualDongle)
        {
            if (!IsReceiver(dualDongle.Device))
            {
                return Task.FromResult(false);
            }
            events.DeviceScanningStatusChanged(receiver, (uint)DeviceScanningStatus.Scanning, 0, new List<ScannedDevices>());
            var found = devicesInReach.Where(d => !pairedDevices.Any(p => p.Product_ID == d.Product_ID && p.Edition_ID == d.Edition_ID)).ToList();
            events.DeviceScanningStatusChanged(receiver, (uint)DeviceScanningStatus.Completed, (uint)found.Count, found);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Pairs each requested device that is in reach (PairingDevices, then Paired); one out of
        /// reach reports PairingError. Answers whether every requested device is paired.
        /// </summary>
        public Task<bool> PairDeviceAsync(DualDongle dualDongle)
        {
            if (!IsReceiver(dualDongle.Device))
            {
                return Task.FromResult(false);
            }
            var allPaired = true;
            foreach (var device in dualDongle.PairedDevices)
            {
                events.DevicePairingStatusChanged(receiver, (uint)DevicePairingStatus.PairingDevices);
                if (devicesInReach.Any(d => d.Product_ID == device.Product_ID && d.Edition_ID == device.Edition_ID))
                {
                    pairedDevices.Add(new PairedDevice() { Product_ID = device.Product_ID, Edition_ID = device.Edition_ID });
                    events.DevicePairingStatusChanged(receiver, (uint)DevicePairingStatus.Paired);
                }
                else
                {
                    allPaired = false;
                    events.DevicePairingStatusChanged(receiver, (uint)DevicePairingStatus.PairingError);
                }
            }
            return Task.FromResult(allPaired);
        }

        /// <summary>
        /// Removes the paired devices with the requested product IDs; false when there was none.
        /// </summary>
        public Task<bool> UnpairDeviceAsync(DualDongle dualDongle)
        {
            if (!IsReceiver(dualDongle.Device))
            {
                return Task.FromResult(false);
            }
            var removed = 0;
            foreach (var device in dualDongle.UnpairDevices)
            {
                removed += pairedDevices.RemoveAll(p => p.Product_ID == device.Product_ID);
            }
            return Task.FromResult(removed > 0);
        }

        public Task<bool> ResetDongle(DeviceReset deviceReset)
        {
            Resets.Add(deviceReset);
            return Task.FromResult(IsReceiver(deviceReset.Device));
        }

        private bool IsReceiver(Device device)
        {
            return device.Handle == receiver.Handle;
        }
    }
}
