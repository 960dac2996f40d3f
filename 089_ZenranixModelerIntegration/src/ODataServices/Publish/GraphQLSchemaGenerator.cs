/*
 * Builds a HotChocolate GraphQL schema from a published OData service. Entity sets are first
 * filtered by IsSupported. Each remaining set gets a list field on Query and, if it has key
 * attributes, a by-key field, plus an object type and, when sortable, an order input type. A
 * single EnumHelper created per call supplies the enum types for enumeration attributes. The
 * SortOrder enum is added once if any remaining entity type is sortable, because order inputs
 * refer to it by name. Fields refer to types by name, which builder.Create resolves against the
 * registered types.
 */
using Zenranix.Modeler.Integration.DataContract.Schema;
namespace Zenranix.Modeler.Integration.ODataServices.Publish;

using System;
using System.Linq;
using HotChocolate;
using HotChocolate.Language;
using HotChocolate.Types;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;

[Service]
internal class GraphQLSchemaGenerator : IGraphQLSchemaGenerator {

	private const string ORDER_INPUT_TYPE_SUFFIX = "OrderInput";

	private const string SORT_ORDER_ENUM_NAME = "SortOrder";

	public ISchema Generate(PublishedODataService service) {
		SchemaBuilder builder = SchemaBuilder.New();
		EnumHelper enumHelper = new EnumHelper(builder, service.Enumerations);

		// ToArray fixes the filtered sets, so the Query callback and the type loop below use the
		// same list.
		EntitySet[] entitySets = service.EntitySets.Where(IsSupported).ToArray();

		builder.AddQueryType(descriptor => {
			descriptor.Name("Query");

			entitySets.ForEach(entitySet => {
				AddRetrieveAllQuery(descriptor, entitySet);
				AddRetrieveByKeyQuery(descriptor, entitySet.EntityType);
			});
		});

		entitySets.ForEach(entitySet => AddType(builder, entitySet, enumHelper));

		// SortOrder is registered only when some order input refers to it.
		if (entitySets.Any(entitySet => entitySet.EntityType.IsSortable)) {
			DescribeSortOrderEnum(builder);
		}

		return builder.Create();
	}

	private static void DescribeSortOrderEnum(SchemaBuilder builder) {
		builder.AddEnumType(descriptor => {
			IEnumTypeDescriptor enumTypeDescriptor = descriptor.Name(SORT_ORDER_ENUM_NAME);
			enumTypeDescriptor.Value("ASC");
			enumTypeDescriptor.Value("DESC");
		});
	}

	private static void AddRetrieveAllQuery(IObjectTypeDescriptor descriptor, EntitySet entitySet) {
		// The field name is the set's exposed name passed through LowerCaseFirst. first and offset
		// are optional Int arguments, and the result is a list of the entity type, named by its
		// exposed name.
		IObjectFieldDescriptor field = descriptor.Field(entitySet.ExposedName.LowerCaseFirst())
			.Argument("first", argument => {
				argument.Type<IntType>();
			})
			.Argument("offset", argument => {
				argument.Type<IntType>();
			})
			.Type(new ListTypeNode(new NamedTypeNode(entitySet.EntityType.ExposedName)))
			.ResolveIsIrrelevant();

		if (entitySet.EntityType.IsSortable) {
			field.Argument(
				"orderBy",
				argument => {
					// The input type name is the entity name plus "OrderInput", e.g.
					// "CustomerOrderInput", the same name DescribeOrderByInput registers.
					argument.Type(new ListTypeNode(new NamedTypeNode(entitySet.EntityType.ExposedName + ORDER_INPUT_TYPE_SUFFIX)));
				}
			);
		}
	}

