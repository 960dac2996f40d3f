namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// Whether a contract is updated in place or switched to another one.
    /// </summary>
    public enum ContractSwitchType
    {
        Update,
        Switch
    }
}
