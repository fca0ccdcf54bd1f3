// Stand-in for the device service's contract (Contract.DualDongle): the scanning types and the
// client on which the service's scanning and pairing status events arrive.
using System;
using System.Collections.Generic;
using Contract.Common;

namespace Contract.DualDongle
{
    /// <summary>
    /// Levels of the scanning status event.
    /// </summary>
    public enum DeviceScanningStatus
    {
        Scanning,
        Completed,
        Error
    }

    /// <summary>
    /// A device in pairing mode that a scan found.
    /// </summary>
    public class ScannedDevices
    {
        public uint Product_ID { get; set; }

        public uint Edition_ID { get; set; }

        public uint Layout { get; set; }

        public ProductType Type { get; set; }
    }

    /// <summary>
    /// Events that the device service raises for a receiver.
    /// </summary>
    public interface IDeviceEventsClient
    {
        event Action<Device, uint> OnDevicePairingStatusChanged;

        event Action<Device, uint, uint, List<ScannedDevices>> OnDeviceScanningStatusChanged;
    }

    /// <summary>
    /// The one events client of the process; the device service raises its events through it.
    /// </summary>
    public class DeviceEventsClient : IDeviceEventsClient
    {
        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public event Action<Device, uint> OnDevicePairingStatusChanged;

        public event Action<Device, uint, uint, List<ScannedDevices>> OnDeviceScanningStatusChanged;

        private DeviceEventsClient()
        {
        }

        public static DeviceEventsClient getInstance()
        {
            return instance;
        }

        public void DevicePairingStatusChanged(Device device, uint level)
        {
            OnDevicePairingStatusChanged?.Invoke(device, level);
        }

        public void DeviceScanningStatusChanged(Device device, uint level, uint numOfDevice, List<ScannedDevices> scannedDevices)
        {
            OnDeviceScanningStatusChanged?.Invoke(device, level, numOfDevice, scannedDevices);
        }
    }
}
