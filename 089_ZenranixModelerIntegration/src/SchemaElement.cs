namespace Zenranix.Modeler.Integration
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// One particle of a content model: a value, choice or grouping element with occurrence limits
    /// and nested children.
    /// </summary>
    public class SchemaElement : SchemaBaseElement, ISchemaElement
    {
        public SchemaElement(Schema schema, ElementType elementType, string xmlQualifiedName)
            : base(schema, xmlQualifiedName)
        {
            this.ElementType = elementType;

            // Defaults match XML Schema, where minOccurs and maxOccurs are 1 when absent.
            this.MinOccurs = 1;
            this.MaxOccurs = 1;
            this.Nillable = false;

            this.ExpectedContentTypes = string.Empty;

            this.Children = new List<ISchemaElement>();
        }

        /// <summary>
        /// Unnamed form, used for particles such as choices or groups that have no element name.
        /// </summary>
        public SchemaElement(Schema schema, ElementType elementType)
            : this(schema, elementType, string.Empty)
        {
        }

        /// <summary>
        /// Gets the children  for the direct children of this element.
        /// </summary>
        /// <value>The children.</value>
        public IList<ISchemaElement> Children { get; }

        /// <summary>
        /// Adds a child element to this element.
        /// </summary>
        /// <param name="child">The child.</param>
        public void AddChildElement(ISchemaElement child)
        {
            this.Children.Add(child);
        }

        /// <summary>
        /// Gets or sets the OccursMin.
        /// </summary>
        /// <value>The OccursMin.</value>
        public int MinOccurs { get; set; }

        /// <summary>
        /// Gets or sets the OccursMax.
        /// </summary>
        /// <value>The OccursMax.</value>
        public int MaxOccurs { get; set; }

        /// <summary>
        /// Gets or sets the Nillable.
        /// </summary>
        /// <value>The Nillable.</value>
        public bool Nillable { get; set; }

        /// <summary>
        /// Gets or sets the ExpectedContentTypes.
        /// </summary>
        /// <value>The ExpectedContentTypes.</value>
        public string ExpectedContentTypes { get; set; }

        /// <summary>
        /// Gets the type of the element.
        /// </summary>
        /// <value>The type of the element.</value>
        public ElementType ElementType { get; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public ISchemaType SchemaType { get; set; }

        /// <summary>
        /// Allows decimal numbers. Used when reading the XML schema.
        /// </summary>
        /// <param name="occurrence">The occurrence.</param>
        public void SetMinOccurs(decimal occurrence)
        {
            // decimal.MaxValue stands for "unbounded" and maps to -1; other values are cast to
            // int, dropping any fraction.
            this.MinOccurs = occurrence == decimal.MaxValue ? -1 : (int)occurrence;
        }

        /// <summary>
        /// Allows decimal numbers. Used when reading the XML schema.
        /// </summary>
        /// <param name="occurrence">The occurrence.</param>
        public void SetMaxOccurs(decimal occurrence)
        {
            // Same mapping as minimum: unbounded becomes -1, so a MaxOccurs of -1 means no upper
            // limit and 1 means single.
            this.MaxOccurs = occurrence == decimal.MaxValue ? -1 : (int)occurrence;
        }

        public override string DebuggerDisplay
        {
            get
            {
                var result = base.DebuggerDisplay;
                // Only values that differ from the defaults are shown, to keep the debugger line
                // short.
                if (this.MinOccurs != 1)
                {
                    result += $" MinOccurs={this.MinOccurs}";
                }

                if (this.MaxOccurs != 1)
                {
                    result += $" MaxOccurs={this.MaxOccurs}";
                }

                if (this.Nillable)
                {
                    result += $" Nillable={this.Nillable}";
                }

                if (this.Children.Any())
                {
                    result += $" Children={this.Children.Count}";
                }

                return result;
            }
        }
    }
}
