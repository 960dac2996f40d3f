/*
 * Maps remote contract type references to local domain-model data types in two phases. Convert
 * records an immediate mapping for primitives, for enumerations and entities that already exist
 * locally, and Unknown for unsupported types, while queuing missing enumerations and entities.
 * ConsumeEnumerations and ConsumeEntities then create the queued items and add their mappings, so
 * LocalDataTypes is complete only after they run following Convert.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Integration.DataContract.Schema;
using IEntity = Zenranix.Modeler.Integration.DataContract.Schema.IEntity;
using IDomainModelEntity = Zenranix.Modeler.DomainModels.IEntity;

namespace Zenranix.Modeler.Integration
{
	public class ZenranixTypesConverter
	{
		/// <summary>
		/// Enumerations with no local counterpart, waiting for ConsumeEnumerations.
		/// </summary>
		private readonly HashSet<EnumerationZenranixType> remoteEnumerations = new();

		/// <summary>
		/// Schema entities to create, each with every entity or list reference pointing at it, so
		/// one created entity serves all of them.
		/// </summary>
		private readonly Dictionary<IEntity, HashSet<IZenranixType>> remoteEntities = new();

		/// <summary>
		/// Keyed with ZenranixTypeComparer, so entity and list references that share a remote
		/// identifier count as the same key.
		/// </summary>
		public Dictionary<IZenranixType, DataType> LocalDataTypes { get; } =
			new(new ZenranixTypeComparer());

		public IEnumerable<IEntity> RemoteEntities => remoteEntities.Keys;

		public void Convert(IEnumerable<IZenranixType> typeReferences, RemoteEntitySourceDocument service)
		{
			foreach (IZenranixType zenranixType in typeReferences)
			{
				// Already mapped references are skipped; queued ones stay out of the map until a
				// Consume call.
				if (LocalDataTypes.ContainsKey(zenranixType))
				{
					continue;
				}

				switch (zenranixType)
				{
					case EnumerationZenranixType meDataType:
					{
						var existingRemoteEnumeration = meDataType.LocalEnumeration(service)
							.Select(e => e.Identifier);
						if (existingRemoteEnumeration.HasValue)
						{
							LocalDataTypes[zenranixType] =
								DataType.FromEnumerationId(existingRemoteEnumeration.Value);
						}
						else
						{
							remoteEnumerations.Add(meDataType);
						}

						break;
					}

					case IPrimitiveZenranixType primitiveZenranixType:
						LocalDataTypes[zenranixType] =
							primitiveZenranixType.ToSimpleDataType();
						break;

					case EntityZenranixType or ListZenranixType:
						// Entity or list references without a schema entity can be neither matched
						// nor created, so they map to Unknown.
						if (zenranixType.SchemaEntity() == null)
						{
							LocalDataTypes[zenranixType] = DataType.Unknown;
							break;
						}

						// An existing local entity for this service is reused as an object or list
						// type. Otherwise the schema entity is queued for creation.
						var domainModelEntity = zenranixType.DomainModelEntity(service)
							.Select(e => e.Identifier);
						if (domainModelEntity.HasValue)
						{
							var datatype = CreateDataTypeFor(zenranixType, domainModelEntity.Value);
							LocalDataTypes[zenranixType] = datatype;
						}
						else
						{
							AddRemoteEntity(zenranixType);
						}

						break;
					
					default:
						// Any other kind of reference maps to Unknown.
						LocalDataTypes[zenranixType] = DataType.Unknown;
						break;
				}
			}
		}

		/// <summary>
		/// Checks if the enumeration already exists in the persistable, if not it creates an enumeration and
		/// adds it to the current persistable. It also sets the datatype mapping to the enumeration datatype
		/// </summary>
		public void ConsumeEnumerations(IExternalEnumerationCreator enumerationCreator)
		{
			foreach (var enumXmlConverter in remoteEnumerations)
			{
				EnumerationIdentifier enumId = enumerationCreator.GetOrCreateEnumeration(enumXmlConverter);
				// If the creator returns null, the enumeration maps to Unknown.
				DataType datatype = enumId == null ? DataType.Unknown :
					DataType.FromEnumerationId(enumId);
				LocalDataTypes[enumXmlConverter] = datatype;
			}
		}

		public void ConsumeEntities(IExternalEntityCreator externalEntityCreator,
			IRemoteAssociationsCreator remoteAssociationsCreator,
			IEntityLayouter entityLayouter,
			IDomainModel domainModel,
			bool allowCreateAndChange = false)
		{
			List<IDomainModelEntity> entities = new();

			foreach (var (schemaEntity, zenranixTypes) in remoteEntities)
			{
				// One domain entity is created per schema entity, however many references point at
				// it.
				IDomainModelEntity domainModelEntity =
					externalEntityCreator.CreateEntity(schemaEntity, domainModel);
				if (domainModelEntity.Source is ODataRemoteEntitySource remoteEntitySource)
				{
					// Only entities whose source is an OData remote source receive the
					// create/change flag.
					remoteEntitySource.CreateChangeLocally = allowCreateAndChange;
				}

				domainModel.AddEntity(domainModelEntity);
				entities.Add(domainModelEntity);

				remoteAssociationsCreator.AddAllRemoteAssociations(domainModelEntity, externalEntityCreator);

				// Every reference collected for this entity now maps to it, as Object or List by
				// its kind.
				foreach (var zenranixType in zenranixTypes)
				{
					var datatype = CreateDataTypeFor(zenranixType, domainModelEntity.Identifier);
					LocalDataTypes[zenranixType] = datatype;
				}
			}

			// Layout runs once over all newly created entities and is skipped when none were
			// queued.
			if (remoteEntities.Any())
			{
				entityLayouter.Layout(domainModel, entities, entities);
			}
		}

		private void AddRemoteEntity(IZenranixType zenranixType)
		{
			IEntity entity = zenranixType.SchemaEntity()!;
			if (!remoteEntities.ContainsKey(entity))
			{
				remoteEntities.Add(entity, new HashSet<IZenranixType>());
			}
			remoteEntities[entity].Add(zenranixType);
		}

		private static DataType CreateDataTypeFor(IZenranixType typeReference, EntityIdentifier entityId)
		{
			// EntityZenranixType gives an object type, ListZenranixType a list type, and anything
			// else Unknown.
			return typeReference switch
			{
				EntityZenranixType => DataType.Object(entityId),
				ListZenranixType => DataType.List(entityId),
				_ => DataType.Unknown
			};
		}

		private class ZenranixTypeComparer : EqualityComparer<IZenranixType>
		{
			public override bool Equals(IZenranixType mt1, IZenranixType mt2)
			{
				if (mt1 == null && mt2 == null)
				{
					return true;
				}

				if (mt1 == null || mt2 == null)
				{
					return false;
				}

				// Different runtime types never match, so an entity reference and a list reference
				// to the same remote entity are distinct keys.
				if (mt1.GetType() != mt2.GetType())
				{
					return false;
				}

				// Primitives use their own Equals, while entity and list references match when
				// their entities' RemoteIdentifier values are equal.
				return mt1 switch
				{
					IPrimitiveZenranixType => mt1.Equals(mt2),
					EntityZenranixType entityMt1 when mt2 is EntityZenranixType entityMt2 =>
						entityMt1.Entity.RemoteIdentifier == entityMt2.Entity.RemoteIdentifier,
					ListZenranixType listMt1 when mt2 is ListZenranixType listMt2 =>
						listMt2.Entity.RemoteIdentifier == listMt1.Entity.RemoteIdentifier,
					_ => false
				};
			}

			public override int GetHashCode(IZenranixType mt)
			{
				return mt.GetHashCode();
			}
		}
	}
}
