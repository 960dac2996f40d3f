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
        CALLABLE,
        SELECTROWSCOUNT,

        // Names the live preview, the build step and the document code use for the same kinds.
        Inferred = UNKNOWN,
        Query = SELECT,
        Statement = NONSELECT,
        Callable = CALLABLE,
        StoredProcedure = CALLABLE,
        CUSTOM_QUERY = CALLABLE
    }
}
