using System;
using Ixtelin.Welbevia.PairingControlsModels;

namespace Ixtelin.Welbevia.PairingControlsVM.Helper
{
    /// <summary>
    /// Manages different events related to pairing
    /// </summary>
    public static class PairingStateMachine
    {
        /// <summary>
        ///  Pairing operation status  
        /// </summary>
        public static event Action<PairingOperationState> OnPairingOperationStatusChanged;

        /// <summary>
        /// Close pairing window request
        /// </summary>
        public static event Action OnClosePairingWindow;

        /// <summary>
        /// pairing Operation Status Change
        /// </summary>
        public static void PairingOperationStatusChanged(PairingOperationState state)
        {
            // With no subscribers the event is null and raising it does nothing.
            OnPairingOperationStatusChanged?.Invoke(state);
        }

        /// <summary>
        /// Close Pairing Window
        /// </summary>
        public static void ClosePairingWindow()
        {
            // Raised by whichever view model wants the pairing window closed; no-op when nothing
            // has subscribed.
            OnClosePairingWindow?.Invoke();
        }
    }
}
