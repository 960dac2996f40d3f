/*
 * Builds the properties panel for a workflow user task, binding each control to the task element
 * through Get/Set lambdas so that edits write straight to the model. Each Collect override calls
 * its base first and then adds its own controls. Choosing a user source or an On Created kind
 * replaces that object with a new instance, and the controls specific to that kind are added only
 * for the kind present when the group is collected. Outcome, role and XPath edits open dialogs
 * inside transactions, and adding or deleting outcomes also sends analytics events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Security;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Gui;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages;
using Zenranix.Modeler.Workflows.View.Analytics;
using Zenranix.Modeler.Workflows.View.Pages;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
	internal class UserTaskForm : WorkflowActivityForm<UserTask>
	{
		/// <summary>
		/// Passed to SelectPage and CreateNewPage when the page selector offers to create a new
		/// task page.
		/// </summary>
		private readonly IPageDocumentType pageDocumentType;
		/// <summary>
		/// Reports outcome creation and deletion from this form's outcome grid.
		/// </summary>
		private readonly IAnalyticsEventManager analyticsEventManager;
		
		public UserTaskForm([NotNull] UserTask element, IPageDocumentType pageDocumentType, IAnalyticsEventManager analyticsEventManager) : base(element, addOnExitEvents: true)
		{
			this.pageDocumentType = pageDocumentType;
			this.analyticsEventManager = analyticsEventManager;
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			grp.AddTextBox("Caption", null).Get(() => Element.Caption).Set(newCaption =>
			{
				// Keeps the task name following the caption while it is empty or still equal to
				// the old caption. For example, with caption "Review" and task name "Review",
				// setting caption "Approve" also renames the task to "Approve". A custom name such
				// as "Check invoice" is left unchanged.
				var oldCaption = Element.Caption;
				var taskName = Element.TaskName;
				if (string.IsNullOrEmpty(taskName.Text) || taskName.Text == oldCaption)
					taskName.Text = newCaption;
				Element.Caption = newCaption;
			}).MakeDefaultProperty();
		}

		protected override void CollectUserAssignmentControls(IGroup grp)
		{
			base.CollectUserAssignmentControls(grp);
			// Selecting a type builds a fresh source bound to the task. This discards any
			// constraint or microflow held by the previous source.
			grp.AddRadioButtons("Assign task using", ListUtil.New(typeof (XPathBasedUserSource), typeof (MicroflowBasedUserSource)), Description.Type, vertical: false).
				Get(() => Element.UserSource.GetType()).Set(sourceType =>
				{
					if (sourceType == typeof (XPathBasedUserSource))
						Element.UserSource = new XPathBasedUserSource(Element);
					else if (sourceType == typeof(MicroflowBasedUserSource))
						Element.UserSource = new MicroflowBasedUserSource(Element);
				});
			// The source kind is read when the group is collected, so only the current kind gets
			// its editor.
			switch (Element.UserSource)
			{
				case XPathBasedUserSource xPathSource:
					AddXPathConstraint(grp, "XPath constraint", xPathSource);
					break;
				case MicroflowBasedUserSource microflowSource:
					AddMicroflowSource(grp, "Microflow", microflowSource);
					break;
			}
		}

		protected override void CollectTaskPageControls(IGroup grp)
		{
			base.CollectTaskPageControls(grp);
			// The selector's create option goes through SelectPage, so new pages are web pages
			// decorated for this task.
			grp.AddIdentifierSelector<PageIdentifier, Page>(Element, "Page",
				page => SelectPage(Element, page, pageDocumentType)).
				Get(() => Element.PageId).
				Set(v => Element.PageId = v);

			grp.AddLabel("The page used for displaying a task instance to the end user when executing the task").IndentControlMargin();
		}
		
		protected override void CollectDisplayInformationControls(IGroup grp)
		{
			base.CollectDisplayInformationControls(grp);
			FormUtils.AddStringTemplate(grp, "Task name", Element.TaskName, hasMultipleLines: false);
			grp.AddLabel("The name for a task instance displayed to the end user").IndentControlMargin();

			FormUtils.AddStringTemplate(grp, "Task description", Element.TaskDescription, hasMultipleLines: true);
			grp.AddLabel("Information about the overall purpose of the task displayed to the end user").IndentControlMargin();
		}
		
		protected override void CollectDueDateControls(IGroup grp)
		{
			base.CollectDueDateControls(grp);
			// The expression context is built with DateTime as the only accepted data type.
			grp.AddExpressionEditor("Due by", PointerUtil.New<MicroflowExpression>(() => Element.DueDate, expr => Element.DueDate = expr), 
				() => Element.CreateExpressionContext(new[] {DataType.DateTime}));
		}

		protected override void CollectEventsControls(IGroup grp)
		{
			base.CollectEventsControls(grp);
			// Same pattern as the user source: picking a type replaces OnCreatedEvent with a fresh
			// instance. Only a microflow event gets a further selector.
			grp.AddRadioButtons("On Created", ListUtil.New(typeof (NoEvent), typeof (MicroflowBasedEvent)), Description.Type, vertical: false).
				Get(() => Element.OnCreatedEvent.GetType()).Set(eventType =>
				{
					if (eventType == typeof(NoEvent))
						Element.OnCreatedEvent = new NoEvent(Element);
					else if (eventType == typeof(MicroflowBasedEvent))
						Element.OnCreatedEvent = new MicroflowBasedEvent(Element);
				});
			if (Element.OnCreatedEvent is MicroflowBasedEvent microflowEvent)
				AddMicroflowEvent(grp, "Microflow", microflowEvent);
		}
		
		protected override void CollectSecurityControls(IGroup grp)
		{
			base.CollectSecurityControls(grp);
			// The text is display-only, with a getter and no setter. It shows the role names
			// comma-joined, or "(none)" when the list is empty. Changes go through the Select
			// button.
			grp.AddTextBoxAndButton("Allowed roles", "Select", OpenUserRolesSelector).Get(() => Element.AllowedRoleIds.Count == 0 ? "(none)" : StringUtil.CommasAnd(Element.AllowedRoleIds.Select(uid => uid.Name), ","));
			grp.AddLabel("Roles allowed to view and change instances of this user task").IndentControlMargin();
		}

		protected override void CollectOutcomesControls(IGroup grp)
		{
			base.CollectOutcomesControls(grp);
			grp.AddGrid(OUTCOMES_LABEL, () => Element.Outcomes, InitOutcomesGrid, 100);
		}

		/// <summary>
		/// Restricts the choice to web pages. When the user creates a page, the folder picked is
		/// passed to CreateNewPage.
		/// </summary>
		internal static SelectorResult<Page> SelectPage(UserTask task, Page current, IPageDocumentType pageDocumentType)
		{
			return SelectorUtil.SelectPage(task, current, SupportedPlatform.Web, 
				f => CreateNewPage(f, task, pageDocumentType));
		}

		/// <summary>
		/// The new page is created with the user task template type and an empty string argument.
		/// It is then decorated by UserTaskPageGenerator for this task before the selector returns
		/// it.
		/// </summary>
		internal static Page CreateNewPage(IFolder container, UserTask task, IPageDocumentType pageDocumentType)
		{
			return pageDocumentType.CreateAndSavePage(container, SupportedPlatform.Web, 
				new[] {typeof (UserTaskTemplateType)}, "", 
				page => UserTaskPageGenerator.DecoratePage(page, task));
		}
		
		private static void AddXPathConstraint(IGroup grp, string caption, XPathBasedUserSource xPathSource)
		{
			// The Edit button opens the constraint dialog titled "Edit xpath constraint" inside a
			// transaction on the source. The box shows the constraint text, or an empty string
			// when none is set.
			grp.AddTextBoxAndButton(caption, "Edit", () => FormSpecUtil.ShowEtoDialogInTransaction(
				new XPathConstraintForm("Edit " + caption.ToLower(), xPathSource.GetXPathConstraintContext(),
					() => xPathSource.XPathConstraint, constraint => xPathSource.XPathConstraint = constraint), xPathSource, "Edit " + caption.ToLower()), 
			true, false).Get(() => xPathSource.XPathConstraint?.ToString() ?? "");
		}
		
		private void AddMicroflowEvent(IGroup grp, string caption, MicroflowBasedEvent microflowBasedEvent)
		{
			// A microflow created from this selector is given the On Created parameter signature
			// by InitializeNewOnCreatedMicroflow.
			grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(Element, caption, 
				microflow => SelectMicroflow(microflowBasedEvent, microflowBasedEvent.Microflow, microflow, 
					selectedMicroflow => InitializeNewOnCreatedMicroflow(microflowBasedEvent.Container, selectedMicroflow))).
				Get(() => microflowBasedEvent.MicroflowId).
				Set(v => microflowBasedEvent.MicroflowId = v);
		}

		private void AddMicroflowSource(IGroup grp, string caption, MicroflowBasedUserSource microflowSource)
		{
			// A microflow created from this selector is given the user-source signature, which
			// returns a list of users.
			grp.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(Element, caption, 
				microflow => SelectMicroflow(microflowSource, microflowSource.Microflow, microflow, 
					selectedMicroflow => InitializeNewUserSourceMicroflow(microflowSource.Container, selectedMicroflow))).
				Get(() => microflowSource.MicroflowId).
				Set(v => microflowSource.MicroflowId = v);
		}

		private static SelectorResult<IMicroflow> SelectMicroflow(IHasContext context, IMicroflow initialValue, IMicroflow selectedValue, 
			Func<IMicroflow, bool> initializeNewMicroflow)
		{
			// The newly picked value wins over the one currently stored. initializeNewMicroflow
			// runs only for a microflow created from within the selector.
			return CommonSelectors.SelectDocument(context, selectedValue ?? initialValue, true, null, initializeNewMicroflow, ModuleCategory.All);
		}

		private void InitOutcomesGrid(IEtoGridConfig<UserTaskOutcome> obj)
		{
			obj.AutoSelectFirstRow = false;
			obj.EnableSort         = false;
			obj.ColumnHeadersVisible = false;
				
			obj.AddToolNewButton(() =>
				AddOutcome(Element, EditLocation.Properties, analyticsEventManager));
			obj.AddToolEditButton(o =>
				EditOutcome(o));
			// Delete is enabled only with exactly one row selected and more than one outcome
			// present, so the grid never removes the last outcome.
			obj.AddToolDeleteButton(RemoveOutcome).Enabled(
				selection => Result.Conditional(selection.Count == 1, "please select a single object")
					.And(Result.Conditional(Element.Outcomes.Count > 1,
						"Cannot remove the last outcome")));
			obj.AddToolSeparator();
			// Up and down in the grid map to moving an outcome left and right in the task.
			obj.AddToolMoveUpButton(Element.MoveOutcomeLeft);
			obj.AddToolMoveDownButton(Element.MoveOutcomeRight);
			obj.AddTextColumn("Name", 10, o => o.Value).FixedWidth(false);
			// Activating a row opens the outcome dialog. The grid is rebuilt only when the dialog
			// reports a change.
			obj.GetUnderlyingGrid().ActivateRow += (_, outcome) =>
			{
				if (EditOutcome(outcome))
					obj.GetUnderlyingGrid().Rebuild();
			};
		}

		private void RemoveOutcome(UserTaskOutcome outcome)
		{
			WorkflowUtils.RemoveOutcome(Element, outcome);
			// The event is built from the outcome object after it has already been removed from
			// the task.
			analyticsEventManager.SendEvent(() => new OutcomeDeletedAnalyticsEvent(outcome, EditLocation.Properties));
		}

		internal static UserTaskOutcome AddOutcome(UserTask task, EditLocation location, IAnalyticsEventManager analyticsEventManager, int? index = null)
		{
			var outcome = WorkflowUtils.CreateNewOutcome(task);
			// If the dialog is cancelled, nothing is inserted, no event is sent, and null is
			// returned.
			if (!EditOutcome(outcome))
				return null;

			// A null index appends at the end. With 3 outcomes and no index, the new outcome goes
			// in at position 3.
			task.Outcomes.Insert(index ?? task.Outcomes.Count, outcome);
			analyticsEventManager.SendEvent(() => new OutcomeCreatedAnalyticsEvent(outcome, location));
			return outcome;
		}

		private static bool EditOutcome(UserTaskOutcome outcome)
		{
			// Returns the dialog result, which AddOutcome and the row-activation handler use to
			// decide whether to continue.
			return FormSpecUtil.ShowEtoDialogInTransaction(new UserTaskOutcomeForm(outcome), outcome, "edit workflow outcome");
		}

		private void OpenUserRolesSelector()
		{
			FormSpecUtil.ShowEtoDialogInTransaction(new ModuleRoleSelectorFormSpec(Element.GetModule(), Element.AllowedRoleIds, Element.SetAllowedRoles),
				Element, "edit allowed roles"
			);
		}

		private static bool InitializeNewUserSourceMicroflow(UserTask task, IMicroflow microflow)
		{
			// A new user-source microflow always takes the Workflow object. It also takes the
			// workflow's parameter entity when one is set, and it returns a list of users.
			var parameters = new List<NameAndType>
			{
				new NameAndType("Workflow",
					Workflows.MicroflowActions.WorkflowDataTypes.Workflow)
			};

			var entity = task.GetWorkflow().ParameterEntity.ValueOrDefault();
			if (entity != null)
				parameters.Add(new NameAndType(entity.Name, DataType.Object(entity)));

			microflow.InitParametersAndReturnType(parameters, DataType.List (Projects.SystemModule.UserId));
			return true;
		}

		private static bool InitializeNewOnCreatedMicroflow(UserTask task, IMicroflow microflow)
		{
			// A new On Created microflow takes the UserTask object plus the workflow's parameter
			// entity, if any, and returns nothing.
			var parameters = new List<NameAndType>
			{
				new NameAndType("UserTask", Workflows.MicroflowActions.WorkflowDataTypes.UserTask)
			};

			var entity = task.GetWorkflow().ParameterEntity.ValueOrDefault();
			if (entity != null)
				parameters.Add(new NameAndType(entity.Name, DataType.Object(entity)));

			microflow.InitParametersAndReturnType(parameters, DataType.Void);
			return true;
		}
	}
}
