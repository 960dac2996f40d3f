/*
 * Builds a new exposed attribute for a domain-model attribute inside the given container. It keeps
 * the attribute's name as the original name and uses a value element type. The primitive type is
 * mapped from the attribute's data type.
 */
using System;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration
{
#pragma warning disable 612
    public static class ExposedAttributeFactory
    {
        public static ExposedAttribute Create(ExposedEntityBase container, IAttr attr)
        {
            string attrName = attr.Name;

            var exposedAttribute = new ExposedAttribute(container, attr.Identifier)
            {
                OriginalName  = attrName,
                ElementType   = ElementType.Value,
                PrimitiveType = DataTypeUtil.ToPrimitiveType(attr.Type.GetDataType()),
                MinOccurs     = 0,
                MaxOccurs     = 1,
                Nillable      = true,
            };
            return exposedAttribute;
        }
    }
#pragma warning restore 612
}
