namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

/// <summary>
/// The kinds of attribute types, one for each IAttributeType interface.
/// </summary>
public enum AttributeType
{
    AutoNumber,
    Binary,
    Boolean,
    DateTime,
    Decimal,
    Enumeration,
    HashedString,
    Integer,
    Long,
    String,
}
