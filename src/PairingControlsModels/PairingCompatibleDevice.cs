using System.Collections.Generic;

namespace Ixtelin.Welbevia.PairingControlsModels
{
    /// <summary>
    /// The compatible-devices JSON file: the devices that the receiver can pair.
    /// </summary>
    public class PairingCompatibleDevice
    {
        public List<PairingDevice> PairingDevice { get; set; }
    }

    /// <summary>
    /// One compatible device: its product and edition ID and its English and Chinese names.
    /// </summary>
    public class PairingDevice
    {
        public uint ProductID { get; set; }

        public uint EID { get; set; }

        public string Name { get; set; }

        public string CHSName { get; set; }
    }
}
