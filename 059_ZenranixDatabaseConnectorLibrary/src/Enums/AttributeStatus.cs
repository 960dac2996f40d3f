namespace Zenranix.DatabaseConnector.Library.Enums
{
    /// <summary>
    /// Unknown is 0, the default for an unset status.
    /// </summary>
    public enum AttributeStatus
    {
        Unknown,
        NoChange,
        Added,
        Missing,
        UpdateType,
        Matched,

        // Names the entity mapping code uses for the same states.
        Normal = NoChange,
        Unchanged = NoChange,
        Green = Added,
        New = Added,
        Red = Missing,
        Removed = Missing,
        Deleted = Missing,
        DatatypeChanged = UpdateType,
        Changed = UpdateType
    }
}
