namespace Ixtelin.Welbevia.PairingControlsModels
{
    /// <summary>
    /// States of a pairing or unpairing operation, raised through the pairing state machine.
    /// </summary>
    public enum PairingOperationState
    {
        None,
        DevicesScanningStart,
        PairedSuccessfully,
        Pairingfailed,
        PairingError,
        Complete,
        UnpairingComplete,
        UnpairingFailed
    }
}
