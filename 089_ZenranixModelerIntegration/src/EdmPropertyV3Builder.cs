/*
 * Writes the CSDL Property and NavigationProperty elements for an entity type's members, adding
 * facets and documentation as the member allows.
 */
using System;
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public class EdmPropertyV3Builder
    {
        private readonly string namespaceName;

        public EdmPropertyV3Builder(string namespaceName)
        {
            this.namespaceName = namespaceName;
        }

        public XElement BuildProperty(IDataMember dataMember, DataType dataType)
        {
            var result = new XElement(Namespaces.edm + "Property",
                new XAttribute("Name", dataMember.GetExposedName()),
                new XAttribute("Type", ConvertToEdmType(dataType)));
            // Nullable appears only for non-nillable members. When the attribute is absent, CSDL
            // treats the property as nullable.
            if (!dataMember.IsNillable)
            {
                result.Add(new XAttribute("Nullable", "false"));
            }
            // MaxLength is written only for string attributes with a limited length.
            if (dataMember is IDataAttribute dataAttribute && dataAttribute.Attribute.Type is StringAttributeType stringAttributeType && !stringAttributeType.HasUnlimitedLength)
            {
                result.Add(new XAttribute("MaxLength", stringAttributeType.Length));
            }
            // System id attributes get the extension attribute isAttribute set to false.
            if (dataMember is ISystemIdDataAttribute)
            {
                result.Add(new XAttribute(Namespaces.mx + "isAttribute", "false"));
            }
            if (dataMember is IHasPublicDocumentation hasPublicDocumentation)
            {
                var documentation = EdmDocumentationBuilder.GetDocumentation(hasPublicDocumentation);
                if (documentation.HasValue)
                {
                    result.Add(documentation.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps the data type kind to an EDM primitive type. For example, Integer becomes Edm.Int64
        /// and DateTime becomes Edm.DateTimeOffset. Any other kind throws, which stops the whole
        /// metadata build.
        /// </summary>
        private string ConvertToEdmType(DataType type)
        {
            switch (type.Kind)
            {
                case DataTypeKind.String:
                    return "Edm.String";

                case DataTypeKind.Integer:
                    return "Edm.Int64";

                case DataTypeKind.Decimal:
                    return "Edm.Decimal";

                case DataTypeKind.DateTime:
                    return "Edm.DateTimeOffset";

                case DataTypeKind.Binary:
                    return "Edm.Binary";

                case DataTypeKind.Boolean:
                    return "Edm.Boolean";

                default:
                    throw new Exception(string.Format("Type {0} is not supported", type));
            }
        }

        /// <summary>
        /// Relationship is the namespace plus the set name, which is how the metadata builder
        /// qualifies each Association element. FromRole is the opposite end and ToRole is this
        /// association's own end.
        /// </summary>
        public XElement BuildNavigationProperty(IDataAssociation dataAssociation, ODataAssociationEnd associationFrom, ODataAssociationEnd associationTo)
        {
            var result = new XElement(Namespaces.edm + "NavigationProperty",
                new XAttribute("Name", dataAssociation.GetExposedName()),
                new XAttribute("Relationship", namespaceName + "." + associationTo.Container.Name),
                new XAttribute("FromRole", associationFrom.Role),
                new XAttribute("ToRole", associationTo.Role));
            var documentation = EdmDocumentationBuilder.GetDocumentation(dataAssociation);
            if (documentation.HasValue)
            {
                result.Add(documentation.Value);
            }

            return result;
        }
    }
}
