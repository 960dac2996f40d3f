namespace Zenranix.DataImporter.Implementations.Model
{
    /// <summary>
    /// Attribute types a template column can have; the member names are the data type names the
    /// web editor sends.
    /// </summary>
    public enum AttributeTypeEnum
    {
        AutoNumber,
        Binary,
        String,
        Boolean,
        Decimal,
        Enumeration,
        Integer,
        Long
    }
}
