/*
 * Turns the entities and attributes of an external schema into modeler entities and attributes. A
 * creator is bound to one remote entity source document, and an enumeration creator for that same
 * document is built in its constructor. `CreateEntity` names the entity, links it to its remote
 * source and converts each attribute through `CreateAttribute`. `CreateAttribute` uses the static
 * type mapping in `CreateAttributeType`, and any attribute whose type cannot be mapped is dropped.
 * The factory builds creators either straight from a document or by resolving the document behind
 * an existing entity's remote source.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Schema = Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.DomainModels
{
	public class ExternalEntityCreator : IExternalEntityCreator
	{
		[NotNull] private readonly RemoteEntitySourceDocument remoteEntitySourceDocument;
		[NotNull] private readonly IExternalEnumerationCreator enumerationCreator;

		public ExternalEntityCreator([NotNull] RemoteEntitySourceDocument remoteEntitySourceDocument, IExternalEnumerationCreatorFactory externalEnumerationCreatorFactory)
		{
			this.remoteEntitySourceDocument = remoteEntitySourceDocument;
			// The enumeration creator is built once per creator and bound to the same document, so
			// every attribute of every entity made by this instance gets its enumerations through
			// it.
			enumerationCreator = externalEnumerationCreatorFactory.Create(this.remoteEntitySourceDocument);
		}

		[NotNull]
		public IEntity CreateEntity(Schema.IEntity schemaEntity, IDomainModel domainModel)
		{
			// When the schema entity has an entity set, that value is the base name; otherwise the
			// entity's own name is used.
			var name = schemaEntity.EntitySet.ValueOrElse(() => schemaEntity.Name);
			// Invalid characters are replaced before the domain model makes the name unique, so
			// uniqueness is checked on the cleaned form. The next line casts the new entity's
			// generalization base to NoGeneralization and marks it persistable only when an entity
			// set exists.
			var entity = new Entity(domainModel, domainModel.GetUniqueEntityName(Zenranix.Modeler.Common.NameUtil.ReplaceInvalidChars(name), false));
			((NoGeneralization)entity.GeneralizationBase).PersistableStorage = schemaEntity.EntitySet.HasValue;
			var remoteEntitySource = remoteEntitySourceDocument.GetRemoteEntitySource(schemaEntity);
			entity.Source = remoteEntitySource;

			// This is computed once for the whole schema. It is true only if every entity has
			// exactly one key attribute and that attribute is a Zenranix ID.
			var allZenranixServices = remoteEntitySourceDocument.Schema.Entities.All(AssumeZenranixService);

			foreach (var schemaAttribute in schemaEntity.Attributes)
			{
				// In the all-services case, every attribute recognised as an ID is skipped, not
				// only the key attribute; otherwise all attributes are kept.
				if (allZenranixServices && AssumeZenranixID(schemaAttribute))
					continue;

				var attribute = CreateAttribute(schemaAttribute, entity, remoteEntitySource, schemaAttribute.RemoteName);
				// A null result means the attribute is unsupported or its type has no mapping, and
				// such attributes are left out without any error.
				if (attribute != null)
					entity.AddAttribute(attribute);
			}
			return entity;
		}

		/// <summary>
		/// Returns null when the platform does not support the attribute or its type cannot be
		/// mapped. The value is assigned after construction because the remote source computes it
		/// from the finished attribute.
		/// </summary>
		public Attr CreateAttribute(Schema.IAttribute schemaAttribute, IEntity entity, RemoteEntitySource remoteEntitySource, string suggestedName)
		{
			if (!schemaAttribute.PlatformSupport.IsSupported) return null;

			var name = entity.GetUniqueAttributeName(Zenranix.Modeler.Common.NameUtil.ReplaceInvalidChars(suggestedName));
			var attributeType = CreateAttributeType(schemaAttribute.ZenranixType, enumerationCreator);
			if (attributeType == null) return null;
			var attribute = new Attr(entity, name, null, ExportLevel.Hidden) {Type = attributeType};

			attribute.Value = remoteEntitySource.AttributeValue(schemaAttribute, attribute);
			return attribute;
		}

		/// <summary>
		/// With no enumeration creator, enumeration types come back as unlimited strings instead of
		/// enumeration types.
		/// </summary>
		public static IAttributeType CreateAttributeTypeWithoutEnums(IZenranixType zenranixType)
		{
			return CreateAttributeType(zenranixType, null);
		}

		public static IAttributeType CreateAttributeType(IZenranixType zenranixType, IExternalEnumerationCreator enumerationCreator)
		{
			switch (zenranixType)
			{
			case BinaryZenranixType _:
				return new BinaryAttributeType();

			case BooleanZenranixType _:
				return new BooleanAttributeType();

			case DateTimeZenranixType type:
				return new DateTimeAttributeType {LocalizeDate = type.SupportsLocalize};

			case DecimalZenranixType _:
				return new DecimalAttributeType();

			case IntegerZenranixType _:
				return new IntegerAttributeType();

			case LongZenranixType _:
				return new LongAttributeType();

			case StringZenranixType type:
				var stringAttribute = new StringAttributeType();
				// A length of 0 stands for unlimited; a bounded type with MaxLength 200 gives
				// Length 200.
				if (type.IsUnlimited)
					stringAttribute.Length = 0;
				else
					stringAttribute.Length = type.MaxLength;

				return stringAttribute;

			case EnumerationZenranixType type:
				if (enumerationCreator == null)
					return new StringAttributeType {Length = 0};

				var enumerationIdentifier = enumerationCreator.GetOrCreateEnumeration(type);
				if (enumerationIdentifier != null)
				{
					return new EnumerationAttributeType(null, enumerationIdentifier );
				}

				// Reached when the enumeration creator yields no identifier, so the caller drops
				// the attribute.
				return null;

			default:
				return null;
			}
		}

		private static bool AssumeZenranixService(Schema.IEntity entity)
		{
			// The key must name exactly one attribute by remote name; `SingleOrDefault` throws if
			// several attributes share that remote name.
			return entity.Key.Count == 1 &&
				AssumeZenranixID(entity.Attributes.SingleOrDefault(x => x.RemoteName == entity.Key.First()));
		}

		private static bool AssumeZenranixID(Schema.IAttribute schemaAttribute)
		{
			return SchemaHelpers.IsZenranixId(schemaAttribute);
		}
	}

	[Service]
	internal class ExternalEntityCreatorFactory : IExternalEntityCreatorFactory
	{
		private readonly IExternalEnumerationCreatorFactory externalEnumerationCreatorFactory;

		public ExternalEntityCreatorFactory(IExternalEnumerationCreatorFactory externalEnumerationCreatorFactory)
		{
			this.externalEnumerationCreatorFactory = externalEnumerationCreatorFactory;
		}

		public IExternalEntityCreator Create(RemoteEntitySourceDocument remoteEntitySourceDocument)
		{
			return new ExternalEntityCreator(remoteEntitySourceDocument, externalEnumerationCreatorFactory);
		}

		public IExternalEntityCreator Create(IEntity entity)
		{
			if (!(entity.Source is RemoteEntitySource remoteEntitySource)) return null;
			// Returns null when the entity's source is not remote, when it has no document id, or
			// when the id does not resolve to a remote entity source document.
			if (remoteEntitySource.DocumentId?.ResolveAsDocument(entity) is not RemoteEntitySourceDocument remoteEntitySourceDocument) return null;
			return Create(remoteEntitySourceDocument);
		}
	}
}
