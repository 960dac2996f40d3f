/*
 * Describes one side of a domain-model association as exposed in a published OData service. It
 * stores the association identifier, the identifier of the entity on the far side, whether the end
 * may be empty, and the association name shown to clients. The domain association and entity are
 * resolved from those identifiers on each access, so the data type, exposed name, writability and
 * problems follow the current model. Check runs the name checks, then either the
 * system-association check or the endpoint compatibility check, then ExposeProblem, then the
 * association-name checks. The factory builds an end and then derives its ExposedAssociationName,
 * copying it from the opposite end when the service already has one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Match = System.Text.RegularExpressions.Match;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	[SelectableElement]
	[ModelClass("ODataPublish", "PublishedAssociationEnd", SdkName = "ODataPublish$PublishedAssociationEnd", IndependentProperties = true)]
	public sealed class PublishedAssociationEnd : PublishedMember, ICheckable, IHasUsages
	{
		public const bool DEFAULT_CAN_BE_EMPTY = false;
		public const string DEFAULT_EXPOSED_ASSOCIATION_NAME = "";

		/// <summary>
		/// Backing stores for the four model properties, created only in the single-argument
		/// constructor, so every other constructor must chain to it before assigning properties.
		/// </summary>
		private readonly UndoAware<AssociationIdentifier> _associationId;
		private readonly UndoAware<EntityIdentifier> _entityId;
		private readonly UndoAware<bool> _canBeEmpty;
		private readonly UndoAware<string> _exposedAssociationName;

		/// <summary>
		/// The order matters: AssociationId and EntityId must be set before CreateExposedName runs,
		/// because it resolves Association and reads EntityId.Name. The ExposedAssociationName set
		/// here may be replaced by the factory.
		/// </summary>
		public PublishedAssociationEnd(EntityType container, AssociationIdentifier associationId, EntityIdentifier otherEntityId) : this(container)
		{
			AssociationId = associationId;
			EntityId = otherEntityId;
			ExposedName = CreateExposedName();
			ExposedAssociationName = associationId.Name;
		}

		public override bool PartOfKey
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the actual association in the domain model for this association end.
		/// </summary>
		[CanBeNull]
		public IAssociation Association
		{
			get { return IdentifierUtil.Resolve(AssociationId, this); }
		}

		public override bool CanItBeEmpty
		{
			get { return CanBeEmpty; }
		}

		/// <summary>
		/// Gets the actual entity in the domain model for the side of the association that the object of this association is pointing to.
		/// </summary>
		[CanBeNull]
		public IEntity Entity
		{
			get { return IdentifierUtil.Resolve(EntityId, this); }
		}

		public override DataType DataType
		{
			get
			{
				// The system owner and changed-by associations always map to a single user object,
				// whichever side is exposed.
				if (AssociationId == SystemModule.OwnerId || AssociationId == SystemModule.ChangedById)
				{
					return DataType.Object(SystemModule.UserId);
				}

				// A single object results only when the association resolves, the container's
				// entity owns it and it is a Reference. Every other case, including an unresolved
				// association, yields a list of the far entity.
				if (Association != null && Container.Entity.IsOwnerOf(Association) && Association.Type == AssociationType.Reference)
				{
					return DataType.Object(EntityId);
				}
				return DataType.List(EntityId);
			}
		}

		private bool ExposesMany
		{
			get
			{
				// An unresolved association counts as not many. Otherwise AssociationUtil is asked
				// about the side that OtherSide returns for the exposed entity.
				var association = Association;
				if (association == null)
					return false;

				return AssociationUtil.IsMany(association, association.OtherSide(Entity));
			}
		}

		public string CreateExposedName(IEnumerable<string> knownOtherNames = null)
		{
			// When associations are published, the name comes from the far entity's name,
			// pluralized if the end exposes many. It is then made unique, ignoring case, against
			// the caller's names and the exposed names of earlier siblings. In every other case it
			// falls back to the association name, or to an empty string when there is no
			// association identifier.
			if (Container.Container.PublishAssociations && Association != null)
			{
				var name = ExposesMany ? StringUtil.Pluralize(EntityId.Name) : EntityId.Name;

				if (knownOtherNames == null)
					knownOtherNames = Enumerable.Empty<string>();

				// TakeWhile stops at this end, so only earlier siblings are compared. If this end
				// is not yet in ChildMembers, as during construction, every sibling is compared.
				var siblingNames = Container.ChildMembers.TakeWhile(c => c != this).Select(s => s.ExposedName).ToList();
				var newNames = knownOtherNames.Concat(siblingNames).ToList();

				return StringUtil.GetUniqueNameIgnoreCase(name, newNames);
			}

			return AssociationId?.Name ?? string.Empty;
		}

		public override bool GetIsWritable()
		{
			var association = Association;
			// Writable only for a resolved, non-system association that is owned by both sides or
			// whose parent the container's entity specializes.
			return !AssociationId.IsSystemAssociationIdentifier() && association != null
				&& (association.Owner == AssociationOwner.Both || Container.Entity.IsSpecializationOf(association.Parent));
		}

		public override bool IsSortable
		{
			// Sorting and filtering are offered only when associations are not published.
			// IsFilterable follows the same rule.
			get { return !Container.Container.PublishAssociations; }
		}

		public override bool IsFilterable
		{
			get { return !Container.Container.PublishAssociations; }
		}

		public override string DisplayName
		{
			get { return AssociationId?.ToString(); }
		}

		public Option<ProblemDescription> ExposeProblem
		{
			get
			{
				// The checks run in order and the first match wins: view-sourced associations,
				// then endpoint linkage, then the published-association rules, then the
				// many-valued rule.
				if (Association?.Source is OqlViewAssociationSource)
				{
					return ProblemDescriptions.CE3033__ASSOCIATIONS_RELATED_VIEW_ENTITIES_CANNOT_PUBLISHED;
				}

				if (Association?.ChildEntity != null && Entity != null && Container.Entity != null)
				{
					// With generalization, the endpoints must match the association's parent and
					// child exactly, in either orientation. Without it, IsParentOf and IsChildOf
					// decide, again in either orientation.
					bool associationParentsLinkedCorrectly = Container.Container.UseGeneralization
						? Association.Parent == Container.Entity && Association.ChildIdentifier == EntityId ||
						  Association.Parent == Entity && Association.ChildEntity == Container.Entity
						: Container.Entity.IsParentOf(Association) && Entity.IsChildOf(Association) ||
						  Entity.IsParentOf(Association) && Container.Entity.IsChildOf(Association);

					if (!associationParentsLinkedCorrectly)
					{
						return ProblemDescriptions.CE6584__CANNOT_PUBLISH_ASSOCIATION(AssociationId.ToString(), Container.EntityId.ToString());
					}
				}

				if (Container.Container.PublishAssociations)
				{
					// The far entity must itself be published in the same service, and it must
					// have an entity set whenever the container has one.
					var otherEntity = Container.Container.EntityTypes.FirstOrDefault(entityType => entityType.EntityId == EntityId);
					if (otherEntity == null)
					{
						return Option.Some(ProblemDescriptions.CE6531__ENTITY_MODULE_NOT_PUBLISHED(AssociationId.ToString(), EntityId?.ToString(), Container.EntityId?.ToString()));
					}

					if (otherEntity.EntitySet == null && Container.EntitySet != null)
					{
						return Option.Some(ProblemDescriptions.CE6604__PUBLISHED_ASSOCIATION_END_REFERS_TO_NON_READABLE_ENTITY);
					}

					return Option.None;
				}

				// Reached only when associations are not published. A many-valued end then cannot
				// be exposed.
				if (ExposesMany)
				{
					return Option.Some(ProblemDescriptions.CE6532__ASSOCIATION_MODULE_CANNOT_BE_EXPOSED(AssociationId.ToString()));
				}

				return Option.None;
			}
		}

		public void Check(IProblems problems)
		{
			CheckExposedName(problems);

			// A system association is valid only if the container's entity actually has that
			// system association enabled.
			if (AssociationId.IsSystemAssociationIdentifier())
			{
				if (EntityUtil.GetSystemAssociations(Container.Entity).All(a => a.Identifier != AssociationId))
				{
					problems
						.AddError(ProblemDescriptions.CE0189__ENTITY_DOES_NOT_HAVE_ASSOCIATION_ENABLED(Container.Entity.FullName, AssociationId.ToString()))
						.At(this)
						.At(Container.Entity);
				}
			}
			else if (Association != null)
			{
				// Checks if the two ends of the association and the entities (exposed and of the container), fit together
				var parent = DataType.Object(Association.Parent.Identifier);
				var child = DataType.Object(Association.ChildEntity.Identifier);

				var exposedEntity = DataType.Object(EntityId);
				// Each entity is wrong only when it fits neither the child nor the parent type.
				// The error names the exposed entity when that one is wrong, and otherwise the
				// container's entity.
				var exposedWrong = !exposedEntity.CanBeUsedAs(this, child) && !exposedEntity.CanBeUsedAs(this, parent);

				var containerEntity = DataType.Object(Container.Entity.Identifier);
				var containerWrong = !containerEntity.CanBeUsedAs(this, child) && !containerEntity.CanBeUsedAs(this, parent);

				if (exposedWrong || containerWrong)
				{
					problems
						.AddError(ProblemDescriptions.CE0379__ASSOCIATION_ORIGINALLY_CONNECTED_PLEASE_RECONNECT_ASSOCIATION_WITH_THIS_ENTITY(AssociationId.ToString(), exposedWrong ? EntityId.ToString() : Container.Entity.Identifier.ToString()))
						.At(this)
						.At(Association);
				}
			}

			// Adds an error only when ExposeProblem has a value.
			ProblemsUtil.AddErrorIfHasValue(problems, ExposeProblem).At(this);
			CheckExposedAssociationName(problems);
		}

		private void CheckExposedAssociationName(IProblems problems)
		{
			// These checks apply only when associations are published. An invalid OData3
			// identifier returns early, so the two-sides mismatch is not also reported.
			if (!Container.Container.PublishAssociations)
				return;

			if (Container.Container.ODataVersion == PublishedODataVersion.OData3
				&& !ODataValidation.IsValidIdentifier(ExposedAssociationName, PublishedODataVersion.OData3))
			{
				problems.AddError(ProblemDescriptions.CE6015__EXPOSED_ASSOCIATION_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(ODataValidation.IdentifierMaxLength(PublishedODataVersion.OData3).ToString())).At(this);
				return;
			}

			var otherSide = Container.Container.OtherSideOf(this);
			// Both ends of one association must use the same name, compared ignoring case. A lone
			// end with no opposite end passes.
			if (otherSide.HasValue && !string.Equals(otherSide.Value.ExposedAssociationName, ExposedAssociationName, StringComparison.OrdinalIgnoreCase))
			{
				problems.AddError(ProblemDescriptions.CE6507__TWO_SIDES_OF_EXPOSED_ASSOCIATION_SHOULD_HAVE_SAME_NAME(ExposedAssociationName, otherSide.Value.ExposedAssociationName)).At(this);
			}
		}

		public override string DisplayType
		{
			get
			{
				// When associations are not published, the end is shown as an Integer rather than
				// as its object or list type.
				if (!Container.Container.PublishAssociations)
				{
					return DataType.Integer.ToString();
				}

				return DataType.ToString();
			}
		}

		public override Image EtoImage
		{
			get { return EtoIcons.Association; }
		}

		public LocalizableString GetCustomDescription(DescriptionType descriptionType)
		{
			// The Instance description includes the association and the container's entity. Every
			// other description type gets the fixed text.
			if (descriptionType == DescriptionType.Instance)
			{
				return Localizations.I18n("Published association {0} from entity {1}", AssociationId, Container.EntityId);
			}
			return "Published association";
		}

		public PublishedAssociationEnd(EntityType container) : base(container)
		{
			// Identifiers start as null here, even though the EntityId setter rejects null later.
			// Callers are expected to assign both identifiers before the end is used.
			_associationId = new UndoAware<AssociationIdentifier>(this, null, false);
			_entityId = new UndoAware<EntityIdentifier>(this, null, false);
			_canBeEmpty = new UndoAware<bool>(this, DEFAULT_CAN_BE_EMPTY, false);
			_exposedAssociationName = new UndoAware<string>(this, DEFAULT_EXPOSED_ASSOCIATION_NAME, false);
		}

		[ModelProperty("Association", RetentionType.Type, SdkName = "association", Optional = true)]
		public AssociationIdentifier AssociationId
		{
			get { return _associationId.Value; }
			set { _associationId.Value = value; }
		}

		[ModelProperty("Entity", RetentionType.Type, SdkName = "entity")]
		public EntityIdentifier EntityId
		{
			get { return _entityId.Value; }
			set
			{
				// Rejects null before the undo-aware store is touched, so a failed assignment
				// leaves the old value.
				if (value == null) throw new ArgumentNullException(nameof(value));
				_entityId.Value = value;
			}
		}

		[ModelProperty("CanBeEmpty", RetentionType.Type, SdkName = "canBeEmpty")]
		public bool CanBeEmpty
		{
			get { return _canBeEmpty.Value; }
			set { _canBeEmpty.Value = value; }
		}

		[ModelProperty("ExposedAssociationName", RetentionType.Type, SdkName = "exposedAssociationName")]
		public string ExposedAssociationName
		{
			get { return _exposedAssociationName.Value; }
			set { _exposedAssociationName.Value = value; }
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports both identifiers so that renames or deletions of the association or entity
			// can find this end.
			addUsage(this, AssociationId, "Association");
			addUsage(this, EntityId, "Entity");
		}
	}

	public static class PublishedAssociationEndFactory
	{
		/// <summary>
		/// Creates a new PublishedAssociationEnd. Creates an exposed name as well.
		/// </summary>
		/// <param name="associationId">The association id.</param>
		/// <param name="otherEntityId">The other side of the association.</param>
		/// <param name="canBeEmpty">Should canBeEmpty be set to true for this association end?</param>
		public static PublishedAssociationEnd Create(EntityType container, AssociationIdentifier associationId, EntityIdentifier otherEntityId, bool canBeEmpty)
		{
			// CanBeEmpty is set before the association name is derived. The constructor has
			// already produced ExposedName.
			var associationEnd = new PublishedAssociationEnd(container, associationId, otherEntityId) { CanBeEmpty = canBeEmpty };
			associationEnd.ExposedAssociationName = CreateExposedAssociationName(associationEnd);

			return associationEnd;
		}

		private static string CreateExposedAssociationName(PublishedAssociationEnd associationEnd)
		{
			// Copies the opposite end's name when one exists, so both sides agree as
			// CheckExposedAssociationName requires. Otherwise a default name of the form
			// Parent_Child is rewritten using the actual endpoints in the same orientation. For
			// example, Customer_Order with container SpecialCustomer (specializing Customer) and
			// far entity Order becomes SpecialCustomer_Order.
			var association = associationEnd.Association;
			var containerEntity = associationEnd.Container.Entity;
			var otherSideEntity = associationEnd.Entity;

			// Only an end whose document is a PublishedODataService can look up its opposite end.
			// Any other end keeps the plain association name.
			if (associationEnd.GetDocument() is PublishedODataService publishedService)
			{
				if (association?.ChildEntity != null && containerEntity != null && otherSideEntity != null)
				{
					var otherSide = publishedService.OtherSideOf(associationEnd);
					if (otherSide.HasValue)
					{
						return otherSide.Value.ExposedAssociationName;
					}

					if (association.Name == $"{association.Parent.Name}_{association.ChildEntity.Name}")
					{
						if (containerEntity.IsSpecializationOf(association.Parent) && otherSideEntity.IsSpecializationOf(association.ChildEntity))
						{
							return $"{containerEntity.Name}_{otherSideEntity.Name}";
						}

						if (otherSideEntity.IsSpecializationOf(association.Parent) && containerEntity.IsSpecializationOf(association.ChildEntity))
						{
							return $"{otherSideEntity.Name}_{containerEntity.Name}";
						}
					}
				}
			}

			// This is also the fallback for custom association names and for endpoints that match
			// neither orientation.
			return associationEnd.AssociationId.Name;
		}
	}
}
