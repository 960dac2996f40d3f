/*
 * Represents an association whose child is stored as an EntityIdentifier and resolved again on
 * each read of ChildEntity, rather than held as an object reference. It has no connection
 * locations, and IsSelfReference is always false. ConvertToAssociation and Duplicate follow the
 * same steps as their counterparts in Association: same Guid, settings and Source, with any error
 * message texts copied. Check adds one rule for children in the system module, and CollectUsages
 * records the child identifier as a usage.
 */
using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[DebuggerDisplay("CrossAssociation {Name}")]
	[UIName("Cross-module association")]
	[Storage.ModelClass("DomainModels", "CrossAssociation", SdkName = "DomainModels$CrossAssociation", IndependentProperties = true)]
	public sealed class CrossAssociation : AbstractAssociation, IHasUsages
	{
		/// <summary>
		/// Stays null when the constructor receives no child, as the private constructor does;
		/// ChildIdentifier returns it unchanged.
		/// </summary>
		private EntityIdentifier childId;
		/// <summary>
		/// Resolved through IdentifierUtil on every access, relative to this object.
		/// </summary>
		public override IEntity ChildEntity => IdentifierUtil.Resolve<IEntity>(childId, this);

		public override Identifier<IEntity> ChildIdentifier => childId;

		public override bool IsSelfReference => false;

		public CrossAssociation(IDomainModel container, Guid guid, string name, IEntity parent, IEntity child, AssociationType type, AssociationOwner ownerType, DeletingBehavior parentDeleteBehavior, DeletingBehavior childDeleteBehavior, string documentation) :
			base(container, guid, name, parent, type, ownerType, parentDeleteBehavior, childDeleteBehavior, documentation)
		{
			if (child != null)
			{
				this.childId = child.Identifier;
			}
		}

		[UsedImplicitlyAttribute]
		private CrossAssociation(IDomainModel container) :
			this(container, Guid.NewGuid(), "", null, null, AssociationType.Reference, AssociationOwner.Default, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, "")
		{}

		internal Association ConvertToAssociation(IEntity newParent, IEntity newChild)
		{
			// Both connection locations start as Location.Empty, because this type has none to
			// pass on.
			var association = new Association(newParent.Container, Guid, Name, newParent, newChild, Type, Owner, DeleteBehavior.ParentDeleteBehavior, DeleteBehavior.ChildDeleteBehavior, Location.Empty, Location.Empty, this.Documentation);
			association.Source = this.Source;

			// copy error messages (if any)
			association.DeleteBehavior.ParentErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ParentErrorMessageText);
			association.DeleteBehavior.ChildErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ChildErrorMessageText);

			return association;
		}
		
		internal CrossAssociation Duplicate(IEntity newParent, IEntity newChild)
		{
			// Keeps the same Guid and settings but places the copy in newParent's container.
			var association = new CrossAssociation(newParent.Container, Guid, Name, newParent, newChild, Type, Owner, DeleteBehavior.ParentDeleteBehavior, DeleteBehavior.ChildDeleteBehavior, this.Documentation);
			association.Source = this.Source;

			// copy error messages (if any)
			association.DeleteBehavior.ParentErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ParentErrorMessageText);
			association.DeleteBehavior.ChildErrorMessageText?.MakeEqualTo(this.DeleteBehavior.ChildErrorMessageText);

			return association;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// The child must resolve or ThrowIfNull throws. Example: a child in the system module
			// with Owner Both adds CE6001, while Owner Default passes.
			if (this.ChildEntity.ThrowIfNull().GetModule().IsSystemModule && this.Owner == AssociationOwner.Both)
				problems.AddError(ProblemDescriptions.CE6001__CROSSMODULE_ASSOCIATIONS_TO_SYSTEM_MODULE_MUST_HAVE_OWNER_PROPERTY_SET_TO_DEFAULT).At(this);
		}

		/// <summary>
		/// Persisted under "Child" as an identifier, whereas Association stores a reference named
		/// ChildPointer.
		/// </summary>
		[ModelProperty("Child", RetentionType.Always, SdkName = "child", IsPublic = true)]
		public EntityIdentifier ChildId
		{
			get
			{
				return this.childId;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(nameof(value));
				}
				this.childId = value;
			}
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, ChildId, "Child");
		}

		public override string GetHelpPageName() { return "associations"; }
	}
}
