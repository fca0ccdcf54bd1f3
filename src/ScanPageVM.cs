using Ixtelin.Welbevia.Common;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    /// <summary>
    /// Page shown while a scan runs or after unpairing completes; load and unload do nothing.
    /// </summary>
    public class ScanPageVM : BasePageVM
    {

        /// <summary>
        /// ScanPageVM default constructor
        /// </summary>
        public ScanPageVM()
        {

        }

        /// <summary>
        /// ScanPageVM default onload
        /// </summary>
        public override void OnLoad()
        {

        }

        public override void OnUnLoad()
        {

        }
    }
}
