/*
 * Where a header schema comes from: predefined, a schema document, or a file.
 */
namespace Zenranix.Modeler.Integration.View
{
    public enum HeaderSchemaSource
    {
        Predefined,
        SchemaDocument,
        File
    }
}
