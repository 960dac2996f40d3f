/*
 * Models one entity published as a resource of an OData service, plus helpers that keep
 * associations between published resources paired. Each resource holds undo-tracked path, exposed
 * name, paging and text settings, and a DataEntity whose child members mirror the chosen entity.
 * Changing the entity rebuilds those members through a DataEntityNode. The helper class finds data
 * associations whose other-side entity is published in the same container but lacks a matching
 * member there, and can add that member. Check reports problems for a missing or non-persistable
 * entity, duplicates within the service, and an invalid path, name or summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	public static class PublishedODataCheckOtherSidesHelper
	{
		/// <summary>
		/// Keeps associations whose other side is published in the container, whose AssociationId
		/// no other data association shares, and that are not self references. otherSides also
		/// holds this resource's own members, and ReferenceEquals lets a member match itself
		/// without being excluded. Example: if A has association X to published B and B has no X
		/// member, X is returned; once B has X, it is not.
		/// </summary>
		public static IEnumerable<DataAssociation> MissingOtherSides(this PublishedOdataResource resource)
		{
			var otherSides =
				resource
				.Container
				.Resources
				.SelectMany(r => ((IDataEntityBase)r.DataEntity).ChildMembers.OfType<DataAssociation>())
				.ToList();

			return
				((IDataEntityBase)resource.DataEntity)
					.ChildMembers
					.OfType<DataAssociation>()
					.Where(da =>
						OtherSideResource(resource, da.Association) != null &&
						otherSides.All(other => other.AssociationId != da.AssociationId || ReferenceEquals(other, da)) &&
						!da.Association.IsSelfReference);
		}

		/// <summary>
		/// Returns null when the association is null, has no other side, or that entity is not
		/// published here; otherwise it returns the first resource publishing that entity.
		/// </summary>
		private static PublishedOdataResource OtherSideResource(PublishedOdataResource resource, IAssociation association)
		{
			var entity = association?.OtherSide(((IDataEntityBase)resource.DataEntity).Entity);
			if (entity == null)
			{
				return null;
			}

			return resource
				.Container
				.Resources
				.FirstOrDefault(other => ((IDataEntityBase)other.DataEntity).Entity == entity);
		}

		/// <summary>
		/// Expects the other side to be published, as MissingOtherSides guarantees, because
		/// otherSide is dereferenced without a check. The new member points back at this resource's
		/// entity id.
		/// </summary>
		public static void AddDataAssociationOnOtherSide(this PublishedOdataResource resource, DataAssociation side)
		{
			var otherSide = OtherSideResource(resource, side.Association);
			var otherSideDa = DataAssociationFactory.Create(otherSide.DataEntity, side.Association.Identifier, ((IDataEntityBase)resource.DataEntity).EntityId, true);
			((IDataEntityBase)otherSide.DataEntity).ChildMembers.Add(otherSideDa);
		}
	}

	[SelectableElement]
	[UINameAttribute("Published Rest Resource")]
	[ModelClassAttribute("Rest", "PublishedRestResourceImpl")]
	public class PublishedOdataResource : DocumentObject<IPublishedOdataServiceBase>, IPublishedOdataResource
	{
		/// <summary>
		/// The path starts as the plural of the exposed name, and paging starts off with the
		/// default page size. DataEntity must be assigned before CreateDataMembers, which writes
		/// the entity id into it and builds the member tree from it.
		/// </summary>
		public PublishedOdataResource(IPublishedOdataServiceBase container, EntityIdentifier entityId, string exposedName) : base(container)
		{
			this._path = new UndoAware<string>(this, StringUtil.Plural(exposedName));
			this._exposedName = new UndoAware<string>(this, exposedName);
			this._usePaging = new UndoAware<bool>(this, false);
			this._pageSize = new UndoAware<int>(this, PublishedOdataResource.DEFAULT_PAGE_SIZE);
			this._summary = new UndoAware<string>(this, string.Empty);
			this._description = new UndoAware<string>(this, string.Empty);
			this.DataEntity = new DataEntity(this, entityId);
			CreateDataMembers(entityId);
		}

		public PublishedOdataResource(IPublishedOdataServiceBase container) : this(container, null, string.Empty)
		{
		}

		public IEntity Entity
		{
			get
			{
				return ((IDataEntityBase)this.DataEntity).Entity;
			}
			set
			{
				// Assigning the same entity does nothing, so the existing members and any edited
				// name and path are kept.
				if (((IDataEntityBase)this.DataEntity).Entity == value)
				{
					return;
				}
				SetEntity(value);
			}
		}

		public string Path
		{
			get
			{
				return this._path.Value;
			}
			set
			{
				this._path.Value = value;
			}
		}

		public string ExposedName
		{
			get
			{
				return this._exposedName.Value;
			}
			set
			{
				this._exposedName.Value = value;
			}
		}

		/// <summary>
		/// Example: namespace Sales and exposed name Order give Sales.Order.
		/// </summary>
		public string QualifiedName
		{
			get
			{
				return base.Container.NamespaceName + "." + ExposedName;
			}
		}

		public bool HasChangedDate
		{
			get
			{
				return ((IDataEntityBase)this.DataEntity).ChildMembers.Any(m => AttrUtil.IsChangedDateIdentifier(m.DataMemberId));
			}
		}

		public bool UsePaging
		{
			get
			{
				return this._usePaging.Value;
			}
			set
			{
				this._usePaging.Value = value;
			}
		}

		public int PageSize
		{
			get
			{
				return this._pageSize.Value;
			}
			set
			{
				this._pageSize.Value = value;
			}
		}

		public string Summary
		{
			get
			{
				return this._summary.Value;
			}
			set
			{
				this._summary.Value = value;
			}
		}

		public string Description
		{
			get
			{
				return this._description.Value;
			}
			set
			{
				this._description.Value = value;
			}
		}

		public string ExampleUri => UriUtil.Combine(Container.ExampleUri, Path);

		/// <summary>
		/// A null entity only clears the members. A non-null entity also resets the exposed name to
		/// the entity name and the path to its plural, which overwrites earlier edits.
		/// </summary>
		private void SetEntity(IEntity entity)
		{
			if (entity == null)
			{
				CreateDataMembers(null);
			}
			else
			{
				ExposedName = entity.Name;
				Path = StringUtil.Plural(entity.Name);
				CreateDataMembers(entity.Identifier);
			}
		}

		/// <summary>
		/// Stores the new entity id and drops every current member. It then builds a fresh node
		/// tree, marks it all visible and calls RefreshDataMember on it.
		/// </summary>
		private void CreateDataMembers(EntityIdentifier entityId)
		{
			((IDataEntityBase)this.DataEntity).EntityId = entityId;
			((IDataEntityBase)this.DataEntity).ChildMembers.Clear();

			var entityNode = GetDataEntityNode();
			entityNode.CheckAllVisible(true);
			entityNode.RefreshDataMember();
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
		}

		public void Check(IProblems problems)
		{
			if (Entity == null)
			{
				problems.AddError(ProblemDescriptions.CE6012__PLEASE_SELECT_ENTITY).At(this).At(Entity);
			}
			else if (!Entity.Persistable)
			{
				problems.AddError(ProblemDescriptions.CE0303__NONPERSISTENT_ENTITY_CANNOT_BE_EXPOSED_THROUGH_REST_RESOURCE(Entity.FullName)).At(this).At(Entity);
			}

			// Applies only when associations are published. A resource is a duplicate if any
			// resource before it in the container has the same entity id, so the first one passes
			// and each later one gets the error.
			if (base.Container.PublishAssociations &&
				base.Container.Resources.TakeWhile(r => (object)r != this).Any(r =>
					((IDataEntityBase)r.DataEntity).EntityId == ((IDataEntityBase)this.DataEntity).EntityId))
			{
				problems.AddError(ProblemDescriptions.CE0304__ENTITY_ALREADY_PUBLISHED_IN_THIS_SERVICE(((IDataEntityBase)this.DataEntity).EntityId.ToString())).At(this);
			}

			// Path, name and summary are validated independently, so one resource can report
			// several errors at once.
			var pathValidationResult = ValidatePath();
			if (pathValidationResult.Failed)
			{
				problems.AddError(pathValidationResult.Error).At(this);
			}

			var exposedNameValidationResult = ValidateExposedName();
			if (exposedNameValidationResult.Failed)
			{
				problems.AddError(exposedNameValidationResult.Error).At(this);
			}

			var summaryValidationResult = ValidateSummary();
			if (summaryValidationResult.Failed)
			{
				problems.AddError(summaryValidationResult.Error).At(this);
			}
		}

		public DataEntityNode GetDataEntityNode()
		{
			// The node settings depend on whether the service publishes associations, so the
			// member tree follows that mode.
			var nodeSettings = KnownNodeSettings.ODataService(base.Container.PublishAssociations);

			var root = new DataEntityNode(this.DataEntity, nodeSettings, false) { IsExpanded = true };
			root.Check();
			return root;
		}

		public override string GetHelpPageName()
		{
			return this.Container.GetHelpPageName();
		}

		public string GetDescription(bool includeName, bool lower, bool includeContainer = false)
		{
			// Example: exposed name Order with includeName gives OData resource 'Order'.
			return includeName ? "OData resource '" + ExposedName + "'" : "OData resource";
		}

		public string DisplayAssociationsAndAttributes
		{
			get
			{
				var attributeCount = (1 + ((IDataEntityBase)this.DataEntity).ChildMembers.Count(c => c is DataAttribute)); // +1 for ID attribute
				var attributesText = attributeCount == 1 ? "attribute" : "attributes";

				var associationsCount = ((IDataEntityBase)this.DataEntity).ChildMembers.Count(c => c is DataAssociation);
				var associationsText = associationsCount == 1 ? "association" : "associations";

				// Example: two attribute members and one association member give "3 attributes, 1
				// association".
				return $"{attributeCount} {attributesText}, {associationsCount} {associationsText}";
			}
		}

		/// <summary>
		/// Returns an error, or ok.
		/// </summary>
		public Result ValidatePath()
		{
			if (!ODataValidation.IsValidSimpleIdentifier(Path))
			{
				return Result.Failure(ProblemDescriptions.CE6522__EXPOSED_SET_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH);
			}
			return Result.Success();
		}

		/// <summary>
		/// Returns an error, or ok.
		/// </summary>
		public Result ValidateExposedName()
		{
			if (!ODataValidation.IsValidSimpleIdentifier(ExposedName))
			{
				return Result.Failure(ProblemDescriptions.CE6523__EXPOSED_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_OR_DIGITS_AND_HAVE_MAXIMUM_LENGTH(PATH_MAX_LENGTH.ToString()));
			}
			return Result.Success();
		}

		/// <summary>
		/// Returns an error, or ok.
		/// </summary>
		public Result ValidateSummary()
		{
			// A null summary passes. Only lengths above 120 fail, so exactly 120 characters is
			// allowed.
			if (this.Summary != null && this.Summary.Length > SUMMARY_MAX_LENGTH)
			{
				return Result.Failure(ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(SUMMARY_MAX_LENGTH.ToString()));
			}
			return Result.Success();
		}

		/// <summary>
		/// Each setting is wrapped in an UndoAware bound to this object, and the public properties
		/// read and write through these wrappers.
		/// </summary>
		private readonly UndoAware<string> _path;
		private readonly UndoAware<string> _exposedName;
		private readonly UndoAware<bool> _usePaging;
		private readonly UndoAware<int> _pageSize;
		private readonly UndoAware<string> _summary;
		private readonly UndoAware<string> _description;
		public IDataEntity DataEntity { get; set; }

		/// <summary>
		/// Only SUMMARY_MAX_LENGTH is enforced in this class; PATH_MAX_LENGTH appears here only in
		/// the exposed-name error text.
		/// </summary>
		public const int SUMMARY_MAX_LENGTH = 120;
		public const int PATH_MAX_LENGTH = 480;
		public const int EXPOSED_NAME_MAX_LENGTH = 480;
		private const int DEFAULT_PAGE_SIZE = 10000;
	}
}
