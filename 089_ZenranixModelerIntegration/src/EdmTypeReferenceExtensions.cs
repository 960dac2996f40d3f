/*
 * Turns EDMX type references into display text and into factories for modeler attribute types.
 * Display and LocalDisplay both render a collection as "List of" followed by its element type.
 * LocalDisplay also cleans entity type names with ReplaceInvalidChars. ToAttributeType returns a
 * function that builds the attribute type once its owning object exists, or null when the type has
 * no mapping.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Integration
{
    public static class EdmTypeReferenceExtensions
    {
        public static string Display(this IEdmxTypeReference typeReference)
        {
            if (!(typeReference.Definition is IEdmxCollectionType collection))
            {
                return typeReference.Definition.ToString();
            }
            return $"List of {collection.ElementType.Definition}";
        }

        public static string LocalDisplay(this IEdmxTypeReference typeReference)
        {
            // A collection is unwrapped to its element type, so the name is computed the same way
            // for single values and lists.
            var type = (typeReference.Definition as IEdmxCollectionType)?.ElementType.Definition ?? typeReference.Definition;
            var typeName = (type as IEdmxEntityType)?.Name.ReplaceInvalidChars(true) ?? type.ToString();
            return typeReference.Definition is IEdmxCollectionType ? "List of " + typeName : typeName;
        }

        /// <summary>
        /// The result is a deferred factory because the attribute type needs its container, which
        /// callers create first. A null result marks an unsupported type, and the attribute support
        /// checks test for that null.
        /// </summary>
        public static Func<IDocumentObject, IAttributeType> ToAttributeType(this IEdmxTypeReference typeReference)
        {
            // String references are handled before the primitive case so that their MaxLength is
            // carried over.
            if (typeReference is IEdmxStringTypeReference stringTypeReference)
            {
                return container =>
                {
                    var type = new StringAttributeType(container);
                    // A MaxLength of 200 gives Length 200. A missing MaxLength gives Length 0.
                    if (stringTypeReference.MaxLength.HasValue)
                    {
                        type.Length = stringTypeReference.MaxLength.Value;
                    }
                    else
                    {
                        type.Length = 0;
                    }

                    return type;
                };
            }
            if (typeReference.Definition is IEdmxPrimitiveType prim)
            {
                return prim.ToAttributeType();
            }

            return null;
        }
    }
}
