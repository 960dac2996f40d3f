/*
 * Static builders that create domain-model objects for the system module and add them to their
 * container at once. Each builder parses the given GUID text with new Guid, which throws
 * FormatException on malformed input. It then returns the new object so callers can link it to
 * others, such as attributes into indexes or entities into associations. Attributes and
 * associations are created with ExportLevel.Hidden.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using System;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Projects.Modules
{
    /// <summary>
    /// Extends the system module with runtime related settings. E.g. add special runtime entities
    /// </summary>
    public abstract class SystemModuleExtender
    {
        protected static Entity AddEntity(IDomainModel domainModel, string name, string dataStorageGuid, EntityIdentifier? generalizationId = null, bool hasCreatedDate = false)
        {
            var entity = new Entity(domainModel, name, Location.Empty)
            {
                DataStorageGuid = new Guid(dataStorageGuid)
            };
            entity.SetGeneralization(generalizationId);

            // If GeneralizationBase is not a NoGeneralization, the as-cast yields null and the
            // assignment throws NullReferenceException; every caller here that sets hasCreatedDate
            // passes a null generalization id.
            if (hasCreatedDate)
            {
                (entity.GeneralizationBase as NoGeneralization)!.HasCreatedDateStorage = true;
            }

            domainModel.AddEntity(entity);
            return entity;
        }

        protected static Attr AddAttribute(IEntity container, string name, IAttributeType attributeType, string dataStorageGuid)
        {
            var attribute = new Attr(container, name, attributeType, ExportLevel.Hidden)
            {
                DataStorageGuid = new Guid(dataStorageGuid)
            };
            container.AddAttribute(attribute, -1);
            return attribute;
        }

        protected static Association AddAssociation(IDomainModel domainModel, string name, string dataStorageGuid, IEntity parent, IEntity child, AssociationType associationType = AssociationType.Reference, AssociationOwner owner = AssociationOwner.Default)
        {
            // Both delete behaviours start as DeleteMeButKeepReferences, and callers change
            // ChildDeleteBehavior afterwards where needed. The casts to Entity throw
            // InvalidCastException if parent or child is another IEntity implementation.
            var association = new Association(domainModel, name, new Guid(dataStorageGuid), associationType, owner, new AssociationDeleteBehavior(null, DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, true), (Entity)parent, "", null, ExportLevel.Hidden, (Entity)child, Location.Empty, Location.Empty);

            domainModel.AddAssociation(association);
            return association;
        }

        protected static void AddIndex(IEntity container, string dataStorageGuid, params Attr[] attributes)
        {
            var index = new Zenranix.Modeler.DomainModels.Index(container)
            {
                DataStorageGuid = new Guid(dataStorageGuid)
            };
            index.SetAttributes(attributes);
            container.AddIndex(index);
        }

        protected static void AddUniqueValidation(IEntity container, Attr attr)
        {
            ValidationRule validation = new ValidationRule(attr);
            // The rule info needs the rule instance, so the validation is created first and the
            // unique info is attached to it second.
            validation.RuleInfo = new UniqueRuleInfo(validation);

            container.AddValidationRule(validation);
        }

        protected static Enumeration AddEnumeration(IModule module, string name)
        {
            var enumeration = new Enumeration(module, name);
            // Added without saving and without a structure-changed event; the save events are raised.
            module.AddDocument(enumeration, false, false, true);
            return enumeration;
        }

        protected static EnumerationValue AddEnumerationValue(Enumeration container, string name, string? caption = null)
        {
            string language = container.GetProject().Settings.LanguageSettings.DefaultLanguageCode;
            // The caption falls back to the name, and the text is stored under the project's
            // default language code, so the enumeration's project must be reachable through
            // GetProject.
            var value = new EnumerationValue(container, name, caption ?? name, language);
            container.Values.Add(value);
            return value;
        }

        protected static AccessRule CreateAccessRule(IAccessRuleContainer container, bool allowCUD)
        {
            AccessRule accessRule = new AccessRule(container);
            // The UserModuleRoleId and AdministratorModuleRoleId roles both get the same rights.
            accessRule.AddModuleRoleId(SystemModule.UserModuleRoleId);
            accessRule.AddModuleRoleId(SystemModule.AdministratorModuleRoleId);
            accessRule.AllowCreate = allowCUD;
            accessRule.AllowDelete = allowCUD;
            accessRule.UpdateMemberAccesses();

            // allowCUD sets create, delete and member access together: false gives no create, no
            // delete and read-only members, while true gives create, delete and read-write
            // members.
            accessRule.SetAllMemberAccess(allowCUD ? MemberAccessRights.ReadWrite : MemberAccessRights.ReadOnly);
            return accessRule;
        }
    }
}
