/*
 * Decides which EDM properties become attributes and creates them. A property is supported only if
 * it is structural, has a mappable type and is not marked as kept out of the content.
 * CreateAttribute applies that check, skips any property named "Id", and then adds an Attr to the
 * entity. It also records an ODataAttribute that links the EDM name to the new attribute.
 */
using System;
using System.Linq;
using Microsoft.Data.Edm;
using Microsoft.Data.Edm.Values;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public static class EdmPropertyExtensions
    {
        public static Result IsSupported(this IEdmProperty property, IEdmModel model)
        {
            if (property.PropertyKind != EdmPropertyKind.Structural ||
                property.Type.ToAttributeType() == null)
                return Result.Failure("The type of this attribute is not supported");

            // The only supported attributes are the ones that are kept within the content. Other attributes are just
            // metadata.
            if (!property.IsKeepInContent(model))
                return Result.Failure("This attribute is not in the content, which is not supported");

            return Result.Success();
        }
        
        public static bool IsKeepInContent(this IEdmProperty property, IEdmModel model)
        {
            // Only an FC_KeepInContent annotation with the exact string value "false" excludes the
            // property. A missing annotation or any other value counts as in content.
            var annotation = model.DirectValueAnnotations(property)
                .FirstOrDefault(a => a.Name == "FC_KeepInContent" && a.Value is IEdmStringValue { Value: "false" });
            return annotation is null;
        }

        public static Attr CreateAttribute(this IEdmProperty property, ODataEntity oDataEntity, IEdmModel model)
        {
            if (property.IsSupported(model).Failed)
                return null;

            // The comparison ignores case, so "id", "ID" and "Id" are all skipped.
            if (property.Name.Equals("Id", StringComparison.OrdinalIgnoreCase))
                return null;

            var entity = oDataEntity.Entity;

            var attributeName = NameUtil.ReplaceInvalidChars(entity.GetUniqueAttributeName(property.Name, true), true);

            var attrTypeFunc = property.Type.ToAttributeType();

            var attribute = new Attr(entity, attributeName);
            // The type factory needs the attribute instance, so the type can only be assigned
            // after the Attr is constructed.
            attribute.Type = attrTypeFunc(attribute);

            entity.AddAttribute(attribute);

            // The record stores the original EDM property name, while the domain attribute may
            // carry an adjusted, unique name.
            var oDataAttribute = new ODataAttribute(oDataEntity)
            {
                Name = property.Name,
                AttributeId = attribute.Identifier
            };
            oDataEntity.Attributes.Add(oDataAttribute);

            return attribute;
        }
    }
}
