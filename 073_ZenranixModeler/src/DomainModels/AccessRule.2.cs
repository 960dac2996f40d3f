/*
 * Models an entity's access rule: the module roles it applies to, create and delete flags, one
 * access entry per entity member and an optional XPath constraint, each held in a field built with
 * this rule as owner. Member entries are derived from the entity's attributes and associations by
 * GetMembersForWhichToDefineAccess; UpdateMemberAccesses rebuilds them, keeping existing rights
 * and giving new members DefaultMemberAccessRights, then FixFileDocumentAccess adjusts
 * file-document attributes. Check reports problems only when the project's security level is
 * CheckEverything. Module roles are stored as identifiers and resolved only when ModuleRoles is
 * enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Roundtrip.Xsd2;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	/// <summary>
	/// Describes an access rule for a given entity
	/// </summary>
	[SelectableElement]
	[System.Diagnostics.DebuggerDisplay("AccessRule for '{Container}'")]
	[ModelClass("DomainModels", "AccessRule", SdkName = "DomainModels$AccessRule", IndependentProperties = true)]
	public sealed class AccessRule : DocumentObject<IAccessRuleContainer>, IXPathConstraintContextProvider, ICheckable, IPostprocess, IHasUsages
	{
		/// <summary>
		/// Initial values handed to the undo-aware fields in the constructor.
		/// </summary>
		public const string DEFAULT_DOCUMENTATION = "";
		public const bool DEFAULT_ALLOW_CREATE = false;
		public const bool DEFAULT_ALLOW_DELETE = false;
		public const MemberAccessRights DEFAULT_DEFAULT_MEMBER_ACCESS_RIGHTS = MemberAccessRights.None;

		/// <summary>
		/// One entry per entity member, read through MemberAccesses and persisted through
		/// MemberAccessesStorage; AreMemberAccessesUpToDate compares its member ids with the
		/// entity's current members.
		/// </summary>
		private readonly UndoAwareList<MemberAccess> memberAccesses;
		/// <summary>
		/// Holds identifiers rather than roles, so renames go through RenameModuleRole and lookups
		/// resolve them on demand.
		/// </summary>
		private readonly UndoAwareList<ModuleRoleIdentifier> moduleRoleIds;

		private readonly UndoAware<string> _documentation;
		private readonly UndoAware<bool> _allowCreate;
		private readonly UndoAware<bool> _allowDelete;
		private readonly UndoAware<MemberAccessRights> _defaultMemberAccessRights;
		private readonly UndoAware<XPathConstraint> _xPathConstraint;

		public IEnumerable<ModuleRole> ModuleRoles
		{
			// Resolution is lazy and runs again on every enumeration; Check uses it to compare
			// each role's module with the entity's module.
			get { return moduleRoleIds.Select(id => IdentifierUtil.Resolve<ModuleRole>(id, this)); }
		}

		public ReadOnlyList<ModuleRoleIdentifier> ModuleRoleIds
		{
			get { return moduleRoleIds.ReadOnly(); }
		}

		public List<UserRoleIdentifier> GetAllowedUserRoles()
		{
			// The same computation backs the legacy AllowedUserRoles storage property, so both
			// always agree with the current module role ids.
			return ProjectUtil.ComputeAllowedUserRoles(GetProject(), ModuleRoleIds).ToList();
		}

		private bool AtLeastOneMemberReadable
		{
			// Any rights above None count as readable; an empty list counts as nothing readable,
			// which drives CE0004, CE0005 and FixFileDocumentAccess.
			get { return memberAccesses.Any(m => m.AccessRights > MemberAccessRights.None); }
		}

		public ReadOnlyList<MemberAccess> MemberAccesses
		{
			get { return memberAccesses.ReadOnly(); }
		}

		/// <summary>
		/// Orders existing entries by member order (attributes first, then associations); members
		/// without an entry are skipped and entries whose member is gone are left out.
		/// </summary>
		public IEnumerable<MemberAccess> GetSortedMemberAccesses()
		{
			var sortedList = new List<MemberAccess>();
			foreach (var memberId in GetMembersForWhichToDefineAccess())
			{
				var access = memberAccesses.FirstOrDefault(ma => memberId.Equals(ma.MemberId));
				if (access != null)
				{
					sortedList.Add(access);
				}
			}
			return sortedList.ReadOnly();
		}

		[UIContainer]
		public IEntity UIContainer
		{
			get { return Container.GetEntity(); }
		}

		public XPathConstraintContext GetXPathConstraintContext()
		{
			return new XPathConstraintContext(this, Container.GetEntity(), false, null, false);
		}

		public void AddModuleRoleId(ModuleRoleIdentifier moduleRoleIdentifier)
		{
			// Unlike SetModuleRoleIds, this appends one identifier inside an UndoManager.Do
			// action.
			UndoManager.Do(this, "add module role", () => moduleRoleIds.Add(moduleRoleIdentifier));
		}

		internal void SetModuleRoleIds(IEnumerable<ModuleRoleIdentifier> newModuleRoleIds)
		{
			// Clear and refill run inside one PropDo action, so the list is replaced as a whole.
			UndoManager.PropDo(this, "module roles", () =>
			{
				moduleRoleIds.Clear();
				moduleRoleIds.AddRange(newModuleRoleIds);
			});
		}

		/// <summary>
		/// This method is used when the members of the entity are changed, and there might still be module roles from a different module 
		/// (but the entity stays in the same module). Then the rule's members are checked for whether they are all still present.
		/// If not, the members have to be changed.
		/// </summary>
		internal bool AreMemberAccessesUpToDate()
		{
			// Order is ignored: entity members {A, B} with entries for {B, A} give true, while
			// entries for only {A} give false.
			return EnumerableUtil.UnorderedEquals(GetMembersForWhichToDefineAccess(), memberAccesses.Select(access => access.MemberId));
		}

		public void UpdateMemberAccesses()
		{
			// Built before Clear because GetMemberAccess looks up existing entries in
			// memberAccesses; computing it after Clear would reset every member to
			// DefaultMemberAccessRights.
			var newMemberAccesses = GetMembersForWhichToDefineAccess().Select(GetMemberAccess).ToList();

			UndoManager.Do(this, "update object access", () =>
			{
				memberAccesses.Clear();
				memberAccesses.AddRange(newMemberAccesses);

				// Runs after the refill so it adjusts the new entries rather than the discarded
				// ones.
				FixFileDocumentAccess();
			});
		}

		private IEnumerable<Identifier> GetMembersForWhichToDefineAccess()
		{
			// system module relationships with System.User are special, and always have special access rights:
			var systemUser = IdentifierUtil.Resolve<IEntity>(SystemModule.UserId, this);

			// Members owned by System.User are excluded unless this rule's container is
			// System.User itself.
			var attrs = Container.GetEntity().GetAttributes(true, true)
				.Where(attr => Container == systemUser || attr.Container != systemUser)
				.Select(a => (Identifier)a.Identifier);
			var assocs = Container.GetEntity().GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.All)
				.Where(assoc => Container == systemUser || assoc.Parent != systemUser)
				.Select(a => a.Identifier);
			// Distinct drops a member that would otherwise appear twice, so each member gets at
			// most one entry.
			return attrs.Concat(assocs.Cast<Identifier>()).Distinct();
		}

		private MemberAccess GetMemberAccess(Identifier memberIdentifier)
		{
			// An existing entry is reused so its rights survive a rebuild; only unmatched members
			// get a new entry with the default rights.
			var memberAccess = memberAccesses.FirstOrDefault(m => Equals(m.MemberId, memberIdentifier));
			
			if (memberAccess == null)
			{
				memberAccess = new MemberAccess(this, memberIdentifier)
				{
					AccessRights = DefaultMemberAccessRights
				};
			}

			return memberAccess;
		}

		private MemberAccess FindMemberAccess(IIdentifiable member)
		{
			// Matches by resolved Member, whereas GetMemberAccess matches by MemberId.
			return memberAccesses.FirstOrDefault(m => Equals(m.Member, member));
		}

		public void Postprocess()
		{
			if (XPathConstraint != null)
			{
				XPathConstraint.Postprocess(GetXPathConstraintContext());
			}
		}

		public void Check(IProblems problems)
		{
			// At any other security level no problem is reported, including those of the member
			// accesses.
			if (GetProject().Security.SecurityLevel != SecurityLevel.CheckEverything)
			{
				return;
			}

			if (moduleRoleIds.Count == 0)
			{
				problems.AddError(ProblemDescriptions.CE0003__NO_MODULE_ROLES_SELECTED).At(this);
			}

			// Create alone, delete alone or one readable member is enough to avoid CE0004.
			if (!AllowCreate && !AllowDelete && !AtLeastOneMemberReadable)
			{
				problems.AddError(ProblemDescriptions.CE0004__NO_ACCESS_RIGHTS_GRANTED).At(this);
			}

			// A constraint needs delete or a readable member to matter; create access alone still
			// raises CE0005.
			if (!AllowDelete && !AtLeastOneMemberReadable && XPathConstraint != null)
			{
				problems.AddError(ProblemDescriptions.CE0005__CONSTRAINT_SET_EVEN_THOUGH_NO_READ_CHANGE_OR_DELETE_ACCESS_GRANTED).At(this);
			}

			if (XPathConstraint != null)
			{
				// For a non-persistable entity the constraint itself is not checked, only CE0006
				// is reported.
				if (!Container.GetEntity().Persistable)
				{
					problems.AddError(ProblemDescriptions.CE0006__XPATH_CONSTRAINT_ON_ACCESS_RULE_ON_NOT_ALLOWED_BECAUSE_IT_NOT_PERSISTABLE(
							Description.TypeAndName(Container.GetEntity(), true, true)));
				}
				else
				{
					XPathConstraint.Check(problems, this, "");
				}
			}

			// Every selected role must belong to the entity's module; one role from another module
			// raises CE0007.
			if (ModuleRoles.Any(mr => !mr.GetModule().Equals(Container.GetEntity().GetModule())))
			{
				problems.AddError(ProblemDescriptions.CE0007__PLEASE_RESELECT_MODULE_ROLES).At(this);
			}

			CheckCapabilities(problems);

			foreach (var memberAccess in MemberAccesses)
			{
				memberAccess.Check(problems);
			}
		}

		private void CheckCapabilities(IProblems problems)
		{
			// Entity or capabilities may be null; missing capabilities count as success for
			// create, delete and constraint support, but as not editable for CanEdit.
			var entityCapabilities = Container.GetEntity()?.Capabilities;

			if (AllowCreate)
			{
				var canCreateResult = entityCapabilities?.CanCreate ?? Result.Success();
				if (canCreateResult.Failed)
				{
					problems.AddError(ProblemDescriptions.CE6590__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_CREATE(canCreateResult.ErrorMessage)).At(this);
				}
			}

			if (AllowDelete)
			{
				var canDeleteResult = entityCapabilities?.CanDelete ?? Result.Success();
				if (canDeleteResult.Failed)
				{
					problems.AddError(ProblemDescriptions.CE6591__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_DELETE(canDeleteResult.ErrorMessage)).At(this);
				}
			}

			// A whitespace-only constraint is treated as absent here, although earlier checks only
			// test for null.
			if (!string.IsNullOrEmpty(XPathConstraint?.ToString().Trim()))
			{
				// A false condition yields a failure carrying the message; And fails if either
				// part fails, keeping the failing message.
				var canEditResult = Result.Conditional(entityCapabilities?.CanEdit ?? false, ", because the entity is not editable");
				var canHaveAccessRuleXPathConstraintResult = entityCapabilities?.CanHaveAccessRuleXPathConstraints ?? Result.Success();
				var xpathResult = canEditResult.And(canHaveAccessRuleXPathConstraintResult);

				if (xpathResult.Failed)
				{
					// The error carries a task that lets the user clear the constraint.
					problems.AddError(ProblemDescriptions.CE6594__ACCESS_RULE_SHOULD_NOT_HAVE_XPATH_CONSTRAINT(xpathResult.ErrorMessage)).At(this).AddTasks(RemoveXPathConstraint);
				}
			}
		}

		private void RemoveXPathConstraint(TaskRegistry taskRegistry)
		{
			taskRegistry.RegisterAction("Clear the access rule's XPath constraint.", () =>
			{
				// The clearing runs later, when the registered action is invoked, inside a
				// document update for this rule's project.
				ServiceLocator.Resolve<IUpdaterFactory>().Create(GetProject()).UpdateDocument(GetDocument(), "clear the access rule's XPath constraint.", () =>
				{
					XPathConstraint = null;
				});
			});
		}

		internal void FixFileDocumentAccess()
		{
			var fileDocument = IdentifierUtil.Resolve<IEntity>(SystemModule.FileDocumentId, this);
			// Applies only to specializations of System.FileDocument with at least one readable
			// member, so these attributes stay usable by anyone who can read the object.
			if (Container.GetEntity().IsSpecializationOf(fileDocument) && AtLeastOneMemberReadable)
			{
				EnsureReadAccess(IdentifierUtil.Resolve<IAttr>(SystemModule.FileDocumentFileIDId, this));
				EnsureReadAccess(IdentifierUtil.Resolve<IAttr>(SystemModule.FileDocumentHasContentsId, this));
				EnsureReadAccess(IdentifierUtil.Resolve<IAttr>(SystemModule.FileDocumentDeleteAfterDownloadId, this));
				EnsureReadAccess(IdentifierUtil.Resolve<IAttr>(SystemModule.FileDocumentNameId, this));
				EnsureReadOnlyAccess(IdentifierUtil.Resolve<IAttr>(SystemModule.FileDocumentSizeId, this));
			}
		}

		/// <summary>
		/// Lifts None to ReadOnly and leaves any higher right as it is; a member without an entry
		/// is skipped.
		/// </summary>
		private void EnsureReadAccess(IAttr attribute)
		{
			var memberAccess = FindMemberAccess(attribute);
			if (memberAccess != null && memberAccess.AccessRights == MemberAccessRights.None)
			{
				memberAccess.AccessRights = MemberAccessRights.ReadOnly;
			}
		}

		/// <summary>
		/// Sets exactly ReadOnly, so a higher right on this attribute is lowered as well.
		/// </summary>
		private void EnsureReadOnlyAccess(IAttr attribute)
		{
			var memberAccess = FindMemberAccess(attribute);
			if (memberAccess != null && memberAccess.AccessRights != MemberAccessRights.ReadOnly)
			{
				memberAccess.AccessRights = MemberAccessRights.ReadOnly;
			}
		}

		public void RemoveModuleRole(ModuleRole role)
		{
			// Removes by identifier directly on the list, without an UndoManager call.
			moduleRoleIds.Remove(role.Identifier);
		}

		/// <summary>
		/// Helper method to rename the identifier of module roles in {@link ModuleRoleIds} list. Should only be used in the {@link Module#RenameModuleRole()} method.
		/// If corresponding module role ID found, returns TRUE, else FALSE.
		/// </summary>
		/// <param name="oldId">Old module role ID, which identifier is overwritten in the {@link ModuleRoleIds} list</param>
		/// <param name="newId">New module role ID, which identifier is set in the {@link ModuleRoleIds} list</param>
		internal bool RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
		{
			// Every element equal to oldId is replaced; result becomes true if at least one
			// matched.
			var result = false;

			moduleRoleIds.DestructiveSelect(id =>
			{
				if (id.Equals(oldId))
				{
					result = true;
					return newId;
				}

				return id;
			});

			return result;
		}

		/// <summary>
		/// Changes only existing entries; members without an entry get none.
		/// </summary>
		internal void SetAllMemberAccess(MemberAccessRights newAccessRights)
		{
			foreach (var memberAccess in MemberAccesses)
			{
				memberAccess.AccessRights = newAccessRights;
			}
		}

		public bool Edit(bool isNew)
		{
			// Returns the dialog's outcome as reported by ShowDialogInTransaction.
			return new AccessRuleForm(this, isNew).ShowDialogInTransaction(this, "edit access rule");
		}

		[ModelProperty("Documentation", RetentionType.Default, SdkName = "documentation")]
		public string Documentation
		{
			get { return _documentation.Value; }
			set { _documentation.Value = value; }
		}

		[ModelProperty("AllowCreate", RetentionType.Package, SdkName = "allowCreate")]
		public bool AllowCreate
		{
			get { return _allowCreate.Value; }
			set { _allowCreate.Value = value; }
		}

		[ModelProperty("AllowDelete", RetentionType.Package, SdkName = "allowDelete")]
		public bool AllowDelete
		{
			get { return _allowDelete.Value; }
			set { _allowDelete.Value = value; }
		}

		[ModelProperty("DefaultMemberAccessRights", RetentionType.Default, SdkName = "defaultMemberAccessRights")]
		public MemberAccessRights DefaultMemberAccessRights
		{
			get { return _defaultMemberAccessRights.Value; }
			set { _defaultMemberAccessRights.Value = value; }
		}

		[ModelProperty("XPathConstraint", RetentionType.Package, SdkName = "xPathConstraint", Optional = true)]
		public XPathConstraint XPathConstraint
		{
			get { return _xPathConstraint.Value; }
			set { _xPathConstraint.Value = value; }
		}

		/// <summary>
		/// Hands the live list to model persistence; MemberAccesses gives callers only a read-only
		/// view.
		/// </summary>
		[ModelProperty("MemberAccesses", RetentionType.Package, SdkName = "memberAccesses", Mergeable = true)]
		private IList<MemberAccess> MemberAccessesStorage
		{
			get { return memberAccesses; }
		}

		[ModelProperty("AllowedModuleRoles", RetentionType.Default, SdkName = "moduleRoles")]
		private IList<ModuleRoleIdentifier> ModuleRoleIdsStorage
		{
			get { return moduleRoleIds; }
		}

		/// <summary>
		/// Legacy. Replaced by module roles
		/// </summary>
		[ModelProperty("AllowedUserRoles", RetentionType.Mapping, SdkName = "allowedUserRoles")]
		[SuppressMessage("Microsoft.Usage", "CA1811", Justification = "Legacy UserRoles are mapped from model SDK to a field")]
		private IList<UserRoleIdentifier> AllowedUserRoles
		{
			get { return GetAllowedUserRoles(); }
		}

		public AccessRule(IAccessRuleContainer container)
			: base(container)
		{
			memberAccesses = new UndoAwareList<MemberAccess>(this);
			moduleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);

			_documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
			_allowCreate = new UndoAware<bool>(this, DEFAULT_ALLOW_CREATE);
			_allowDelete = new UndoAware<bool>(this, DEFAULT_ALLOW_DELETE);
			_defaultMemberAccessRights = new UndoAware<MemberAccessRights>(this, DEFAULT_DEFAULT_MEMBER_ACCESS_RIGHTS);
			// No default is passed, unlike the other fields, so XPathConstraint has none until one
			// is set.
			_xPathConstraint = new UndoAware<XPathConstraint>(this);
		}

		public override string GetHelpPageName()
		{
			return "access-rules";
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// Each module role identifier is reported as one usage, followed by those of the
			// constraint if present.
			foreach (var moduleRoleIdentifier in ModuleRoleIdsStorage)
			{
				usages.AddUsage(this, moduleRoleIdentifier, "Module roles");
			}
			if (XPathConstraint != null)
			{
				XPathConstraint.CollectUsages(this, usages, "XPath constraint");
			}
		}
	}
}
