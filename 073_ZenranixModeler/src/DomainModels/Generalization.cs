/*
 * Represents an entity that inherits from another entity, named by an undo-aware identifier that
 * can never be null. The persistence and system-member flags are read from the furthest ancestor
 * in the chain, provided that ancestor has a NoGeneralization. Attribute and association
 * collection is handed to the resolved parent entity. The system-only collectors walk up the chain
 * with a visited set, so cycles end. Checking reports cyclic inheritance and parents that cannot
 * be specialised, and usage reporting records the parent reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "Generalization", SdkName = "DomainModels$Generalization")]
	public sealed class Generalization : GeneralizationBase, ICheckable, IHasUsages
	{
		[NotNull] private readonly UndoAware<EntityIdentifier> _generalizationId;

		public override EntityIdentifier GeneralizationId => GeneralizationIdStorage;

		public void SetGeneralizationId(EntityIdentifier entityIdentifier)
		{
			GeneralizationIdStorage = entityIdentifier;
		}

		public override bool Persistable => GetPropertyFromGeneralizationRoot(i => i.Persistable, false);

		public override bool HasCreatedDate => GetPropertyFromGeneralizationRoot(i => i.HasCreatedDate, false);

		public override bool HasChangedDate => GetPropertyFromGeneralizationRoot(i => i.HasChangedDate, false);

		public override bool HasOwner => GetPropertyFromGeneralizationRoot(i => i.HasOwner, false);

		public override bool HasChangedBy => GetPropertyFromGeneralizationRoot(i => i.HasChangedBy, false);

		/// <summary>
		/// The code skips the first element of the container's chain and reads the last one. For
		/// C→B→A, where A has a NoGeneralization with Persistable false, C reports false. The
		/// default is returned when the chain is empty after skipping or its last entity has no
		/// NoGeneralization.
		/// </summary>
		private T GetPropertyFromGeneralizationRoot<T>(Func<NoGeneralization, T> getProperty, T defaultValue)
		{
			var generalizations = Container.GeneralizationsIncludingSelf()
				.Skip(1)
				.ToList();

			if (generalizations.Any() && generalizations.Last().GeneralizationBase is NoGeneralization noGeneralization)
				return getProperty(noGeneralization);

			return defaultValue;
		}

		/// <summary>
		/// If the parent cannot be resolved, nothing is added. With inherited items requested, the
		/// parent's own and inherited attributes are collected. Otherwise only system attributes
		/// found up the chain are collected.
		/// </summary>
		public override void CollectAttributes(bool includeInherited, bool includeSystem, HashSet<IEntity> beenThere, List<IAttr> result)
		{
			var generalization = GeneralizationId.Resolve<IEntity>(this);
			if (generalization == null) return;
			if (includeInherited)
			{
				generalization.CollectAttributes(includeInherited: true, includeSelf: true, includeSystem: includeSystem, beenThere, result);
				return;
			}

			if (includeSystem)
				generalization.GeneralizationBase.CollectSystemAttributes(beenThere, result);
		}

		public override void CollectAssociations(bool includeInherited, AssociationDirection direction, AllowedAssociationType allowedTypes, bool includeSystem, bool includeNonNavigable,
			HashSet<IEntity> beenThere, List<IAssociation> result)
		{
			var generalization = GeneralizationId.Resolve<IEntity>(this);
			if (generalization == null) return;
			if (includeInherited)
			{
				generalization.CollectAssociations(
					includeInherited: true, direction, allowedTypes, includeSystem, includeNonNavigable,
					beenThere, result);
				return;
			}

			if (includeSystem)
				generalization.GeneralizationBase.CollectSystemAssociations(direction, allowedTypes, beenThere, result);
		}

		protected internal override void CollectSystemAssociations(AssociationDirection direction, AllowedAssociationType allowedTypes,
			HashSet<IEntity> beenThere, List<IAssociation> result)
		{
			// Adding the container to the visited set stops the walk if the chain loops back,
			// which prevents endless recursion on cyclic inheritance.
			if (!beenThere.Add(Container))
				return;

			var generalization = GeneralizationId.Resolve<IEntity>(this);
			if (generalization != null)
				generalization.GeneralizationBase.CollectSystemAssociations(direction, allowedTypes, beenThere, result);
		}

		protected internal override void CollectSystemAttributes(HashSet<IEntity> beenThere, List<IAttr> attrs)
		{
			if (!beenThere.Add(Container))
				return;

			var generalization = GeneralizationId.Resolve<IEntity>(this);
			if (generalization != null)
				generalization.GeneralizationBase.CollectSystemAttributes(beenThere, attrs);
		}

		void ICheckable.Check(IProblems problems)
		{
			// The cycle search starts from this generalization's own entity with an empty visited
			// list.
			CheckForCyclicInheritance(problems, Container, new List<IEntity>());
			if (!Generalization.Capabilities.CanHaveSpecialization)
			{
				var problem = Generalization.IsRemote ?
					ProblemDescriptions.CE4963__EXTERNAL_ENTITIES_CANNOT_SPECIALIZED :
					ProblemDescriptions.CE1540__ONLY_FOLLOWING_SYSTEM_ENTITIES_SPECIALIZED(SystemModule.SpecializationWhiteList.CommasAnd());
				problems.AddError(problem).At(this);
			}
		}

		/// <summary>
		/// The error is reported only when the walk returns to the starting entity. For A→B→A,
		/// started at A, the visited list becomes [A, B], then A is found first and the error lists
		/// 'A', 'B' at A. An entity that merely leads into a cycle reports nothing.
		/// </summary>
		private static void CheckForCyclicInheritance(IProblems problems, IEntity entity, List<IEntity> beenThere)
		{
			if (beenThere.Contains(entity))
			{
				if (beenThere[0] == entity)
				{
					var classNames = string.Join(", ", beenThere.ConvertAll(m => "'" + m.Identifier?.ToString() + "'"));
					problems.AddError(ProblemDescriptions.CE0082__CYCLIC_INHERITANCE(classNames)).At(entity);
				}
				return;
			}

			beenThere.Add(entity);

			if (!(entity.GeneralizationBase is Generalization generalization)) return;
			var nextEntity = generalization.Generalization;
			if (nextEntity != null) CheckForCyclicInheritance(problems, nextEntity, beenThere);
		}

		public Generalization([NotNull] IEntity container, [NotNull] EntityIdentifier generalizationId) : base(container)
		{
			if (generalizationId == null) throw new ArgumentNullException(nameof(generalizationId));
			_generalizationId = new UndoAware<EntityIdentifier>(this, generalizationId);
		}

		/// <summary>
		/// Supplies a fixed identifier so that the non-null rule of the main constructor holds for
		/// this parameterless path.
		/// </summary>
		[UsedImplicitly]
		// ReSharper disable once UnusedMember.Local (used via reflection)
		private Generalization(IEntity container) : this(container, EntityIdentifier.FromString("dummy.entity"))
		{}

		[ModelProperty("Generalization", RetentionType.SendIfNull, SdkName = "generalization", IsPublic = true)]
		private EntityIdentifier GeneralizationIdStorage
		{
			get => _generalizationId.Value;
			set
			{
				// Rejecting null here keeps the identifier non-null for its whole life, which the
				// assertion in CollectUsages depends on.
				if (value == null) throw new ArgumentNullException(nameof(value));
				_generalizationId.Value = value;
			}
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			Debug.Assert(GeneralizationIdStorage != null);
			addUsage(this, GeneralizationIdStorage, "Generalization");
		}
	}
}
