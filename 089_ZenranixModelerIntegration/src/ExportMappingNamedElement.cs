/*
 * Base for mapping elements tied to one schema element through an ElementPath. The name and
 * qualified name are read from the path's last step. Equivalence with a schema element requires
 * that element to be an object or value type with an equal Path.
 */
using System.ComponentModel;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("ExportMappings", "NamedMappingElement")]
    [System.Diagnostics.DebuggerDisplay("MappingElement {DisplayPath}")]
    public abstract class ExportMappingNamedElement : ExportMappingElement
    {
        private ElementPath path;

        protected ExportMappingNamedElement(IExportMappingElementContainer container, ElementPath path, int minOccurs, int maxOccurs, bool nillable) : base (container, minOccurs, maxOccurs, nillable)
        {
            this.path = path;
        }

        [Category("XSD")]
        public string Name
        {
            // Reads the local part of the last step's qualified name, so the result has no
            // namespace.
            get { return path.LastStep.QualifiedElementName.Name; }
        }

        [Browsable(false)]
        public XmlQualifiedName QualifiedName
        {
            get { return path.LastStep.QualifiedElementName; }
        }

        [DisplayName("Path")]
        [Category("XSD")]
        public string DisplayPath
        {
            get { return path.ToString(); }
        }

        [System.ComponentModel.Browsable(false)]
        [ModelProperty("Path", RetentionType.Immutable)]
        public ElementPath Path
        {
            get { return path; }
            internal set
            {
                path = value;
            }
        }

        public override bool IsEquivalentTo(Element element)
        {
            // Elements that are neither objects nor value types are never equivalent, even when
            // their paths are equal.
            return element.IsObjectOrValueType && Path == element.Path;
        }
    }
}
