/*
 * Maps a domain-model association onto an association in a consumed OData service's schema and
 * checks that the two agree. The remote parent and child navigation property names, a navigability
 * value and four create/update flags are kept in undo-aware fields, exposed as model properties,
 * and the base-class overrides report them. The schema association is found by building RemoteId
 * from the parent and child entity sources and the two navigation property names, then searching
 * the parent source's service schema for an association with that Id. Check runs in a fixed order:
 * both entities must map to OData sources, navigability is compared, and then the schema
 * association must exist before type, owner and capability flags are compared. Mismatches with the
 * schema are reported with a task that copies the schema value into the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using I = Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest",
		"ODataRemoteAssociationSource",
		SdkName = "Rest$ODataRemoteAssociationSource",
		IndependentProperties = true)]
	public sealed class ODataRemoteAssociationSource : RemoteAssociationSource, ICheckable, IStorageObject
	{
		/// <summary>
		/// The DEFAULT_ constants are the starting values the field-only constructor gives the
		/// undo-aware fields, so a source built without a schema association holds exactly these
		/// values.
		/// </summary>
		public const string DEFAULT_REMOTE_PARENT_NAVIGATION_PROPERTY = "";
		public const string DEFAULT_REMOTE_CHILD_NAVIGATION_PROPERTY = "";
		public const Zenranix.Modeler.DomainModels.Navigability DEFAULT_NAVIGABILITY2 = Zenranix.Modeler.DomainModels.Navigability.BothDirections;
		public const Boolean DEFAULT_UPDATABLE_FROM_CHILD = false;
		public const Boolean DEFAULT_UPDATABLE_FROM_PARENT = false;
		public const Boolean DEFAULT_CREATABLE_FROM_CHILD = false;
		public const Boolean DEFAULT_CREATABLE_FROM_PARENT = false;

		/// <summary>
		/// Each field wraps its value in an UndoAware bound to this object; the public properties
		/// below only read and write .Value, so every change passes through that wrapper.
		/// </summary>
		private readonly UndoAware<String> _remoteParentNavigationProperty;
		private readonly UndoAware<String> _remoteChildNavigationProperty;
		private readonly UndoAware<Zenranix.Modeler.DomainModels.Navigability> _navigability2;
		private readonly UndoAware<Boolean> _updatableFromChild;
		private readonly UndoAware<Boolean> _updatableFromParent;
		private readonly UndoAware<Boolean> _creatableFromChild;
		private readonly UndoAware<Boolean> _creatableFromParent;

		// AssociationSource implementations
		public override Zenranix.Modeler.DomainModels.Navigability Navigability => AssociationNavigability;
		/// <summary>
		/// The base-class members read the stored model properties, so a value copied from the
		/// schema or set by a fix task is what base-class callers see.
		/// </summary>
		public override bool UpdatableFromParent => AssociationUpdatableFromParent;
		public override bool UpdatableFromChild => AssociationUpdatableFromChild;
		public override bool CreatableFromParent => AssociationCreatableFromParent;
		public override bool CreatableFromChild => AssociationCreatableFromChild;
		
		/// <summary>
		/// The chained constructor first creates every field at its default, then each setter
		/// overwrites it with the schema value. Navigability is converted by an enum cast, which
		/// maps by numeric value, so the schema and domain Navigability enums must keep matching
		/// underlying values.
		/// </summary>
		public ODataRemoteAssociationSource(DataContract.Schema.IAssociation remoteAssociation, Zenranix.Modeler.DomainModels.AbstractAssociation container) : this(container)
		{
			RemoteParentNavigationProperty = remoteAssociation.ParentNavigationProperty;
			RemoteChildNavigationProperty = remoteAssociation.ChildNavigationProperty;
			AssociationNavigability = (Zenranix.Modeler.DomainModels.Navigability)remoteAssociation.Navigability;

			AssociationUpdatableFromParent = remoteAssociation.UpdatableFromParent;
			AssociationUpdatableFromChild = remoteAssociation.UpdatableFromChild;

			AssociationCreatableFromParent = remoteAssociation.CreatableFromParent;
			AssociationCreatableFromChild = remoteAssociation.CreatableFromChild;
		}

		/// <summary>
		/// Every value starts from its DEFAULT_ constant: empty navigation properties, BothDirections
		/// navigability and all capabilities false.
		/// </summary>
		public ODataRemoteAssociationSource(Zenranix.Modeler.DomainModels.AbstractAssociation container) : base(container)
		{
			_remoteParentNavigationProperty = new UndoAware<String>(this, DEFAULT_REMOTE_PARENT_NAVIGATION_PROPERTY, false);
			_remoteChildNavigationProperty = new UndoAware<String>(this, DEFAULT_REMOTE_CHILD_NAVIGATION_PROPERTY, false);
			_navigability2 = new UndoAware<Zenranix.Modeler.DomainModels.Navigability>(this, DEFAULT_NAVIGABILITY2, false);
			_updatableFromChild = new UndoAware<Boolean>(this, DEFAULT_UPDATABLE_FROM_CHILD, false);
			_updatableFromParent = new UndoAware<Boolean>(this, DEFAULT_UPDATABLE_FROM_PARENT, false);
			_creatableFromChild = new UndoAware<Boolean>(this, DEFAULT_CREATABLE_FROM_CHILD, false);
			_creatableFromParent = new UndoAware<Boolean>(this, DEFAULT_CREATABLE_FROM_PARENT, false);
		}

		private DomainModels.IEntity Parent => Container.Parent;
		private DomainModels.IEntity Child => Container.ChildEntity;
		private String ChildName => Container.ChildIdentifier.Name;
		/// <summary>
		/// The as casts give null when an entity's source is not an OData source, and the ?. chains
		/// below carry that through to an empty association list.
		/// </summary>
		private IODataEntitySource ParentSource => Parent.Source as IODataEntitySource;
		/// <summary>
		/// Child can be null and is read with ?.; Check returns before any later step when it is,
		/// so the other checks can rely on a child entity.
		/// </summary>
		private IODataEntitySource ChildSource => Child?.Source as IODataEntitySource;

		/// <summary>
		/// Associations come only from the parent source's service schema; when the parent source
		/// or its consumed service is missing the sequence is empty.
		/// </summary>
		private IEnumerable<DataContract.Schema.IAssociation> AllSchemaAssociations => ParentSource?.ConsumedODataService?.Schema.Associations ?? Enumerable.Empty<DataContract.Schema.IAssociation>();
		/// <summary>
		/// Recomputed on every access: RemoteId is rebuilt and the list searched in order, so
		/// methods that need it more than once copy it to a local. Returns null when no Id matches.
		/// </summary>
		public DataContract.Schema.IAssociation SchemaAssociation => AllSchemaAssociations.FirstOrDefault(association => association.Id == RemoteId);

		public void Check(IProblems problems)
		{
			// Without a child entity nothing is checked and no problem is reported.
			if (Child == null)
			{
				return;
			}

			var parentOk = CheckEntity(Parent, problems);
			// For a self reference only the parent is checked, so its errors are not reported
			// twice; the || also skips CheckEntity on the child.
			var childOk = Container.IsSelfReference || CheckEntity(Child, problems);
			if (!(parentOk && childOk)) return;

			// Navigability runs before the schema association is required, so missing navigation
			// property errors appear even when nothing in the schema matches.
			CheckNavigability(problems);

			// Type, owner and capability checks need a matched schema association; without one
			// only the wrong-navigation errors are added.
			if (!CheckSchemaAssociationAvailable(problems))
			{
				return;
			}

			CheckType(problems);
			CheckOwner(problems);
			CheckCapabilities(problems);
		}

		/// <summary>
		/// Only a non-OData source adds an error; an OData source lacking a consumed service or
		/// schema entity just returns false, which ends Check without a problem.
		/// </summary>
		private Boolean CheckEntity(DomainModels.IEntity entity, IProblems problems)
		{
			if (entity.Source is not IODataEntitySource source)
			{
				problems.AddError(ProblemDescriptions.CE6617__ASSOCIATION_HAS_NO_MAPPED_ENTITY(Container.Name, entity.Name))
					.At(entity);
				return false;
			}

			return source.ConsumedODataService != null && source.SchemaEntity != null;
		}

		private void CheckNavigability(IProblems problems)
		{
			var schemaAssociation = SchemaAssociation;
			// The fix task captures schemaAssociation, so it applies the schema value read during
			// this check. The required-property checks run only when navigability agrees or no
			// schema association was found.
			if (schemaAssociation != null && (Zenranix.Modeler.DomainModels.Navigability)schemaAssociation.Navigability != AssociationNavigability)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(Container.Name, "Navigability", schemaAssociation.Navigability.ToString(), this.Navigability.ToString()))
					.At(Container)
					.AddTasks(this.UpdateAction("association navigability", () => AssociationNavigability = (Zenranix.Modeler.DomainModels.Navigability)schemaAssociation.Navigability));
			}
			else
			{
				// ParentToChild and BothDirections navigability both need the parent navigation
				// property; only BothDirections also needs the child one.
				if ((AssociationNavigability == Zenranix.Modeler.DomainModels.Navigability.ParentToChild || AssociationNavigability == Zenranix.Modeler.DomainModels.Navigability.BothDirections) &&
					String.IsNullOrEmpty(RemoteParentNavigationProperty))
				{
					problems.AddError(ProblemDescriptions.CE6096__PARENT_NAVIGATION_PROPERTY_CANNOT_BE_EMPTY(Parent.Name, ChildName))
						.At(this);
				}

				if (AssociationNavigability == Zenranix.Modeler.DomainModels.Navigability.BothDirections && String.IsNullOrEmpty(RemoteChildNavigationProperty))
				{
					problems.AddError(ProblemDescriptions.CE6097__CHILD_NAVIGATION_PROPERTY_CANNOT_BE_EMPTY(ChildName, Parent.Name))
						.At(this);
				}
			}
		}
		
		private Boolean CheckSchemaAssociationAvailable(IProblems problems)
		{
			if (SchemaAssociation == null)
			{
				// All is true on an empty sequence, so the child property is reported when no
				// schema association shares the parent navigation property, or every one that does
				// uses another child property. Example: model Orders/Customer, schema only
				// Orders/Buyer, so Customer is reported.
				if (!String.IsNullOrEmpty(RemoteChildNavigationProperty) && AllSchemaAssociations
					.Where(association => association.ParentNavigationProperty == RemoteParentNavigationProperty)
					.All(association => association.ChildNavigationProperty != RemoteChildNavigationProperty))
				{
					problems.AddError(ProblemDescriptions.CE6618__ASSOCIATION_HAS_WRONG_NAVIGATION(RemoteChildNavigationProperty, ChildName, Parent.Name))
						.At(Container)
						.At(Child)
						.At(ChildSource?.ConsumedODataService);
				}

				// Same test with roles swapped flags the parent navigation property; both errors
				// can be raised together, and each is skipped when that property is empty in the
				// model.
				if (!String.IsNullOrEmpty(RemoteParentNavigationProperty) && AllSchemaAssociations
					.Where(association => association.ChildNavigationProperty == RemoteChildNavigationProperty)
					.All(association => association.ParentNavigationProperty != RemoteParentNavigationProperty))
				{
					problems.AddError(ProblemDescriptions.CE6618__ASSOCIATION_HAS_WRONG_NAVIGATION(RemoteParentNavigationProperty, Parent.Name, ChildName))
						.At(Container)
						.At(Parent)
						.At(ParentSource?.ConsumedODataService);
				}

				// Returns false even when neither error was added, which stops Check with no
				// further problems.
				return false;
			}

			return true;
		}
		
		private void CheckType(IProblems problems)
		{
			// A missing schema association leaves typeInSchema null, so nothing is reported; the
			// fix task sets the container's type to the captured schema value.
			var typeInSchema = SchemaAssociation?.Type.ToDomainModelType();
			if (typeInSchema.HasValue && (typeInSchema.Value != Container.Type))
			{
				problems.AddError(ProblemDescriptions.CE6619__ASSOCIATION_HAS_WRONG_TYPE(Container.Name, Container.Type.ToString(), SchemaAssociation.GetMultiplicityType().GetCaption()))
					.At(Container)
					.At(ParentSource?.ConsumedODataService)
					.AddTasks(this.UpdateAction("association type", () => Container.Type = typeInSchema.Value));
			}
		}

		/// <summary>
		/// Same pattern as CheckType, applied to the owner; the message shows the schema's
		/// multiplicity caption.
		/// </summary>
		private void CheckOwner(IProblems problems)
		{
			var ownerInSchema = SchemaAssociation?.Owner.ToDomainModelType();
			if (ownerInSchema.HasValue && (ownerInSchema.Value != Container.Owner))
			{
				problems.AddError(ProblemDescriptions.CE6620__ASSOCIATION_HAS_WRONG_OWNER(Container.Name, Container.Owner.ToString(), SchemaAssociation.GetMultiplicityType().GetCaption()))
					.At(Container)
					.At(ParentSource?.ConsumedODataService)
					.AddTasks(this.UpdateAction("association owner", () => Container.Owner = ownerInSchema.Value));
			}
		}

		private void CheckCapabilities(IProblems problems)
		{
			var schemaAssociation = SchemaAssociation;
			if (schemaAssociation == null) return;

			// Each of the four flags is compared on its own, so one association can yield up to
			// four errors, each with its own task that copies only that flag.
			if (AssociationUpdatableFromChild != schemaAssociation.UpdatableFromChild)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(Container.Name, "UpdatableFromChild", schemaAssociation.UpdatableFromChild.ToString(), AssociationUpdatableFromChild.ToString()))
					.At(Container)
					.AddTasks(this.UpdateAction("capability 'UpdatableFromChild'", () => AssociationUpdatableFromChild = schemaAssociation.UpdatableFromChild));
			}

			if (AssociationUpdatableFromParent != schemaAssociation.UpdatableFromParent)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(Container.Name, "UpdatableFromParent", schemaAssociation.UpdatableFromParent.ToString(), AssociationUpdatableFromParent.ToString()))
					.At(Container)
					.AddTasks(this.UpdateAction("capability 'UpdatableFromParent'", () => AssociationUpdatableFromParent = schemaAssociation.UpdatableFromParent));
			}

			if (AssociationCreatableFromChild != schemaAssociation.CreatableFromChild)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(Container.Name, "CreatableFromChild", schemaAssociation.CreatableFromChild.ToString(), AssociationCreatableFromChild.ToString()))
					.At(Container)
					.AddTasks(this.UpdateAction("capability 'CreatableFromChild'", () => AssociationCreatableFromChild = schemaAssociation.CreatableFromChild));
			}

			if (AssociationCreatableFromParent != schemaAssociation.CreatableFromParent)
			{
				problems.AddError(ProblemDescriptions.CE6630__CAPABILITY_MISMATCH(Container.Name, "CreatableFromParent", schemaAssociation.CreatableFromParent.ToString(), AssociationCreatableFromParent.ToString()))
					.At(Container)
					.AddTasks(this.UpdateAction("capability 'CreatableFromParent'", () => AssociationCreatableFromParent = schemaAssociation.CreatableFromParent));
			}
		}
		/// <summary>
		/// Combines both sources' remote ids with the two navigation property names; a missing
		/// source passes null for its id. Because SchemaAssociation matches on this value, changing
		/// a navigation property changes the lookup key.
		/// </summary>
		public override string RemoteId => ODataIdGenerator.GenerateAssociationId(ParentSource?.RemoteId.GetRemoteIdAsString(), RemoteParentNavigationProperty, ChildSource?.RemoteId.GetRemoteIdAsString(), RemoteChildNavigationProperty);

		/// <summary>
		/// Prefers both names joined by an underscore, then the parent name alone, then the child
		/// name. Example: parent Orders and child Customer give Orders_Customer; only Customer set
		/// gives Customer; both empty give string.Empty.
		/// </summary>
		public override string GetRemoteName()
		{
			if (!string.IsNullOrEmpty(RemoteParentNavigationProperty) && !string.IsNullOrEmpty(RemoteChildNavigationProperty))
			{
				return $"{RemoteParentNavigationProperty}_{RemoteChildNavigationProperty}";
			}

			if (!string.IsNullOrEmpty(RemoteParentNavigationProperty))
			{
				return RemoteParentNavigationProperty;
			}

			return string.IsNullOrEmpty(RemoteChildNavigationProperty) ? string.Empty : RemoteChildNavigationProperty;
		}

		public override I.ElementDocumentation GetDocumentation()
		{
			// Without a matched schema association the empty documentation value is returned
			// instead of null.
			return SchemaAssociation?.Documentation ?? I.ElementDocumentation.Empty;
		}
		// End of AssociationSource implementations

		[ModelProperty("RemoteParentNavigationProperty",
			RetentionType.DontKeepInCopy,
			SdkName = "remoteParentNavigationProperty")]
		public String RemoteParentNavigationProperty
		{
			get
			{
				return _remoteParentNavigationProperty.Value;
			}
			set
			{
				_remoteParentNavigationProperty.Value = value;
			}
		}

		/// <summary>
		/// The two navigation properties and navigability use DontKeepInCopy, while the four
		/// capability flags use KeepInCopyInSameDocument.
		/// </summary>
		[ModelProperty("RemoteChildNavigationProperty",
			RetentionType.DontKeepInCopy,
			SdkName = "remoteChildNavigationProperty")]
		public String RemoteChildNavigationProperty
		{
			get
			{
				return _remoteChildNavigationProperty.Value;
			}
			set
			{
				_remoteChildNavigationProperty.Value = value;
			}
		}

		/// <summary>
		/// Stored under the model name Navigability2 and SDK name navigability2, while the base
		/// Navigability override returns this value.
		/// </summary>
		[ModelProperty("Navigability2",
			RetentionType.DontKeepInCopy,
			SdkName = "navigability2")]
		public Zenranix.Modeler.DomainModels.Navigability AssociationNavigability
		{
			get
			{
				return _navigability2.Value;
			}
			set
			{
				_navigability2.Value = value;
			}
		}

		[ModelProperty("UpdatableFromChild",
			RetentionType.KeepInCopyInSameDocument,
			SdkName = "updatableFromChild")]
		public Boolean AssociationUpdatableFromChild
		{
			get
			{
				return _updatableFromChild.Value;
			}
			set
			{
				_updatableFromChild.Value = value;
			}
		}

		[ModelProperty("UpdatableFromParent",
			RetentionType.KeepInCopyInSameDocument,
			SdkName = "updatableFromParent")]
		public Boolean AssociationUpdatableFromParent
		{
			get
			{
				return _updatableFromParent.Value;
			}
			set
			{
				_updatableFromParent.Value = value;
			}
		}

		[ModelProperty("CreatableFromChild",
			RetentionType.KeepInCopyInSameDocument,
			SdkName = "creatableFromChild")]
		public Boolean AssociationCreatableFromChild
		{
			get
			{
				return _creatableFromChild.Value;
			}
			set
			{
				_creatableFromChild.Value = value;
			}
		}

		[ModelProperty("CreatableFromParent",
			RetentionType.KeepInCopyInSameDocument,
			SdkName = "creatableFromParent")]
		public Boolean AssociationCreatableFromParent
		{
			get
			{
				return _creatableFromParent.Value;
			}
			set
			{
				_creatableFromParent.Value = value;
			}
		}
	}
}
