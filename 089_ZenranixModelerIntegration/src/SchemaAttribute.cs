/*
 * Holds an attribute's primitive type, its use and three facets, and passes the schema and
 * qualified name to the base class.
 */
using System.Diagnostics;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// Represents an XML schema attribute, defined at a complex type
  /// </summary>
  [DebuggerDisplay("SchemaAttribute {XmlQualifiedName}")]
  public class SchemaAttribute : SchemaBaseElement, ISchemaAttribute
  {
    public SchemaAttribute(Schema schema, string xmlQualifiedName) : base(schema, xmlQualifiedName) { }

    public PrimitiveType Type { get; set; }
    public SchemaAttributeUse Use { get; set; }

    #region Facets

    /// <summary>
    /// Facet properties are stored as given, with no check here against Type.
    /// </summary>
    public FractionDigitsSchemaFacet FractionDigits { get; set; }
    public TotalDigitsSchemaFacet TotalDigits { get; set; }
    public MaxLengthSchemaFacet MaxLength { get; set; }

    #endregion
  }
}