	private static void AddRetrieveByKeyQuery(IObjectTypeDescriptor descriptor, EntityType entityType) {
		// Only attribute members that are part of the key become arguments; association ends in
		// the key are not used.
		var keys = entityType.ChildMembers.OfType<PublishedAttribute>().Where(c => c.PartOfKey).ToList();

		// An entity type without key attributes gets no by-key field.
		if (keys.Count == 0) {
			return;
		}

		descriptor.Field(entityType.ExposedName.LowerCaseFirst())
			.Arguments(keys, attr => attr.ExposedName.LowerCaseFirst(), DescribeKeyAttribute)
			.Type(new NamedTypeNode(entityType.ExposedName))
			.ResolveIsIrrelevant();
	}

	private static void AddType(ISchemaBuilder builder, EntitySet entitySet, EnumHelper enumHelper) {
		// Build the entityType for this entityset
		builder.AddObjectType(descriptor => DescribeEntityType(descriptor, entitySet.EntityType, enumHelper));

		// Add orderByInput type for this entityset if it is sortable
		if (entitySet.EntityType.IsSortable) {
			DescribeOrderByInput(builder, entitySet.EntityType);
		}
	}

	private static bool IsSupported(EntitySet entitySet) {
		// A set is kept when at least one member is supported and every key member is supported; a
		// set with no key members passes the second test vacuously.
		return entitySet.EntityType.ChildMembers.Any(IsSupported)
		       && entitySet.EntityType.ChildMembers.Where(c => c.PartOfKey).All(IsSupported);
	}

	private static bool IsSupported(PublishedMember member) {
		// Id members, enumerations exposed as strings, binary attributes and ends of system
		// associations are left out of the schema.
		if (member is PublishedId) {
			return false;
		}

		if (member is PublishedAttribute
		    {
			    Attribute.Type: EnumerationAttributeType,
			    EnumerationAsString: true
		    }) {
			return false;
		}

		if (member is PublishedAttribute { Attribute.Type: BinaryAttributeType }) {
			return false;
		}

		if (member is PublishedAssociationEnd { AssociationId: var _ } published && published.AssociationId.IsSystemAssociationIdentifier()) {
			return false;
		}

		return true;
	}

	private static void DescribeEntityType(IObjectTypeDescriptor descriptor, EntityType entityType, EnumHelper enumHelper) {
		descriptor.Name(entityType.ExposedName).Description(entityType.Description);

		// Association ends are kept only if their target has a supported entity set, so a field
		// never refers to an object type that Generate did not register.
		entityType.ChildMembers.Where(IsSupported).Where(HasIncludedTarget).ForEach(member => DescribeMember(
			descriptor.Field(member.ExposedName.LowerCaseFirst()),
			member,
			enumHelper));
	}

	private static bool HasIncludedTarget(PublishedMember member) {
		// Members that are not association ends pass. An end passes only if some supported entity
		// set in its containing service has the end's entity as its type.
		return member is not PublishedAssociationEnd associationEnd
		       || associationEnd.FindContaining<PublishedODataService>().EntitySets.Any(
			       entitySet => entitySet.EntityType.EntityId == associationEnd.EntityId && IsSupported(entitySet));
	}


	// A structure for an orderByInputType is generated in case the exposed entity type is sortable (from mpr store settings)
	// it defines the ASC/DESC options for each sortable member of the entity type
	private static void DescribeOrderByInput(ISchemaBuilder builder, EntityType entityType) {
		builder.AddInputObjectType(descriptor => {
			descriptor.Name(entityType.ExposedName + ORDER_INPUT_TYPE_SUFFIX);

			// Adds one field per sortable member, each typed by name with the SortOrder enum.
			entityType.ChildMembers
				.Where(member => member.IsSortable)
				.ForEach(member => descriptor.Field(member.ExposedName.LowerCaseFirst())
					.Type(SORT_ORDER_ENUM_NAME));
		});
	}

	// Attributes are described by DescribeAttribute, association ends by DescribeAssociationEnd
	private static void DescribeMember(IObjectFieldDescriptor descriptor, PublishedMember member, EnumHelper enumHelper) {
		if (member is PublishedAttribute attribute) {
			DescribeAttribute(descriptor, attribute, enumHelper);
		}

		if (member is PublishedAssociationEnd associationEnd) {
			DescribeAssociationEnd(descriptor, associationEnd);
		}
	}

