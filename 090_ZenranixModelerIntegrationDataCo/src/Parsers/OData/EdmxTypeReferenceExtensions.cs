/*
 * Converts EDMX type references to Zenranix types. An entity reference resolves to the schema
 * entity with the same qualified name, wrapped as a single or list type. A string reference, an
 * enum reference or a primitive definition becomes a primitive type. ToReturnType builds an action
 * return type and records whether actions support it.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
	internal static class EdmxTypeReferenceExtensions
	{
		[CanBeNull]
		public static IZenranixType ToZenranixType(this IEdmxTypeReference typeReference, ISchema schema)
		{
			var entityTypeReference = typeReference as IEdmxEntityTypeReference;
			if (entityTypeReference != null)
			{
				// Entity is null when no schema entity has this qualified name; the wrapper is
				// still created.
				var entity = schema.Entities.FirstOrDefault(e => e.QualifiedName == entityTypeReference.EntityTypeFullName);
				return !entityTypeReference.IsCollection
					? new EntityZenranixType(entityTypeReference.Name, entity)
					: new ListZenranixType(entityTypeReference.Name, entity);
			}
			return ToPrimitiveZenranixType(typeReference);
		}

		[CanBeNull]
		public static IPrimitiveZenranixType ToPrimitiveZenranixType(this IEdmxTypeReference typeReference)
		{
			var stringTypeRef = typeReference as IEdmxStringTypeReference;
			if (stringTypeRef != null)
			{
				if (stringTypeRef.MaxLength != null)
				{
					// Without MaxLength the string type is built with its default length.
					return new StringZenranixType(stringTypeRef.MaxLength.Value);
				}
				return new StringZenranixType();
			}
			var enumTypeRef = typeReference as IEdmxEnumTypeReference;
			if (enumTypeRef != null)
			{
				return new EnumerationZenranixType(enumTypeRef.Name, enumTypeRef.EnumTypeFullName);
			}
			// Null for any definition that is not a primitive type.
			return (typeReference.Definition as IEdmxPrimitiveType)?.ToZenranixType();
		}

		public static ReturnType ToReturnType(this IEdmxTypeReference typeReference, ISchema schema)
		{
			IZenranixType type = typeReference.ToZenranixType(schema);
			// Support is judged on the original type, before Long is replaced; a null type is
			// unsupported.
			var platformSupport = type.IsSupportedInAction() ? PlatformSupport.Supported() : PlatformSupport.Create(Reason.ReturnTypeNotSupported);

			// Long return types are reported with an integer type.
			type = type is LongZenranixType ? new IntegerZenranixType() : type;
			return new ReturnType
			{
				OriginalType = typeReference.Definition.ToString(),
				ZenranixType = type,
				PlatformSupport = platformSupport
			};
		}
	}
}
