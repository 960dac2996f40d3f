using AR = System.Xml.Schema.XmlSchemaType;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// The item type of a SOAP-encoded array, as XmlSchemaUtil.FindSoapArrayItemType finds it.
/// </summary>
public interface ISoapArray
{
}

public record SingleDimensionalSoapArray(AR xmlSchemaType) : ISoapArray;
/// <summary>
/// Has no members, so all instances compare equal as records.
/// </summary>
public record MultiDimensionalSoapArray : ISoapArray;
