/*
 * Base for schema elements and types. It keeps the owning schema and the qualified name, starts
 * both messages as empty strings rather than null, and builds a debugger label with the name
 * prefixed against the schema's target namespace.
 */
namespace Zenranix.Modeler.Integration
{
    using System.Diagnostics;
    using Zenranix.Common;

    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public abstract class SchemaBaseElement
    {
        protected SchemaBaseElement(Schema schema, string xmlQualifiedName)
        {
            this.Schema = schema;
            this.XmlQualifiedName = xmlQualifiedName;
            this.ErrorMessage = string.Empty;
            this.WarningMessage = string.Empty;
        }

        protected Schema Schema { get; }

        /// <summary>
        /// Gets the name of this element.
        /// </summary>
        /// <value>The name of this element.</value>
        public string XmlQualifiedName { get; }

        public string ErrorMessage { get; set; }

        public string WarningMessage { get; set; }

        [UsedImplicitly]
        public virtual string DebuggerDisplay => $"{this.GetType()} Name={XmlSchemaUtil.GetPrefixedName(this.XmlQualifiedName, this.Schema.TargetNamespace)}";
    }
}
