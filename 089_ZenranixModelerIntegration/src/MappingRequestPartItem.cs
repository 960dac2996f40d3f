/*
 * Represents one entry in a list of request parts: a separator, a header or body section, or a
 * named parameter with an optional type name. ToString builds the text the entry shows.
 */
using System.Xml;

namespace Zenranix.Modeler.Integration
{
  internal class MappingRequestPartItem
  {
    /// <summary>
    /// Only this constructor makes a separator; the others leave IsSeparator false.
    /// </summary>
    public MappingRequestPartItem() { IsSeparator = true; }
    public MappingRequestPartItem(bool isHeader) : this(isHeader, XmlQualifiedName.Empty, XmlQualifiedName.Empty) { }
    public MappingRequestPartItem(bool isHeader, XmlQualifiedName parameterName, XmlQualifiedName parameterTypeName)
    {
      IsHeader = isHeader;
      ParameterName = parameterName;
      ParameterTypeName = parameterTypeName;
    }

    public bool IsSeparator { get; private set; }
    public bool IsHeader { get; private set; }
    public XmlQualifiedName ParameterName { get; private set; }
    public XmlQualifiedName ParameterTypeName { get; private set; }

    public override string ToString()
    {
      if (IsSeparator) return "----------------";
      // With no parameter name the entry is a section title; otherwise it reads, for example,
      // "Body parameter 'id' [int]".
      if (ParameterName.IsEmpty) return IsHeader ? "Header" : "Body";
      string parameterTypeName = ParameterTypeName.IsEmpty ? "" : string.Format(" [{0}]", ParameterTypeName.Name);
      return string.Format("{0} parameter '{1}'{2}", IsHeader ? "Header" : "Body", ParameterName.Name, parameterTypeName);
    }
  }
}
