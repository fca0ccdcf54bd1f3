using Ixtelin.Welbevia.Common;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    /// <summary>
    /// Page shown after a pairing error; it holds no state, and load and unload do nothing.
    /// </summary>
    public class RepairDevicePageVM : BasePageVM
    {
        /// <summary>
        /// RepairDevicePageVM default constructor
        /// </summary>
        public RepairDevicePageVM()
        {

        }

        /// <summary>
        /// RepairDevicePageVM default onload
        /// </summary>
        public override void OnLoad()
        {

        }

        public override void OnUnLoad()
        {

        }
    }
}
