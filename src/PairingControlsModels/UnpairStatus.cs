namespace Ixtelin.Welbevia.PairingControlsModels
{
    /// <summary>
    /// Outcome of unpairing a paired device.
    /// </summary>
    public enum UnpairStatus
    {
        None,
        Fail
    }
}
