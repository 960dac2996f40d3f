/*
 * Describes one part of an OData entity key: its remote name (Name), local key-part name,
 * attribute type, remote type and filterable flag, each kept in an undo-aware field. EntityKeyPart
 * turns it into a domain key part for ODataKey.EntityKey, taking the string length from the entity
 * attribute mapped to the same remote name. Check validates the name and type and compares the
 * remote type and filterability with the matching schema attribute, offering tasks that copy the
 * schema values across.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "ODataKeyPart", SdkName="Rest$ODataKeyPart", IndependentProperties=true)]
	public sealed class ODataKeyPart : DocumentObject<ODataKey>, ICheckable, INamedDocumentObject
	{
		public const string DEFAULT_NAME = "";
		private readonly UndoAware<string> _name;
		
		public const string DEFAULT_ENTITY_KEY_PART_NAME = "";
		private readonly UndoAware<string> _entityKeyPartName;
		private readonly UndoAware<IAttributeType> _type;
		/// <summary>
		/// Public face of TypeStorage, which carries the model-property attribute and the null
		/// check.
		/// </summary>
		public IAttributeType Type
		{
			get { return TypeStorage; }
			set { TypeStorage = value; }
		}
		[ModelProperty("TypeRuntime", RetentionType.Runtime, SdkName="typeRuntime")]
		private IAttributeType TypeRuntime
		{
			get { return GetTypeRuntime(); }
		}

		/// <summary>
		/// Builds a new domain key part under the given key: EntityKeyPartName becomes its Name,
		/// and this part's Name becomes its RemoteName.
		/// </summary>
		public EntityKeyPart EntityKeyPart(EntityKey container)
		{
			var entityKeyPart = new EntityKeyPart(container)
			{
				Name = EntityKeyPartName,
				RemoteName = Name
			};
			UndoManager.JustDo(entityKeyPart, () =>
			{
				// The type is copied with the new part as its container. If the mapped attribute
				// and the copied type are both strings, the length follows the attribute, so a
				// length-200 string attribute gives a length-200 key part.
				entityKeyPart.Type = Type.MakeCopy(entityKeyPart);
				if (Attribute?.Type is StringAttributeType attributeType && entityKeyPart.Type is StringAttributeType keyPartType)
					keyPartType.Length = attributeType.Length;
			});
			return entityKeyPart;
		}

		/// <summary>
		/// Walks up three containers to the owning entity and takes the first attribute whose value
		/// is an ODataMappedValue with this part's remote name, or null if there is none.
		/// </summary>
		private IAttr Attribute => Container.Container.Container.Attributes.FirstOrDefault(attr => (attr.Value as ODataMappedValue)?.RemoteName == Name);
		
		public const string DEFAULT_REMOTE_TYPE = "";
		private readonly UndoAware<string> _remoteType;
		public const bool DEFAULT_FILTERABLE = true;
		private readonly UndoAware<bool> _filterable;
		
		/// <summary>
		/// Checks this document object for any problems and adds them to the specified <paramref name="problems"/> collection.
		/// </summary>
		/// <param name="problems">The collection to add problems to.</param>
		public void Check(IProblems problems)
		{
			problems.CheckName(NameConfig.Strict, this, EntityKeyPartName);
			var allowedTypes = new HashSet<Type>
			{
				typeof (StringAttributeType),
				typeof (IntegerAttributeType),
				typeof (BooleanAttributeType),
				typeof (LongAttributeType),
				typeof (DecimalAttributeType)
			};
			// The runtime type must be exactly one of the listed classes, so a subclass of one of
			// them would be rejected.
			if (!allowedTypes.Contains(Type.GetType()))
				problems.AddError(ProblemDescriptions.CE6120__REMOTE_ENTITY_KEY_INCOMPATIBLE_DATA_TYPE).At(this);

			// The schema checks run only when the entity source's schema has an attribute with
			// this remote name; otherwise only the name and type checks apply.
			var schemaAttribute = Container.Container.SchemaAttributes.FirstOrDefault(a => a.RemoteName == Name);
			if (schemaAttribute != null)
			{
				if (RemoteType != schemaAttribute.OriginalType)
				{
					// The error carries a task that overwrites RemoteType with the schema's
					// original type.
					problems.AddError(ProblemDescriptions.CE6687__KEY_PART_TYPE_DOES_NOT_MATCH_SCHEMA(Container.Container.Container.Name,
						Name, schemaAttribute.OriginalType, RemoteType))
						.At(this)
						.AddTasks(this.UpdateAction("key", () => { RemoteType = schemaAttribute.OriginalType; }));
				}
				if (Filterable != schemaAttribute.Filterable)
				{
					problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(
						Name, "Filterable", schemaAttribute.Filterable.ToString(), Filterable.ToString()))
						.At(this).AddTasks(this.UpdateAction("filterable", () => { Filterable = schemaAttribute.Filterable; }));
				}
			}
		}

		private IAttributeType GetTypeRuntime()
		{
			return TypeStorage;
		}
		public ODataKeyPart(ODataKey container) : base(container)
		{
			_name = new UndoAware<string>(this, DEFAULT_NAME);
			_entityKeyPartName = new UndoAware<string>(this, DEFAULT_ENTITY_KEY_PART_NAME);
			// A new part starts with a Long type that this part owns.
			_type = new UndoAware<IAttributeType>(this, new LongAttributeType(this));
			_remoteType = new UndoAware<string>(this, DEFAULT_REMOTE_TYPE);
			_filterable = new UndoAware<bool>(this, DEFAULT_FILTERABLE);
		}	

		/// <summary>
		/// Gets the name of this object.
		/// </summary>
		[ModelProperty("Name", RetentionType.Db, SdkName="name")]
		public string Name
		{
			get
			{
				return _name.Value;
			}
			set
			{
				_name.Value = value;
			}
		}

		[ModelProperty("EntityKeyPartName", RetentionType.Db, SdkName="entityKeyPartName")]
		public string EntityKeyPartName
		{
			get
			{
				return _entityKeyPartName.Value;
			}
			set
			{
				_entityKeyPartName.Value = value;
			}
		}

		[ModelProperty("Type", RetentionType.Public | RetentionType.Container, SdkName="type", IsPublic=true)]
		private IAttributeType TypeStorage
		{
			get
			{
				return _type.Value;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_type.Value = value;
				// The assigned type is re-parented to this part so that it is owned here.
				value.Container = this;
			}
		}

		[ModelProperty("RemoteType", RetentionType.Db, SdkName="remoteType")]
		public string RemoteType
		{
			get
			{
				return _remoteType.Value;
			}
			set
			{
				_remoteType.Value = value;
			}
		}

		[ModelProperty("Filterable", RetentionType.Container, SdkName="filterable")]
		public bool Filterable
		{
			get
			{
				return _filterable.Value;
			}
			set
			{
				_filterable.Value = value;
			}
		}

	}
}
