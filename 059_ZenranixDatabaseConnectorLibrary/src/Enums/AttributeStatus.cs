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
        UpdateType
    }
}
