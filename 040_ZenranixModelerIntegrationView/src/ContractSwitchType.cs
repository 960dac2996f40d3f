namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Whether a contract is updated in place or switched to another one; UpToDate looks only at
    /// the most recent endpoint.
    /// </summary>
    public enum ContractSwitchType
    {
        Update,
        Switch,
        UpToDate
    }
}
