/*
 * A page view model whose constructor, OnLoad and OnUnLoad are all empty; DongleOperationsVM
 * creates it and calls both hooks, which do nothing.
 */
using Ixtelin.Welbevia.Common;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    public class PairSingleDevicePageVM : BasePageVM
    {
        /// <summary>
        ///PairSingleDevicePageVM default constructor
        /// </summary>
        public PairSingleDevicePageVM()
        {

        }

        public override void OnLoad()
        {

        }

        public override void OnUnLoad()
        {

        }
    }
}
