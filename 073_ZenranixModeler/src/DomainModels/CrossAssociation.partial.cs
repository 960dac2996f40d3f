/*
 * An association whose child entity is held as an EntityIdentifier and not as an object, so it can
 * point to an entity in another module. The child is resolved again on each access to ChildEntity.
 * Beyond the base checks, it does not allow an owner of Both when the child lives in the system
 * module. It also reports the child identifier as a usage.
 */
namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Diagnostics;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Storage;
	using Zenranix.Common;
	using Zenranix.Modeler.Common;


	[ModelClass("DomainModels", "CrossAssociation", SdkName = "DomainModels$CrossAssociation", IndependentProperties=true)]
	[DebuggerDisplay("CrossAssociation {Name}")]
	[UINameAttribute("Cross-module association")]
	public sealed class CrossAssociation : AbstractAssociation, IHasUsages
	{
		private EntityIdentifier childId;

		public override IEntity ChildEntity
		{
			// Resolves the identifier on every read, so the result follows renames and removals of
			// the target entity.
			get { return childId.Resolve<IEntity>(this); }
		}

		public override Identifier<IEntity> ChildIdentifier
		{
			get { return childId; }
		}

		/// <summary>
		/// Always false, because the child is referenced by identifier.
		/// </summary>
		public override bool IsSelfReference { get { return false; } }
		
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// The child has to resolve here, because its module type is read straight away.
			if (ChildEntity.ThrowIfNull().GetModule().Type == ModuleType.System &&
				Owner == AssociationOwner.Both)
			{
				problems.AddError(ProblemDescriptions.CE6001__CROSSMODULE_ASSOCIATIONS_TO_SYSTEM_MODULE_MUST_HAVE_OWNER_PROPERTY_SET_TO_DEFAULT).At(this);
			}
		}

		/// <summary>
		/// deleteBehavior, parent and childId are all required. The null checks run after the base
		/// constructor has already received the values.
		/// </summary>
		public  CrossAssociation(IDomainModel container, string name, Guid dataStorageGuid, AssociationType type, AssociationOwner owner, [NotNull] AssociationDeleteBehavior deleteBehavior, [NotNull] Entity parent, string documentation, AssociationSource source, ExportLevel exportLevel, [NotNull] EntityIdentifier childId): base(container,name,dataStorageGuid,type,owner,deleteBehavior,parent,documentation,source,exportLevel)
		{
			if (deleteBehavior == null)
			throw new ArgumentNullException("deleteBehavior"); ;
			
			if (parent == null)
			throw new ArgumentNullException("parent"); ;
			
			if (childId == null)
			throw new ArgumentNullException("childId"); ;

			this.childId = childId;
		}

		static readonly Entity dummyParent = new Entity(null, "DummyCrossAssociationParent");
		/// <summary>
		/// Constructor that takes only a container and supplies every other argument: a new Guid on
		/// each call, the shared static parent entity, and a fixed child identifier. This lets it
		/// pass the null checks.
		/// </summary>
		[UsedImplicitly] private  CrossAssociation(IDomainModel container) : this(container, "", Guid.NewGuid(), AssociationType.Reference, AssociationOwner.Default, new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences), dummyParent, "", null, ExportLevel.Hidden, EntityIdentifier.FromString("DummyModule.DummyCrossAssocationChild")){}

		[ModelProperty("Child", RetentionType.Always, SdkName = "child", IsPublic = true)]
		public EntityIdentifier ChildId
		{
			get { return childId; }
			set
			{
				// Rejects null, so childId is never null once construction has finished.
				if (value == null) throw new ArgumentNullException("value");
				{ childId = value;}
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports ChildId as a usage under the property name "Child".
			addUsage(this, ChildId, "Child",	null,	null,	true,	false);
		}

		public override string GetHelpPageName()
		{
			return "associations";
		}
	}
}
