/*
 * Models one entity published through an OData service: its exposed name, the entity it points at,
 * its published members and its summary and description, each held in undo-aware fields bound to
 * this object. Derived values such as the qualified name, the key description and whether a
 * changed-date attribute is published are recomputed on every read from the container service and
 * the member list. Check combines the public validation helpers with service-level rules
 * (duplicate publication, key count per OData version, unused types, key composition, a unique
 * rule on a single key attribute) and reports each problem against this object. The two-argument
 * constructor chains to the one-argument one, so the undo-aware fields exist before EntityId and
 * ExposedName are assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [SelectableElementAttribute]
    [UINameAttribute("Published entity")]
    [ModelClass("ODataPublish", "EntityType", SdkName = "ODataPublish$EntityType", IndependentProperties = true)]
    public sealed class EntityType : DocumentObject<PublishedODataService>, IHasPublicDocumentation, IUndoManagerProvider, ICheckable, IStorageObject, IDescribable, IHasUsages
    {
        /// <summary>
        /// The default exposed name is empty; the two-argument constructor replaces it with the
        /// entity's name.
        /// </summary>
        public const string DEFAULT_EXPOSED_NAME = "";
        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DESCRIPTION = "";

        [ModelProperty("ExposedName", RetentionType.Required, SdkName = "exposedName")]
        public string ExposedName
        {
            get { return this._exposedName.Value; }
            set { this._exposedName.Value = value; }
        }

        private readonly UndoAware<string> _exposedName;

        [ModelProperty("Entity", RetentionType.Required, SdkName = "entity")]
        public EntityIdentifier EntityId
        {
            get
            {
                return this._entityId.Value;
            }
            set
            {
                // Null is rejected here, although the one-argument constructor starts the backing
                // field as null, so EntityId reads null until it is first assigned.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                this._entityId.Value = value;
            }
        }

        private readonly UndoAware<EntityIdentifier> _entityId;

        /// <summary>
        /// The null check in the EntityId setter runs before entityId.Name is read, so a null
        /// identifier raises ArgumentNullException rather than a null dereference.
        /// </summary>
        public EntityType(PublishedODataService container, EntityIdentifier entityId) : this(container)
        {
            EntityId = entityId;
            ExposedName = entityId.Name;
        }

        [ModelProperty("ChildMembers", RetentionType.Required, SdkName = "childMembers", Mergeable = true)]
        public IList<PublishedMember> ChildMembers
        {
            get { return childMembers; }
        }

        private readonly UndoAwareList<PublishedMember> childMembers;

        [ModelProperty("Summary", RetentionType.NonNull, SdkName = "summary")]
        public string Summary
        {
            get { return this._summary.Value; }
            set { this._summary.Value = value; }
        }

        private readonly UndoAware<string> _summary;

        [ModelProperty("Description", RetentionType.NonNull, SdkName = "description")]
        public string Description
        {
            get { return this._description.Value; }
            set { this._description.Value = value; }
        }

        private readonly UndoAware<string> _description;

        /// <summary>
        /// Joins the container's namespace and the exposed name with a dot, e.g. namespace
        /// 'MyService' and exposed name 'Customer' give 'MyService.Customer'.
        /// </summary>
        public string GetQualifiedName()
        {
            return Container.NamespaceName + "." + ExposedName;
        }

        public bool GetHasChangedDate()
        {
            // True when any published attribute refers to the changed-date attribute as judged by
            // AttrUtil; published ids and other member kinds are ignored.
            return ChildMembers.OfType<PublishedAttribute>().Any(a => AttrUtil.IsChangedDateIdentifier(a.AttributeId));
        }

        /// <summary>
        /// Read-only model properties with no backing field; they export the derived values and
        /// follow the current container and members.
        /// </summary>
        [ModelProperty("QualifiedName", RetentionType.CheckThenExport, SdkName = "qualifiedName")]
        private string QualifiedName
        {
            get { return GetQualifiedName(); }
        }

        [ModelProperty("HasChangedDate", RetentionType.CheckThenExport, SdkName = "hasChangedDate")]
        private bool HasChangedDate
        {
            get { return GetHasChangedDate(); }
        }

        /// <summary>
        /// Members whose PartOfKey flag is set, filtered lazily on each enumeration.
        /// </summary>
        private IEnumerable<PublishedMember> KeyParts
        {
            get { return ChildMembers.Where(d => d.PartOfKey); }
        }

        public IEntity Entity
        {
            // Resolved on every read; ValidateSelectedEntity treats a null result as no entity
            // selected.
            get { return this.EntityId.Resolve(this); }
        }

        public EntitySet EntitySet
        {
            // Searches the container's entity sets on each read and yields null when no set uses
            // this type, which IsUnused and Check rely on.
            get { return  this.Container.EntitySets.FirstOrDefault(entitySet => entitySet.EntityType == this); }
        }

        public string KeyDescription
        {
            // One 'name (type)' entry per key part, e.g. key parts Id of type Long and Code of
            // type String give 'Id (Long)' and 'Code (String)', joined by CommaSeparated.
            get { return this.KeyParts.Select(p => $"{p.ExposedName} ({p.DataType})").CommaSeparated(); }
        }

        public void SetKey([NotNull] IEnumerable<PublishedMember> keyPartIds)
        {
            // Materialized once so Contains can run for each member without enumerating the
            // argument again.
            var keyParts = keyPartIds.ToList();
            // Every published attribute and published id has its flag overwritten, so members
            // absent from keyParts leave the key; other member kinds are not touched.
            foreach (var attribute in ChildMembers.OfType<PublishedAttribute>())
            {
                attribute.IsPartOfKey = keyParts.Contains(attribute);
            }

            foreach (var association in ChildMembers.OfType<PublishedId>())
            {
                association.IsPartOfKey = keyParts.Contains(association);
            }
        }

        public void Check(IProblems problems)
        {
            problems.AddErrorIfHasValue(ValidateSelectedEntity()).At(this).At(Entity);
            problems.AddErrorIfHasValue(ValidateExposedName()).At(this);
            problems.AddErrorIfHasValue(ValidateSummary()).At(this);
            // TakeWhile limits the comparison to entity types listed before this one, so when the
            // same entity is published twice only the later entry reports CE0304; the rule applies
            // only when the service publishes associations.
            if (Container.PublishAssociations && Container.EntityTypes.TakeWhile(r => r != this).Any(r => r.EntityId == EntityId))
            {
                problems.AddError(ProblemDescriptions.CE0304__ENTITY_ALREADY_PUBLISHED_IN_THIS_SERVICE(EntityId.ToString())).At(this);
            }

            // An OData 3 service accepts at most one key part; two key parts there give this
            // error.
            if (Container.ODataVersion == PublishedODataVersion.OData3 && KeyParts.Count() > 1)
            {
                problems.AddError(ProblemDescriptions.CE7238__ONLY_ODATA_4_CAN_HAVE_MORE_THAN_ONE_KEY_ATTRIBUTE).At(this);
            }
            // This is a warning, not an error, and the remaining checks still run.
            if (IsUnused)
            {
                problems.AddWarning(ProblemDescriptions.CW7239__ENTITY_TYPE_NOT_USED(EntityId.ToString())).At(this);
            }
            problems.AddProblems(ValidateMemberUniqueness());
            // True when no published id is a key part and the service does not publish
            // associations; the early return skips the key-count and unique-rule checks below.
            if (IsAttributeIdPublishedAndSelectedForAssociatedObject)
            {
                problems.AddError(ProblemDescriptions.CE7375__ATTRIBUTE_ID_MUST_BE_PUBLISHED_AND_SELECTED_KEY_FOR_ASSOCIATED_OBJECT(EntityId.ToString())).At(this);
                return;
            }

            var keyAttrs = ChildMembers.Where(m => m.PartOfKey).ToArray();
            var numKeyAttrs = keyAttrs.Length;
            // Having no key members is an error only when an entity set exposes this type, and the
            // problem is placed on the container's Key property.
            if (numKeyAttrs == 0 && this.EntitySet != null )
            {
                problems.AddError(ProblemDescriptions.CE6585__ID_MUST_BE_PUBLISHED(EntityId.ToString())).AtProperty(Container, "Key");
            }
            else if (numKeyAttrs > 1)
            {
                // A composite key that includes a published id triggers CE0439.
                if (ChildMembers.Any(m => m is PublishedId e && e.IsPartOfKey))
                {
                    problems.AddError(ProblemDescriptions.CE0439__DONT_MIX_SYSTEM_ID_WITH_ALTERNATE_ID).At(this);
                }
            }

            if (EntitySet != null)
            {
                // Applies only when SingleOrDefaultSafe yields a key member that is a published
                // attribute; the error requires the attribute to resolve, not be unique, and
                // belong to an entity whose validation rules can be edited, and it is shown on
                // both that entity and this type.
                if (keyAttrs.SingleOrDefaultSafe() is PublishedAttribute keyAttr)
                {
                    var attr = keyAttr.Attribute;
                    if (attr != null && !attr.IsUnique() && attr.Container.Capabilities.CanEditValidationRules)
                    {
                        problems.AddError(ProblemDescriptions.CE6624__ADD_A_UNIQUE_VALIDATION_RULE(keyAttr.AttributeId.Name, attr.Container.ToString()))
                            .At(attr.Container)
                            .At(this);
                    }
                }
            }
        }

        [NotNull]
        public Option<ProblemDescription> ValidateSelectedEntity()
        {
            return this.Entity == null
                ? Option.Some(ProblemDescriptions.CE6012__PLEASE_SELECT_ENTITY)
                : Option.None;
        }

        [NotNull]
        public IEnumerable<Problem> ValidateMemberUniqueness()
        {
            // Groups members by exposed name, ignoring case with the invariant culture, so 'Name'
            // and 'name' collide; each duplicated name gives one error whose location lists the
            // quoted display names of all members sharing it.
            return this.ChildMembers.DuplicatesAsDictionary(m => m.ExposedName, StringComparer.InvariantCultureIgnoreCase).Select
            (
                duplicate => (Problem)new Problem(ProblemSeverity.Error, ProblemDescriptions.CE6581__DUPLICATE_EXPOSED_NAME(duplicate.Key))
                    .At(new DocumentLocation(this, duplicate.Value.Select(v => "'" + v.DisplayName +    "'").CommasAnd()))
            );
        }

        private bool IsAttributeIdPublishedAndSelectedForAssociatedObject => !this.ChildMembers.Any(m => m is PublishedId a && a.IsPartOfKey) &&
                                                                             !Container.PublishAssociations;

        public bool IsUnused
        {
            // Unused means no entity set exposes this type and no microflow in the service lists
            // its entity among its used data types; with no microflows, All is true, so only the
            // entity set decides.
            get { return this.EntitySet == null && Container.Microflows.SelectMany(microflow => microflow.UsedDataTypes).All(type => type.EntityId != EntityId); }
        }

        [NotNull]
        public Option<ProblemDescription> ValidateExposedName()
        {
            // Validity depends on the service's OData version, and the message reports that
            // version's maximum identifier length.
            if (!ODataValidation.IsValidIdentifier(ExposedName, Container.ODataVersion))
            {
                return Option.Some
                (
                    ProblemDescriptions.CE6523__EXPOSED_NAME_MUST_BE_A_VALID_ODATA_IDENTIFIER(
                        ODataValidation.IdentifierMaxLength(Container.ODataVersion).ToString()
                    )
                );
            }

            return Option.None;
        }

        [NotNull]
        private Option<ProblemDescription> ValidateSummary()
        {
            // A null summary passes; the limit is 120 characters, so a 121-character summary
            // yields CE6525 with '120' as its argument.
            if (this.Summary != null && this.Summary.Length > 120)
            {
                return Option.Some
                (
                    ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(
                        120.ToString()
                    )
                );
            }

            return Option.None;
        }

        public bool IsSortable
        {
            // True if at least one member is sortable; IsFilterable below uses the same any-member
            // rule.
            get { return this.ChildMembers.Any(dataMember => dataMember.IsSortable); }
        }

        public bool IsFilterable
        {
            get { return this.ChildMembers.Any(dataMember => dataMember.IsFilterable); }
        }

        public LocalizableString GetCustomDescription(DescriptionType descriptionType)
        {
            switch (descriptionType)
            {
                case DescriptionType.Type:
                    return "Published entity";
                case DescriptionType.Instance:
                    return Localizations.I18n("Published entity '{0}'", ExposedName);
                case DescriptionType.Detailed:
                    return Localizations.I18n("Published entity '{0}' of {1}", ExposedName, Container.GetDescription(DescriptionType.Instance, true));
            }

            // Any description type not listed above yields an empty string.
            return LocalizableString.Empty;
        }
        
        public override string GetHelpPageName()
        {
            return "published-odata-entity";
        }

        /// <summary>
        /// Reports the referenced entity under the 'Entity' property so usage searches find this
        /// published type.
        /// </summary>
        public void CollectUsages([NotNull] AddUsageCallback addUsage) => 
            addUsage(this, EntityId, "Entity", null, null, true);

        public EntityType(PublishedODataService container) : base(container)
        {
            // EntityId starts null, while ExposedName, Summary and Description start as empty
            // strings.
            this._exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
            this._entityId = new UndoAware<EntityIdentifier>(this, null);
            this.childMembers = new UndoAwareList<PublishedMember>(this);
            this._summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
            this._description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
        }
    }
}
