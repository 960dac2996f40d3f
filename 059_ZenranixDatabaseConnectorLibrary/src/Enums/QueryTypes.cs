namespace Zenranix.DatabaseConnector.Library.Enums
{
    /// <summary>
    /// UNKNOWN is 0, the default for an unclassified query.
    /// </summary>
    public enum QueryTypes
    {
        UNKNOWN,
        SELECT,
        NONSELECT,
        CALLABLE
    }
}
