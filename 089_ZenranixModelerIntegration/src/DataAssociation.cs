/*
 * Models one association published as a member of a data entity, exposing it under a name and a
 * data type and checking it against the entity that contains it. The short constructor sets up
 * undo-aware string fields with empty values. The long constructor chains to it and then fills in
 * the identifiers and names. Association, DataType and Check all resolve the association from
 * AssociationId each time they run, so a reference that has become unresolvable shows up there as
 * null rather than failing. CollectUsages reports the association identifier so that references to
 * it can be found.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
  [SelectableElement]
  [ModelClass("WebServices", "DataAssociationImpl", SdkName = "WebServices$DataAssociation")]
  public sealed class DataAssociation : DataEntityBase, IDataAssociation
  {
    /// <summary>
    /// Chaining to the single-argument constructor creates the undo-aware fields first; without it
    /// the ExposedAssociationName setter would dereference a null field.
    /// </summary>
    public DataAssociation(IDocumentObject container, AssociationIdentifier associationId, EntityIdentifier otherEntityId)
        : this(container)
    {
      // AssociationId has to be set before CreateExposedName runs, because that method reads it.
      AssociationId = associationId;
      EntityId = otherEntityId;
      ExposedName = CreateExposedName();
      // A null otherEntityId leaves the item name empty instead of throwing.
      ExposedItemName = otherEntityId != null ? otherEntityId.Name : string.Empty;
      // Unlike CreateExposedName, this reads Name without a null check, so a null associationId
      // throws here.
      ExposedAssociationName = associationId.Name;
    }

    /// <summary>
    /// The Type description is fixed text. Every other kind formats the association id with the
    /// container's entity id, which assumes Container is an IDataEntityBase; any other container
    /// makes the cast throw.
    /// </summary>
    public LocalizableString GetCustomDescription(DescriptionType descriptionType)
    {
      if (descriptionType == DescriptionType.Type)
      {
        return "Published association";
      }
      return Localizations.I18n("Published association {0} from entity {1}", AssociationId, ((IDataEntityBase)Container).EntityId);
    }

    /// <summary>
    /// Casts Container on every read, so it carries the same IDataEntityBase assumption as
    /// GetCustomDescription.
    /// </summary>
    internal IEntity ContainerEntity => ((IDataEntityBase)Container).Entity;

    /// <summary>
    /// Resolved fresh on every access and may be null, so callers that read it several times repeat
    /// the lookup each time.
    /// </summary>
    [CanBeNull]
    public IAssociation Association => AssociationId.Resolve(this);

    /// <summary>
    /// knownOtherNames is ignored; the result is the association's name, or an empty string when
    /// AssociationId is null.
    /// </summary>
    public string CreateExposedName(IEnumerable<string> knownOtherNames = null)
    {
      return AssociationId?.Name ?? string.Empty;
    }

    /// <summary>
    /// In optimized XML mode this member exposes no name at all.
    /// </summary>
    public override string GetExposedName() => OptimizedXml ? string.Empty : base.GetExposedName();

    public override Identifier DataMemberId => AssociationId;

    /// <summary>
    /// The system owner and changed-by associations expose a single user object. Only a reference
    /// owned by the container entity, including through specializations, exposes a single
    /// EntityId object. Every other case, including an unresolved association, exposes a list.
    /// </summary>
    public override DataType DataType
    {
      get
      {
        if (AssociationId == SystemModule.OwnerId || AssociationId == SystemModule.ChangedById)
        {
          return DataType.Object(SystemModule.UserId);
        }

        if (Association != null && ContainerEntity.IsOwnerOf(Association, includeGeneralizations: true) && Association.Type == AssociationType.Reference)
        {
          return DataType.Object(EntityId);
        }

        return DataType.List(EntityId);
      }
    }

    public override void Check(IProblems problems)
    {
      // System associations are matched by identifier against the container's enabled system
      // associations instead of being resolved.
      if (AssociationId.IsSystemAssociationIdentifier())
      {
        // All over an empty sequence is true, so an entity with no system associations enabled
        // always gets this error.
        if (ContainerEntity.GetSystemAssociations().All(a => a.Identifier != AssociationId))
        {
          problems.AddError(ProblemDescriptions.CE0189__ENTITY_DOES_NOT_HAVE_ASSOCIATION_ENABLED(ContainerEntity.FullName, AssociationId.ToString()))
            .At(this)
            .At(ContainerEntity);
        }
      }
      else if (Association != null)
      {
        // The exposed entity and the container entity must each be usable as either end of the
        // association. For example, if the parent is Order and the child is Customer, an exposed
        // entity that fits neither type is flagged.
        var originalSourceType = DataType.Object(Association.Parent.Identifier);
        var originalTargetType = DataType.Object(Association.ChildEntity.Identifier);
        var exposedSourceType = DataType.Object(EntityId);
        var isInvalidSource = !exposedSourceType.CanBeUsedAs(this, originalTargetType)
                              && !exposedSourceType.CanBeUsedAs(this, originalSourceType);
        var containerType = DataType.Object(ContainerEntity.Identifier);
        var isInvalidContainer = !containerType.CanBeUsedAs(this, originalTargetType)
                                 && !containerType.CanBeUsedAs(this, originalSourceType);
        if (isInvalidSource || isInvalidContainer)
        {
          // When both sides are invalid, the message names EntityId, because the source check
          // takes priority.
          problems.AddError(ProblemDescriptions.CE0379__ASSOCIATION_ORIGINALLY_CONNECTED_PLEASE_RECONNECT_ASSOCIATION_WITH_THIS_ENTITY(
              AssociationId.ToString(),
              isInvalidSource ? EntityId.ToString() : ContainerEntity.Identifier.ToString()))
            .At(this)
            .At(Association);
        }
      }

      // This check is independent of the branches above, so it can add a second error for the same
      // member.
      if (IsParameter && Association != null)
      {
            // Asks whether the association can be written from the side of this member's Entity,
            // which parameters require.
            var result = Association.Capabilities.CanWriteFromTheSideOf(Entity);
            if (!result.Successful)
            {
              problems.AddError(ProblemDescriptions.CE6505__CANNOT_BE_PUBLISHED_AS_PART_OF_PARAMETER_AS_IT(
                Zenranix.Modeler.Utility.Description.TypeAndName(Association), result.ErrorMessage))
                .At(Container)
                .At(Association);
            }
      }
    }

    /// <summary>
    /// Two associations compare equal when they share an AssociationId, whatever their entities or
    /// exposed names. Members that are not associations never match.
    /// </summary>
    public override bool Compare(IDataMember otherDataMember)
    {
      var otherAssociation = otherDataMember as IDataAssociation;
      if (otherAssociation == null)
      {
        return false;
      }
      return otherAssociation.AssociationId == AssociationId;
    }

    public override Image EtoImage => EtoIcons.Association;

    /// <summary>
    /// Explicit interface members forward to the public undo-aware properties.
    /// </summary>
    string IDataMember.Summary => Summary;

    string IDataMember.Description => Description;

    /// <summary>
    /// associationId starts as null, so until it is assigned, Check and DataType must not
    /// dereference it.
    /// </summary>
    public DataAssociation(IDocumentObject container)
      : base(container)
    {
      this.associationId = null;
      this._exposedAssociationName = new UndoAware<string>(this, "", false);
      this._summary = new UndoAware<string>(this, "", false);
      this._description = new UndoAware<string>(this, "", false);
    }

    /// <summary>
    /// Stored in a plain field, so unlike the string properties below its changes do not go through
    /// an UndoAware wrapper.
    /// </summary>
    [ModelProperty("Association", RetentionType.Required, SdkName = "association", Optional = true)]
    public AssociationIdentifier AssociationId
    {
      get => associationId;
      set => associationId = value;
    }

    public const string DEFAULT_EXPOSED_ASSOCIATION_NAME = "";

    [ModelProperty("ExposedAssociationName", RetentionType.Required, SdkName = "exposedAssociationName")]
    public string ExposedAssociationName
    {
      get => _exposedAssociationName.Value;
      set => _exposedAssociationName.Value = value;
    }

    public const string DEFAULT_SUMMARY = "";

    [ModelProperty("Summary", RetentionType.Optional, SdkName = "summary")]
    public string Summary
    {
      get => _summary.Value;
      set => _summary.Value = value;
    }

    public const string DEFAULT_DESCRIPTION = "";

    [ModelProperty("Description", RetentionType.Optional, SdkName = "description")]
    public string Description
    {
      get => _description.Value;
      set => _description.Value = value;
    }

    /// <summary>
    /// The base usages come first; the association usage is then added under the name
    /// "Association".
    /// </summary>
    public override void CollectUsages(AddUsageCallback addUsage)
    {
      base.CollectUsages(addUsage);
      addUsage(this, AssociationId, "Association");
    }

    private AssociationIdentifier associationId;

    private readonly UndoAware<string> _exposedAssociationName;

    private readonly UndoAware<string> _summary;

    private readonly UndoAware<string> _description;
  }
}
