using AR = System.Xml.Schema.XmlSchemaType;

namespace Zenranix.Modeler.Integration;

public record SingleDimensionalSoapArray(AR xmlSchemaType) : ISoapArray;
/// <summary>
/// Has no members, so all instances compare equal as records.
/// </summary>
public record MultiDimensionalSoapArray : ISoapArray;
