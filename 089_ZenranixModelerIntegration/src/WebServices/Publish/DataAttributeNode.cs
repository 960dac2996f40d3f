/*
 * Is the editing tree leaf for one attribute. BuildDataMember turns it into a DataAttribute
 * carrying the attribute identifier when it is checked. It also refuses to mark Boolean attributes
 * optional.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    public class DataAttributeNode : DataMemberNode
    {
        readonly Attr attribute;

        public DataAttributeNode(DataMemberTree model, Attr attribute, string elementName) :
            base(model, elementName)
        {
            this.attribute = attribute;
        }

        public Attr Attribute
        {
            get
            {
                return attribute;
            }
        }

        public override string Name
        {
            get
            {
                return attribute.Name;
            }
        }

        public override string Type
        {
            get
            {
                return DataType.FromAttribute(attribute).ToString();
            }
        }

        public override Image Image
        {
            get
            {
                return ImageRegistry.Get(attribute);
            }
        }

        public override bool IsOptional
        {
            get
            {
                return base.IsOptional;
            }
            set
            {
                // Rejects the value with an error dialog and keeps the old flag, mirroring the
                // problem DataAttribute.Check reports.
                if (value && attribute.Type == AttributeType.Boolean)
                {
                    Dialogs.Error("Boolean attributes cannot be optional.");
                    return;
                }
                base.IsOptional = value;
            }
        }

        internal override DataMember BuildDataMember(IDocumentObject container)
        {
            return IsChecked ? new DataAttribute(container, Attribute.Identifier, ElementName, IsOptional) : null;
        }
    }
}
