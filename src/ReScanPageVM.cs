using Ixtelin.Welbevia.Common;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    /// <summary>
    /// Page shown when a scan finds nothing or reports an error; load and unload do nothing.
    /// </summary>
    public class ReScanPageVM : BasePageVM
    {
        /// <summary>
        /// ReScanPageVM default constructor
        /// </summary>
        public ReScanPageVM()
        {
        }

        /// <summary>
        /// ReScanPageVM default onload
        /// </summary>
        public override void OnLoad()
        {

        }

        public override void OnUnLoad()
        {

        }
    }
}
