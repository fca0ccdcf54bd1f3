using Ixtelin.Welbevia.Common;

namespace Ixtelin.Welbevia.PairingControlsVM
{
    /// <summary>
    /// BasePageVM class is created to act as a base class for all the VM presented during the pairing/ Scanning Process main window
    /// </summary>
    public abstract class BasePageVM : ObservableObjectModel
    {
        /// <summary>
        /// OnLoad method to be implemeted by the derieved classes for further development
        /// </summary>
        public abstract void OnLoad();

        /// <summary>
        /// OnUnLoad method to be implemeted by the derieved classes for further development
        /// </summary>
        public abstract void OnUnLoad();
    }
}
