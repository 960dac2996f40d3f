namespace Zenranix.Modeler.WebServices
{
    /// <summary>
    /// Where a header schema comes from.
    /// </summary>
    public enum HeaderSchemaSource
    {
        Predefined,
        SchemaDocument,
        File
    }
}
