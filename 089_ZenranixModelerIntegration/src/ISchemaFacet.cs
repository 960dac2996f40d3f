namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A restriction facet read from an XML schema type (max length, fraction digits, total digits).
    /// </summary>
    public interface ISchemaFacet
    {
    }
}