	// A structure for attributes is generated:
	// - attribute type e.g. int, or the enumeration type for an enumeration attribute
	// - attribute description
	// - not-null parameter
	private static void DescribeAttribute(IObjectFieldDescriptor descriptor, PublishedAttribute attribute, EnumHelper enumHelper) {
		descriptor.Description(attribute.Description).ResolveIsIrrelevant();

		// Boolean fields are always nullable; the other mapped types become NonNull when
		// CanBeEmpty is false.
		switch (attribute.Attribute?.Type) {
			case BooleanAttributeType:
				descriptor.Type<BooleanType>();
				break;
			case DateTimeAttributeType:
				if (attribute.CanBeEmpty) {
					descriptor.Type<DateTimeType>();
				} else {
					descriptor.Type<NonNullType<DateTimeType>>();
				}

				break;
			case DecimalAttributeType:
				if (attribute.CanBeEmpty) {
					descriptor.Type<DecimalType>();
				} else {
					descriptor.Type<NonNullType<DecimalType>>();
				}

				break;
			case EnumerationAttributeType { EnumerationId: var enumerationId }:
				// The enumeration is resolved through the attribute, and its type comes from the
				// one EnumHelper created in Generate.
				IEnumeration enumeration = enumerationId.Resolve(attribute);
				EnumType enumType = enumHelper.GetOrCreateEnumType(enumeration);
				if (attribute.CanBeEmpty) {
					descriptor.Type(enumType);
				} else {
					descriptor.Type(new NonNullType(enumType));
				}

				break;
			case IntegerAttributeType:
				if (attribute.CanBeEmpty) {
					descriptor.Type<IntType>();
				} else {
					descriptor.Type<NonNullType<IntType>>();
				}

				break;
			case LongAttributeType:
			// AutoNumber shares the Long mapping.
			case AutoNumberAttributeType:
				if (attribute.CanBeEmpty) {
					descriptor.Type<LongType>();
				} else {
					descriptor.Type<NonNullType<LongType>>();
				}

				break;
			// Hashed strings map to String, like plain strings.
			case StringAttributeType or HashedStringAttributeType:
				if (attribute.CanBeEmpty) {
					descriptor.Type<StringType>();
				} else {
					descriptor.Type<NonNullType<StringType>>();
				}

				break;
		}
	}

	// A structure for an association end is generated:
	// - exposed entity type, as a non-null list for a many end
	// - association description
	private static void DescribeAssociationEnd(IObjectFieldDescriptor descriptor, PublishedAssociationEnd associationEnd) {
		// DescribeEntityType passes only ends whose target has a supported entity set, so First
		// finds the target's exposed entity type.
		NamedTypeNode NamedType = new NamedTypeNode(associationEnd.FindContaining<PublishedODataService>().EntityTypes.First(
			entityType => entityType.EntityId == associationEnd.EntityId).ExposedName);

		// IsMany uses the association and the end's container entity to choose between a non-null
		// list of the target type and a single nullable reference.
		bool isMany = Zenranix.Modeler.Integration.AssociationUtil.IsMany(associationEnd.Association, associationEnd.Container.Entity);

		descriptor.Description(associationEnd.Description).Type(
				isMany
					? new NonNullTypeNode(new ListTypeNode(NamedType))
					: NamedType)
			.ResolveIsIrrelevant();
	}

	/// <summary>
	/// Key arguments are always non-null. An Integer key maps to Int, Long and AutoNumber keys map
	/// to Long, and a String key maps to String.
	/// </summary>
	private static void DescribeKeyAttribute(IArgumentDescriptor descriptor, PublishedAttribute attribute) {
		switch (attribute.Attribute?.Type) {
			case IntegerAttributeType:
				descriptor.Type<NonNullType<IntType>>();
				break;
			case LongAttributeType or AutoNumberAttributeType:
				descriptor.Type<NonNullType<LongType>>();
				break;
			case StringAttributeType:
				descriptor.Type<NonNullType<StringType>>();
				break;
		}
	}
}
