// Stand-in for the device service's contract (Contract.DualDongleLib): only the members that the
// pairing view models use.
using System.Collections.Generic;
using Contract.Common;

namespace Contract.DualDongleLib
{
    /// <summary>
    /// Pairing status of a request, and the levels of the pairing status event.
    /// </summary>
    public enum DevicePairingStatus
    {
        Pair,
        PairingDevices,
        Paired,
        Error,
        PairingError
    }

    /// <summary>
    /// A device paired to the receiver, or one to pair.
    /// </summary>
    public class PairedDevice
    {
        public uint Product_ID { get; set; }

        public uint Edition_ID { get; set; }
    }

    /// <summary>
    /// A device to unpair from the receiver.
    /// </summary>
    public class UnPairDevice
    {
        public uint Product_ID { get; set; }
    }

    /// <summary>
    /// A receiver with the devices paired to it; requests to the service carry one too.
    /// </summary>
    public class DualDongle
    {
        public Device Device { get; set; }

        public DevicePairingStatus PairingStatus { get; set; }

        public List<PairedDevice> PairedDevices { get; set; }

        public List<UnPairDevice> UnpairDevices { get; set; }
    }
}
