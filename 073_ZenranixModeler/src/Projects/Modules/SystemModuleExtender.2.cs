using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;

namespace Zenranix.Modeler.Projects.Modules
{
	/// <summary>
	/// This class can be derived to inject additional data in the System module.
	///</summary>
	public abstract class SystemModuleExtender
	{
		/// <summary>
		/// Creates an entity whose storage GUID is parsed from a string, so a malformed string
		/// throws. With hasCreatedDate true, the generalization must end up as a NoGeneralization
		/// or the cast fails.
		/// </summary>
		protected static Entity AddEntity(IDomainModel domainModel, string name, string dataStorageGuid, EntityIdentifier generalizationId = null, bool hasCreatedDate = false)
		{
			Entity entity = new Entity(domainModel, name, Location.Empty) {Guid = new Guid(dataStorageGuid)};
			entity.SetGeneralization(generalizationId);
			if (hasCreatedDate)
				((NoGeneralization)entity.GeneralizationBase).HasCreatedDateStorage = true;
			domainModel.AddEntity(entity);
			return entity;
		}

		protected static Attr AddAttribute(IEntity container, string name, IAttributeType attributeType, string dataStorageGuid)
		{
			Attr attribute = new Attr(container, name, attributeType) {Guid = new Guid(dataStorageGuid)};
			container.AddAttribute(attribute, -1);
			return attribute;
		}

		/// <summary>
		/// Both delete behaviors are fixed to DeleteMeButKeepReferences, and both locations are
		/// empty.
		/// </summary>
		protected static Association AddAssociation(IDomainModel domainModel, string name, string dataStorageGuid, IEntity parent, IEntity child, 
			AssociationType associationType = AssociationType.Reference, AssociationOwner owner = AssociationOwner.Default)
		{
			Association association = new Association(domainModel, new Guid(dataStorageGuid), name, parent, child, associationType, owner, 
				DeletingBehavior.DeleteMeButKeepReferences, DeletingBehavior.DeleteMeButKeepReferences, Location.Empty, Location.Empty, "");
			domainModel.AddAssociation(association);
			return association;
		}
		
		/// <summary>
		/// Attributes are given to the index in the order they are passed.
		/// </summary>
		protected static void AddIndex(IEntity container, string dataStorageGuid, params Attr[] attributes)
		{
			Index index = new Index(container) { DataStorageGuid = new Guid(dataStorageGuid) };
			index.SetAttributes(attributes);
			container.AddIndex(index);
		}

		protected static void AddUniqueValidation(IEntity container, Attr attr)
		{
			ValidationRule uniqueRule = new ValidationRule(attr);
			uniqueRule.RuleInfo = new UniqueRuleInfo(uniqueRule);
			container.AddValidationRule(uniqueRule);
		}

		protected static Enumeration AddEnumeration(IModule module, string name)
		{
			// The module is cast to IFolder, so the module passed in must also be a folder.
			Enumeration enumeration = new Enumeration((IFolder)module, name);
			((IFolder)module).AddDocument(enumeration, false, false, true);
			return enumeration;
		}

		protected static EnumerationValue AddEnumerationValue(Enumeration container, string name, string caption = null)
		{
			// The caption falls back to the name, so "Active" with no caption gets the caption
			// "Active".
			EnumerationValue value = new EnumerationValue(container, name, caption ?? name);
			container.Values.Add(value);
			return value;
		}

		/// <summary>
		/// Grants the System module's user and administrator roles. allowCUD controls create and
		/// delete and sets every member to ReadWrite, or else to ReadOnly. Member accesses are
		/// refreshed before all of them are set to that one right.
		/// </summary>
		protected static AccessRule CreateAccessRule(IAccessRuleContainer container, bool allowCUD)
		{
			AccessRule accessRule = new AccessRule(container);
			accessRule.AddModuleRoleId(SystemModule.UserModuleRoleId);
			accessRule.AddModuleRoleId(SystemModule.AdministratorModuleRoleId);
			accessRule.AllowCreate = allowCUD;
			accessRule.AllowDelete = allowCUD;
			accessRule.UpdateMemberAccesses();
			accessRule.SetAllMemberAccess(allowCUD ? MemberAccessRights.ReadWrite : MemberAccessRights.ReadOnly);
			return accessRule;
		}
	}
}
