/*
 * Models one access rule on the entity its container resolves to: which module roles it applies
 * to, create and delete rights, per-member access rights and an optional XPath constraint. Each
 * piece of state sits in an undo-aware field bound to the rule, and the storage properties hand
 * the live lists to the model layer. UpdateMemberAccesses rebuilds the member list from the
 * entity's current attributes and associations, keeping existing rights and giving new members the
 * default rights, then FixFileDocumentAccess raises rights on file-document system attributes.
 * Check reports errors only under the CheckEverything security level. A small renderer service
 * matches property-path steps that go from an access rule to a member access and renders nothing
 * for them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Eto.Forms;
using Eto.Drawing;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.DomainModels
{
	[SelectableElement]
	[ModelClass("DomainModels", "AccessRule", SdkName = "DomainModels$AccessRule", IndependentProperties = true)]
	[System.Diagnostics.DebuggerDisplay("AccessRule for '{Container}'")]
	public sealed class AccessRule : DocumentObject<IAccessRuleContainer>, IXPathConstraintContextProvider, IPostprocess, IHasUsages
	{
		/// <summary>
		/// Initial values handed to the undo-aware fields in the constructor; the XPath constraint
		/// has no constant here and starts as null.
		/// </summary>
		public const string DEFAULT_DOCUMENTATION = "";
		public const bool DEFAULT_ALLOW_CREATE = false;
		public const bool DEFAULT_ALLOW_DELETE = false;
		public const MemberAccessRights DEFAULT_DEFAULT_MEMBER_ACCESS_RIGHTS = MemberAccessRights.None;
		public const string DEFAULT_X_PATH_CONSTRAINT_CAPTION = "";
		
		/// <summary>
		/// One entry per entity member, kept in step with the entity by UpdateMemberAccesses;
		/// entries are reused across updates so their rights survive.
		/// </summary>
		private readonly UndoAwareList<MemberAccess> memberAccesses;
		private readonly UndoAwareList<ModuleRoleIdentifier> moduleRoleIds;
		private readonly UndoAware<string> _documentation;
		private readonly UndoAware<bool> _allowCreate;
		private readonly UndoAware<bool> _allowDelete;
		private readonly UndoAware<MemberAccessRights> _defaultMemberAccessRights;
		private readonly UndoAware<string> _xPathConstraintCaption;
		private readonly UndoAware<XPathConstraint> _xPathConstraint;

		/// <summary>
		/// Resolves each stored identifier against this rule anew on every enumeration, so the
		/// result follows later renames and removals.
		/// </summary>
		public IEnumerable<ModuleRole> ModuleRoles
		{
			get
			{
				return ModuleRoleIds.Select(id => id.Resolve(this));
			}
		}

		public ReadOnlyList<ModuleRoleIdentifier> ModuleRoleIds
		{
			get
			{
				return moduleRoleIds.ReadOnly();
			}
		}

		/// <summary>
		/// Derived from the module role identifiers through the project on every call; the same
		/// list is also exposed as the AllowedUserRoles model property.
		/// </summary>
		public List<UserRoleIdentifier> GetAllowedUserRoles()
		{
			return GetProject().ComputeAllowedUserRoles(ModuleRoleIds).ToList();
		}

		/// <summary>
		/// True when any member has rights whose enum value is above None; an empty member list
		/// gives false.
		/// </summary>
		private bool AtLeastOneMemberReadable
		{
			get
			{
				return memberAccesses.Any(m => m.AccessRights > MemberAccessRights.None);
			}
		}

		public ReadOnlyList<MemberAccess> MemberAccesses
		{
			get
			{
				return memberAccesses.ReadOnly();
			}
		}

		/// <summary>
		/// Orders accesses by the entity's member order; for members A, B, C with accesses stored
		/// as C then A, the result is A, C. Members with no access, and accesses for members no
		/// longer on the entity, are left out.
		/// </summary>
		public IEnumerable<MemberAccess> GetSortedMemberAccesses()
		{
			List<MemberAccess> sorted = new List<MemberAccess>();
			foreach (Identifier memberId in GetMembersForWhichToDefineAccess())
			{
				MemberAccess forMember = memberAccesses.FirstOrDefault(ma => memberId.Equals(ma.MemberId));
				if (forMember != null)
				{
					sorted.Add(forMember);
				}
			}
			return sorted.ReadOnly();
		}

		[UIContainer]
		public IEntity UIContainer
		{
			get
			{
				return Container.GetEntity();
			}
		}

		/// <summary>
		/// A new context is built on every call, rooted at this rule and the container's entity
		/// with server-only XPath handling; Postprocess passes it to the constraint.
		/// </summary>
		public IXPathConstraintContext GetXPathConstraintContext()
		{
			return new XPathConstraintContext(
				this, 
				Container.GetEntity(), 
				false, 
				null, 
				XPathHandlingType.ServerOnly
			);
		}

		/// <summary>
		/// Recorded as one undoable step; the identifier is appended without a check for
		/// duplicates.
		/// </summary>
		public void AddModuleRoleId(ModuleRoleIdentifier moduleRoleIdentifier)
		{
			UndoManager.Do(this, "add module role", () =>
			{
				this.moduleRoleIds.Add(moduleRoleIdentifier);
			});
		}

		/// <summary>
		/// Clear and AddRange run inside one property undo step, so the replacement is undone as a
		/// whole; the input sequence is only enumerated when the action runs.
		/// </summary>
		internal void SetModuleRoleIds(IEnumerable<ModuleRoleIdentifier> newModuleRoleIds)
		{
			UndoManager.PropDo(this, "module roles", () =>
			{
				this.moduleRoleIds.Clear();
				this.moduleRoleIds.AddRange(newModuleRoleIds);
			});
		}

		/// <summary>
		/// Compares the member identifiers the entity has now with those the stored accesses refer
		/// to, ignoring order.
		/// </summary>
		internal bool AreMemberAccessesUpToDate()
		{
			return GetMembersForWhichToDefineAccess().UnorderedEquals(memberAccesses.Select(access => access.MemberId));
		}

		/// <summary>
		/// The new list is built before the undo action clears the old one, so GetMemberAccess
		/// still finds existing entries and keeps their rights; members that vanished are dropped.
		/// FixFileDocumentAccess runs in the same step, so undo reverts its changes together with
		/// the rebuild.
		/// </summary>
		public void UpdateMemberAccesses()
		{
			List<MemberAccess> newMemberAccesses = GetMembersForWhichToDefineAccess()
				.Select(GetMemberAccess)
				.ToList();

			UndoManager.Do(this, "update object access", () =>
			{
				this.memberAccesses.Clear();
				this.memberAccesses.AddRange(newMemberAccesses);
				FixFileDocumentAccess();
			});
		}

		/// <summary>
		/// Takes non-calculated attributes, including inherited and system ones, plus
		/// normal-direction associations including inherited ones. Members whose owner is the
		/// system user entity are skipped unless the container equals that entity. Distinct removes
		/// identifiers that appear more than once.
		/// </summary>
		private IEnumerable<Identifier> GetMembersForWhichToDefineAccess()
		{
			var systemUser = SystemModule.UserId.Resolve(this);
			return Container.GetEntity().GetAttributes(includeInherited: true, includeSystem: true)
				.Where(attr => !attr.IsCalculated)
				.Where(attr => Container == systemUser || attr.Container != systemUser)
				.Select(a => a.Identifier).Concat<Identifier>(Container.GetEntity().GetAssociations(includeInherited: true, AssociationDirection.Normal, AllowedAssociationType.All)
				.Where(assoc => (Container == systemUser) || assoc.Parent != systemUser)
				.Select(a => a.Identifier)).Distinct();
		}

		/// <summary>
		/// Matches by identifier; a missing member gets a new access seeded with
		/// DefaultMemberAccessRights, but it is not added to the list here.
		/// </summary>
		private MemberAccess GetMemberAccess(Identifier memberIdentifier)
		{
			var memberAccess = memberAccesses.FirstOrDefault(m => object.Equals(m.MemberId, memberIdentifier));
			if (memberAccess == null)
			{
				memberAccess = new MemberAccess(this, memberIdentifier);
				memberAccess.AccessRights = DefaultMemberAccessRights;
			}
			return memberAccess;
		}

		/// <summary>
		/// Matches by the resolved member object, unlike GetMemberAccess, which compares
		/// identifiers.
		/// </summary>
		private MemberAccess FindMemberAccess(IIdentifiable member)
		{
			return memberAccesses.FirstOrDefault(m => object.Equals(m.Member, member));
		}

		public void Postprocess()
		{
			if (XPathConstraint != null)
			{
				XPathConstraint.Postprocess(GetXPathConstraintContext());
			}
		}

		/// <summary>
		/// Any one of create, delete, a readable member or non-None default rights counts as
		/// granting access.
		/// </summary>
		private bool HasAccessGranted
		{
			get
			{
				return	AllowCreate ||
				        AllowDelete ||
				        AtLeastOneMemberReadable ||
				        DefaultMemberAccessRights != MemberAccessRights.None;
			}
		}

		/// <summary>
		/// All checks are skipped unless the project's security level is CheckEverything.
		/// </summary>
		public void Check(IProblems problems)
		{
			if (GetProject().Security.SecurityLevel != SecurityLevel.CheckEverything)
				return;

			if (ModuleRoleIds.Count == 0)
			{
				problems.AddError(ProblemDescriptions.CE0003__NO_MODULE_ROLES_SELECTED).At(this);
			}
			if (!HasAccessGranted)
			{
				problems.AddError(ProblemDescriptions.CE0004__NO_ACCESS_RIGHTS_GRANTED).At(this);
			}
			// Only delete rights or a readable member excuse a constraint here; create rights and
			// default member rights do not count.
			if (!AllowDelete && !AtLeastOneMemberReadable && XPathConstraint != null)
			{
				problems.AddError(ProblemDescriptions.CE0005__CONSTRAINT_SET_EVEN_THOUGH_NO_READ_CHANGE_OR_DELETE_ACCESS_GRANTED).At(this);
			}
			// On a non-persistable entity the constraint gets an error and is not checked itself.
			if (XPathConstraint != null)
			{
				if (!Container.GetEntity().Persistable) 
				{
					problems.AddError(ProblemDescriptions.CE0006__XPATH_CONSTRAINT_ON_ACCESS_RULE_ON_NOT_ALLOWED_BECAUSE_IT_NOT_PERSISTABLE(Container.GetEntity().TypeAndName())).At(this);
				}
				else {
					XPathConstraint.Check(problems, this, "");
				}
			}
			// Every selected module role must belong to the same module as the entity.
			if (ModuleRoles.Any(mr => !mr.GetModule().Equals(Container.GetEntity().GetModule())))
			{
				problems.AddError(ProblemDescriptions.CE0007__PLEASE_RESELECT_MODULE_ROLES).At(this);
			}

			CheckCapabilities(problems);

			foreach (MemberAccess memberAccess in MemberAccesses)
			{
				memberAccess.Check(problems);
			}
		}

		/// <summary>
		/// Compares the granted rights and the constraint with what the entity's capabilities
		/// allow; a null entity skips all of these checks.
		/// </summary>
		private void CheckCapabilities(IProblems problems)
		{
			IEntity container = Container.GetEntity();
			if (container == null) return;

			if (AllowCreate)
			{
				Result allowCreateResult = container.Capabilities.CanCreate;
				if (allowCreateResult.Failed)
					problems.AddError(ProblemDescriptions.CE6590__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_CREATE(allowCreateResult.ErrorMessage)).At(this);
			}

			if (AllowDelete)
			{
				Result allowDeleteResult = container.Capabilities.CanBeDeleted;
				if (allowDeleteResult.Failed)
					problems.AddError(ProblemDescriptions.CE6591__ENTITY_ACCESS_RULE_SHOULD_NOT_ALLOW_DELETE(allowDeleteResult.ErrorMessage)).At(this);
			}
			
			Result allowXPathConstraintsResult = container.Capabilities.CanHaveAccessRuleXPathConstraints;
			// A constraint whose text trims to empty counts as absent, so it raises no capability
			// error.
			string xPathConstraint = XPathConstraint?.ToString()?.Trim();
			bool hasXPathConstraint = !string.IsNullOrEmpty(xPathConstraint);
			if (allowXPathConstraintsResult.Failed & hasXPathConstraint)
			{
				var problem = problems.AddError(ProblemDescriptions.CE6594__ACCESS_RULE_SHOULD_NOT_HAVE_XPATH_CONSTRAINT((allowXPathConstraintsResult.ErrorMessage))).At(this);
				// The task that clears the constraint is offered only when the entity can be
				// edited.
				if (container.Capabilities.CanEdit)
					problem.AddTasks(RemoveXPathConstraint);
			}
		}

		/// <summary>
		/// Only registers an action; the constraint is cleared later, when the action runs, through
		/// an updater on this rule's document.
		/// </summary>
		private void RemoveXPathConstraint(ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory)
		{
			taskRegistry.RegisterAction
			(
				"Clear the access rule's XPath constraint.",
				() =>
				{
					updaterFactory.Create(GetProject()).UpdateDocument(GetDocument(), "clear the access rule's XPath constraint.", () =>
					{
						XPathConstraint = null;
					});
				}
			);
		}

		/// <summary>
		/// Applies only when the entity specializes the system file document and at least one
		/// member is readable. Four attributes are raised from None to ReadOnly while keeping any
		/// higher rights; the size attribute is forced to ReadOnly. Attributes without an access
		/// entry are skipped.
		/// </summary>
		internal void FixFileDocumentAccess()
		{
			IEntity systemFileDocument = SystemModule.FileDocumentId.Resolve(this);
			if (this.Container.GetEntity().IsSpecializationOf(systemFileDocument) && this.AtLeastOneMemberReadable)
			{
				this.EnsureReadAccess(SystemModule.FileDocumentFileIDId.Resolve(this));
				this.EnsureReadAccess(SystemModule.FileDocumentHasContentsId.Resolve(this));
				this.EnsureReadAccess(SystemModule.FileDocumentDeleteAfterDownloadId.Resolve(this));
				this.EnsureReadAccess(SystemModule.FileDocumentNameId.Resolve(this));
				this.EnsureReadOnlyAccess(SystemModule.FileDocumentSizeId.Resolve(this));
			}
		}

		private void EnsureReadAccess(IAttr attribute)
		{
			MemberAccess memberAccess = this.FindMemberAccess(attribute);
			if (memberAccess != null && memberAccess.AccessRights == MemberAccessRights.None)
			{
				memberAccess.AccessRights = MemberAccessRights.ReadOnly;
			}
		}

		private void EnsureReadOnlyAccess(IAttr attribute)
		{
			MemberAccess memberAccess = this.FindMemberAccess(attribute);
			if (memberAccess != null && memberAccess.AccessRights != MemberAccessRights.ReadOnly)
			{
				memberAccess.AccessRights = MemberAccessRights.ReadOnly;
			}
		}

		public void RemoveModuleRole(ModuleRole role)
		{
			moduleRoleIds.Remove(role.Identifier);
		}

		/// <summary>
		/// Replaces every identifier equal to oldId in place and returns true if at least one was
		/// replaced.
		/// </summary>
		internal bool RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
		{
			bool result = false;
			moduleRoleIds.DestructiveSelect(id =>
			{
				if (id.Equals(oldId))
				{
					result = true;
					return newId;
				}
				else
				{
					return id;
				}
			});
			return result;
		}

		/// <summary>
		/// Overwrites rights on the accesses that already exist; it creates none for members that
		/// lack one.
		/// </summary>
		internal void SetAllMemberAccess(MemberAccessRights newAccessRights)
		{
			foreach (MemberAccess memberAccess in MemberAccesses)
			{
				memberAccess.AccessRights = newAccessRights;
			}
		}

		/// <summary>
		/// Shows the access rule form inside a transaction labelled for this edit and returns what
		/// that call returns.
		/// </summary>
		public bool Edit(bool isNew)
		{
			return UIFramework.FormSpecUtil.ShowDialogInTransaction(new AccessRuleForm(this, isNew), this, "edit access rule");
		}

		/// <summary>
		/// Every undo-aware field is bound to this rule, which must happen before any property is
		/// read or set.
		/// </summary>
		public AccessRule(IAccessRuleContainer container)
			: base(container)
		{
			memberAccesses = new UndoAwareList<MemberAccess>(this);
			moduleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
			_documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);
			_allowCreate = new UndoAware<bool>(this, DEFAULT_ALLOW_CREATE, false);
			_allowDelete = new UndoAware<bool>(this, DEFAULT_ALLOW_DELETE, false);
			_defaultMemberAccessRights = new UndoAware<MemberAccessRights>(this, DEFAULT_DEFAULT_MEMBER_ACCESS_RIGHTS, false);
			_xPathConstraintCaption = new UndoAware<string>(this, DEFAULT_X_PATH_CONSTRAINT_CAPTION, false);
			_xPathConstraint = new UndoAware<XPathConstraint>(this, null, false);
		}

		/// <summary>
		/// Returns the live undo-aware list rather than a copy, so changes made through this
		/// property go into the same list.
		/// </summary>
		[ModelProperty("MemberAccesses", RetentionType.Model, SdkName = "memberAccesses", Mergeable = true)]
		private IList<MemberAccess> MemberAccessesStorage
		{
			get
			{
				return memberAccesses;
			}
		}

		[ModelProperty("AllowedModuleRoles", RetentionType.Document, SdkName = "moduleRoles")]
		private IList<ModuleRoleIdentifier> ModuleRoleIdsStorage
		{
			get
			{
				return moduleRoleIds;
			}
		}

		/// <summary>
		/// Recomputed from the module roles on every read rather than stored.
		/// </summary>
		[ModelProperty("AllowedUserRoles", RetentionType.ClassifierReference, SdkName = "allowedUserRoles")]
		private IList<UserRoleIdentifier> AllowedUserRoles
		{
			get
			{
				return GetAllowedUserRoles();
			}
		}

		[ModelProperty("Documentation", RetentionType.Document, SdkName = "documentation")]
		public string Documentation
		{
			get
			{
				return _documentation.Value;
			}
			set
			{
				_documentation.Value = value;
			}
		}

		[ModelProperty("AllowCreate", RetentionType.Model, SdkName = "allowCreate")]
		public bool AllowCreate
		{
			get
			{
				return _allowCreate.Value;
			}
			set
			{
				_allowCreate.Value = value;
			}
		}

		[ModelProperty("AllowDelete", RetentionType.Model, SdkName = "allowDelete")]
		public bool AllowDelete
		{
			get
			{
				return _allowDelete.Value;
			}
			set
			{
				_allowDelete.Value = value;
			}
		}

		[ModelProperty("DefaultMemberAccessRights", RetentionType.Document, SdkName = "defaultMemberAccessRights")]
		public MemberAccessRights DefaultMemberAccessRights
		{
			get
			{
				return _defaultMemberAccessRights.Value;
			}
			set
			{
				_defaultMemberAccessRights.Value = value;
			}
		}

		[ModelProperty("XPathConstraintCaption", RetentionType.Document, SdkName = "xPathConstraintCaption")]
		public string XPathConstraintCaption
		{
			get
			{
				return _xPathConstraintCaption.Value;
			}
			set
			{
				_xPathConstraintCaption.Value = value;
			}
		}

		[ModelProperty("XPathConstraint", RetentionType.Model, SdkName = "xPathConstraint", Optional = true)]
		public XPathConstraint XPathConstraint
		{
			get
			{
				return _xPathConstraint.Value;
			}
			set
			{
				_xPathConstraint.Value = value;
			}
		}

		/// <summary>
		/// Adds one usage per stored module role identifier, then lets the constraint add its own
		/// usages.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			foreach (ModuleRoleIdentifier moduleRoleId in ModuleRoleIdsStorage)
			{
				addUsage(this, moduleRoleId, "Module roles");
			}
			if (XPathConstraint != null)
			{
				XPathConstraint.CollectUsages(addUsage, this, "XPath constraint");
			}
		}
		public override string GetHelpPageName()
		{
			return "access-rules";
		}
	}

    /// <summary>
    /// Applies only to a step from an AccessRule whose next step is a MemberAccess; Render returns
    /// no text for such steps.
    /// </summary>
    [Service]
    public class AccessRulePropertyPathStepRenderer : IPropertyPathStepRenderer
    {
        public bool IsApplicable(Type type, string storagePropertyName, Option<Type> nextStepType)
        {
            return type == typeof(AccessRule) && nextStepType.HasValue && nextStepType.Value == typeof(MemberAccess);
        }

        public Option<string> Render(IPropertyPathStep step)
        {
            return Option.None;
        }
    }
}
