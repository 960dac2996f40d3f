/*
 * Workflow user task element that holds its page, name and description templates, an optional due
 * date, a user source, outcomes, allowed module roles and a created event. Each value lives in an
 * undo-aware wrapper owned by the task, and setters for child objects set the new value's
 * container to this task. Check validates all of these parts, Postprocess types the due date, and
 * CollectUsages and Variables feed usage tracking and variable renaming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Expressions;
using Zenranix.Modeler.Workflows.Security;
using Zenranix.Modeler.Undo;
using IModelObject = Zenranix.ModelSDK.Structures.IElement;

namespace Zenranix.Modeler.Workflows.Model
{
	[SelectableElement]
	[UIName("User task")]
	[ModelClass("Workflows", "UserTask", SdkName = "Workflows$UserTask")]
	public sealed class UserTask : WorkflowActivity, ITemplateContainer, IUseVariables, IPostprocess, ISecuredElement, IHasUsages
	{
		/// <summary>
		/// Each wrapper and list is created in the constructor with this task as owner. The fields
		/// are never reassigned; only the values they hold change.
		/// </summary>
		readonly UndoAware<PageIdentifier> _pageId;
		readonly UndoAware<StringTemplate> _taskName;
		readonly UndoAware<StringTemplate> _taskDescription;
		readonly UndoAware<MicroflowExpression> _dueDate;
		readonly UndoAware<UserSource> _userSource;
		readonly UndoAwareList<UserTaskOutcome> outcomes;
		readonly UndoAwareList<ModuleRoleIdentifier> allowedModuleRoleIds;
		readonly UndoAware<UserTaskEvent> _onCreatedEvent;

		public override string GetNamePrefix()
		{
			return "userTask";
		}

		/// <summary>
		/// Postprocess calls this with DateTime so that the due date is typed against it.
		/// </summary>
		public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes)
		{
			return WorkflowExpressionContext.CreateFullExpressionContext(this, expectedTypes);
		}

		/// <summary>
		/// Hides the inherited Variables and lists only the variables used in the name template and
		/// then the description template. Each pointer renames its variable inside the template it
		/// came from, so a variable used in both templates yields two pointers.
		/// </summary>
		public new IEnumerable<Pointer<string>> Variables
		{
			get
			{
				foreach (var variableName in TaskName.GetUsedVariables())
				{
					string tempVariableName = variableName;
					yield return PointerUtil.New(() => tempVariableName, newName => TaskName.RenameVariable(tempVariableName, newName));
				}
				foreach (var variableName in TaskDescription.GetUsedVariables())
				{
					string tempVariableName = variableName;
					yield return PointerUtil.New(() => tempVariableName, newName => TaskDescription.RenameVariable(tempVariableName, newName));
				}
			}
		}

		/// <summary>
		/// A null PageId resolves to null, and assigning null clears the id.
		/// </summary>
		public Page Page
		{
			get { return PageId?.Resolve(this); }
			set { PageId = value?.Identifier; }
		}

		public void Postprocess()
		{
			if (DueDate != null)
				DueDate.PostProcess(CreateExpressionContext(DataType.DateTime));
		}

		/// <summary>
		/// Problems are added in this order: base checks, page, templates, due date, user source,
		/// created event, outcomes, then roles.
		/// </summary>
		internal override void Check(IProblems problems)
		{
			base.Check(problems);

			// A missing id and an id that resolves to nothing both produce the required-page
			// error.
			Page page = PageId?.Resolve(this);
			if (page == null)
			{
				problems.AddError(ProblemDescriptions.CE1834__PAGE_PROPERTY_IS_REQUIRED).AtProperty(this, nameof(Page));
			}
			else
			{
				if (page.GetPlatform() != SupportedPlatform.Web)
				{
					problems.AddError(ProblemDescriptions.CE6091__NAVIGATING_TO_PAGE_PAGE_NOT_SUPPORTED_IN_PLATFORM_CONTEXT(
							page.GetPlatform().ToLowerString(), SupportedPlatform.Web.ToLowerString()))
						.AtProperty(this, nameof(Page));
				}
				else
				{
					// The page's parameter type must equal an object of the workflow user task
					// entity.
					var expectedPageParameter = DataType.Object(WorkflowModuleIdentifiers.WorkflowUserTask);
					if (!page.GetFormParameter().Equals(expectedPageParameter))
					{
						problems.AddError(ProblemDescriptions.CE0569__SELECTED_PAGE_EXPECTS_OBJECT_OF_TYPE__PAGE_SETTINGS(page.Name, expectedPageParameter.ToString()))
							.AtProperty(this, nameof(Page));
					}
				}
			}

			TaskName.Check(problems);
			TaskDescription.Check(problems);

			DueDate?.Check(this, problems, "Due date");

			this.UserSource.Check(problems);
			OnCreatedEvent.Check(problems);

			foreach (UserTaskOutcome outcome in Outcomes)
				outcome.Check(problems);

			// Module roles are required only at CheckFormsAndMicroflows or higher, so at lower
			// levels an empty list passes.
			if (GetProject().Security.SecurityLevel >= SecurityLevel.CheckFormsAndMicroflows && !AllowedRoleIds.Any())
				problems.AddError(ProblemDescriptions.CE1848__USER_TASK_NEEDS_MODULE_ROLES).At(this);

			SecuredElementUtil.CheckAllowedRolesValid(this, problems);
		}

		/// <summary>
		/// Moving left means an earlier index in Outcomes, and moving right a later one.
		/// </summary>
		public void MoveOutcomeLeft(UserTaskOutcome outcome)
		{
			outcomes.MoveUp(outcome);
		}

		public void MoveOutcomeRight(UserTaskOutcome outcome)
		{
			outcomes.MoveDown(outcome);
		}

		public IList<ModuleRoleIdentifier> AllowedRoleIds { get { return allowedModuleRoleIds; } }

		public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds)
		{
			allowedModuleRoleIds.Clear();
			allowedModuleRoleIds.AddRange(roleIds);
		}

		public IList<UserRoleIdentifier> GetAllowedUserRoleIds()
		{
			return SecuredElementUtil.GetAllowedUserRoleIds(this);
		}

		/// <summary>
		/// By default there is no page, no due date, no outcomes and no roles. The templates start
		/// empty, the user source is XPath-based and the created event is NoEvent, so properties
		/// that reject null start non-null.
		/// </summary>
		public UserTask(Flow container) : base(container)
		{
			_pageId = new UndoAware<PageIdentifier>(this, null);
			_taskName = new UndoAware<StringTemplate>(this, new StringTemplate(this));
			_taskDescription = new UndoAware<StringTemplate>(this, new StringTemplate(this));
			_dueDate = new UndoAware<MicroflowExpression>(this, null);
			_userSource = new UndoAware<UserSource>(this, new XPathBasedUserSource(this));
			outcomes = new UndoAwareList<UserTaskOutcome>(this);
			allowedModuleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
			_onCreatedEvent = new UndoAware<UserTaskEvent>(this, new NoEvent(this));
		}

		[ModelProperty("Page", RetentionType.Public, SdkName = "page", IsPublic = true, Optional = true)]
		public PageIdentifier PageId { get { return _pageId.Value; } set { _pageId.Value = value; } }

		/// <summary>
		/// This setter and those for the description, user source and created event reject null and
		/// set the stored value's Container to this task.
		/// </summary>
		[ModelProperty("TaskName", RetentionType.Public, SdkName = "taskName")]
		public StringTemplate TaskName { get { return _taskName.Value; } set { if (value == null) throw new ArgumentNullException(nameof(value)); _taskName.Value = value; value.Container = this; } }

		[ModelProperty("TaskDescription", RetentionType.Public, SdkName = "taskDescription")]
		public StringTemplate TaskDescription { get { return _taskDescription.Value; } set { if (value == null) throw new ArgumentNullException(nameof(value)); _taskDescription.Value = value; value.Container = this; } }

		[ModelProperty("DueDate", RetentionType.Public, SdkName = "dueDate", Optional = true)]
		public MicroflowExpression DueDate { get { return _dueDate.Value; } set { _dueDate.Value = value; } }

		[ModelProperty("UserSource", RetentionType.Public, SdkName = "userSource")]
		public UserSource UserSource { get { return _userSource.Value; } set { if (value == null) throw new ArgumentNullException(nameof(value)); _userSource.Value = value; value.Container = this; } }

		[ModelProperty("Outcomes", RetentionType.Public, SdkName = "outcomes", IsPublic = true, Mergeable = true)]
		public IList<UserTaskOutcome> Outcomes { get { return outcomes; } }

		[ModelProperty("AllowedModuleRoles", RetentionType.Security, SdkName = "allowedModuleRoles", IsPublic = true)]
		public IList<ModuleRoleIdentifier> AllowedModuleRoleIds { get { return allowedModuleRoleIds; } }

		/// <summary>
		/// Computed from the allowed module roles on each read rather than stored in a wrapper.
		/// </summary>
		[ModelProperty("AllowedUserRoles", RetentionType.Internal, SdkName = "allowedUserRoles")]
		IList<UserRoleIdentifier> AllowedUserRoleIds { get { return GetAllowedUserRoleIds(); } }

		[ModelProperty("OnCreatedEvent", RetentionType.Public, SdkName = "onCreatedEvent")]
		public UserTaskEvent OnCreatedEvent { get { return _onCreatedEvent.Value; } set { if (value == null) throw new ArgumentNullException(nameof(value)); _onCreatedEvent.Value = value; value.Container = this; } }
		
		/// <summary>
		/// Reports the page id and each allowed module role. The due date adds its own usages only
		/// when it is set, and the templates and outcomes are not reported here.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, PageId, nameof(Page));
			foreach (ModuleRoleIdentifier id in AllowedModuleRoleIds)
				addUsage(this, id, "Allowed module roles");

			if (DueDate != null)
				DueDate.CollectUsages(this, new UsagesInfo(addUsage), "Due date");
		}
	}
}
