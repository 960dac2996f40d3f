/*
 * A grid control-bar button that runs a configurable client action, with its action and selection
 * flag held in undo-aware fields. The public constructors set the caption inside
 * UndoManager.JustDo, and the factory methods then attach a delete or open-page action.
 * GetActionConfig derives the page context type from the grid's selection mode and entity.
 * WriteActionElements exports the action and selection flag as a JSON params object. Check reports
 * a nanoflow action as an error rather than checking it.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons
{
	[ModelClass("Forms", "GridActionButton", SdkName = "Pages$GridActionButton"), UINameAttribute("Action button")]
	public sealed class GridActionButton : GridControlBarButton, IActionContainer
	{
		/// <summary>
		/// Matches the false that the private constructor gives the undo-aware field.
		/// </summary>
		public const bool DEFAULT_MAINTAIN_SELECTION_AFTER_MICROFLOW = false;

		private readonly UndoAware<ClientAction>
			_action;

		private readonly UndoAware<Boolean>
			_maintainSelectionAfterMicroflow;

		public GridActionButton(GridControlBar container, string languageCode, string text = "Action") : this(container)
		{
			UndoManager.JustDo(this, () => Caption.Set(languageCode, text));
		}

		/// <summary>
		/// With init the button starts with its default caption, as a button added from the control
		/// bar's menu does.
		/// </summary>
		public GridActionButton(GridControlBar container, bool init) : this(container)
		{
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Action", "Actie"));
		}

		private GridActionButton(IControlBar container) : base(container)
		{
			// The action starts as a do-nothing action, so Action is never null; the setter also
			// rejects null.
			_action = new UndoAware<ClientAction>(this, new DoNothingClientAction(this), false);
			_maintainSelectionAfterMicroflow = new UndoAware<Boolean>(this, false, false);
		}

		public override bool HasRolesRestrictions => true;

		public override string GetNamePrefix()
		{
			return "actionButton";
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// A nanoflow action only raises this error; its own Check is skipped.
			if (Action is CallNanoflowClientAction)
				problems.AddError(ProblemDescriptions.CE0505__CALLING_NANOFLOW_FROM_GRID_ACTION_BUTTON_NOT_YET_SUPPORTED).At(this);
			else Action.Check(problems);
		}

		protected override bool ButtonOperatesOnSelection()
		{
			return false;
		}

		public ActionConfig GetActionConfig(ClientAction clientAction)
		{
			var entity = Container.Container.Entity;
			DataType contextType;
			switch (Container.Container.SelectionMode)
			{
				case GridSelectionMode.None:
					// With no selection, only the default button gets the grid's object as
					// context; any other button gets Void.
					contextType = IsDefaultButton ? (entity != null ? DataType.Object(entity) : DataType.Unknown) : DataType.Void;
					break;
				case GridSelectionMode.Single:
				case GridSelectionMode.SingleAndMaintain:
					contextType = entity != null ? DataType.Object(entity) : DataType.Unknown;
					break;
				case GridSelectionMode.Multi:
				case GridSelectionMode.SimpleMulti:
					// For example, in Multi mode an open-page action gets Object(entity), while
					// any other action gets List(entity); without an entity the type is Unknown.
					contextType = entity != null ? (clientAction is OpenPageClientAction ? DataType.Object(entity) : DataType.List(entity)) : DataType.Unknown;
					break;
				default:
					// Any selection mode not listed above throws.
					throw new ArgumentOutOfRangeException();
			}

			return new ActionConfig(null, "On click")
			{
				FlowConfig =
				{
					SupportsProgress = true,
					SupportsAsynchronous = true,
					SupportsConfirmation = true,
					GridActionButton = this,
					SupportsValidation = true
				},
				PageConfig =
				{
					ContextType = contextType
				},
				SupportsDisabledDuringAction = true
			};
		}

		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			// Role restrictions come entirely from the current action.
			return Action.GetAllowedRoles();
		}

		public override bool NeedsNamedUser => Action.NeedsNamedUser;

		public override Option<MicroflowExpression> AdditionalVisibilityConstraint => Action.AdditionalVisibilityConstraint;

		protected override string GridFunction => "InvokeAction";

		protected override void WriteActionElements(JsonWriter writer, IExportContext context)
		{
			JsonWriterUtil.WriteStartObjectProperty(writer, "params");
			writer.WritePropertyName("action");
			Action.WriteProperties(writer, context);
			// Open-page actions always keep the selection, whatever
			// MaintainSelectionAfterMicroflow holds.
			JsonWriterUtil.WriteProperty(writer, "maintainSelection", Action is OpenPageClientAction || MaintainSelectionAfterMicroflow);
			// Closes the params object opened by WriteStartObjectProperty above.
			writer.WriteEndObject();
		}

		public static GridActionButton ForDeleteAction(GridControlBar container, string languageCode)
		{
			var deleteButton = new GridActionButton(container, languageCode, "Delete");
			// The action is assigned after construction because it takes the button as its owner;
			// the setter then sets its Container.
			deleteButton.Action = new DeleteClientAction(deleteButton) { ClosePage = false };
			return deleteButton;
		}

		public static GridActionButton ForOpenPageAction(GridControlBar container, PageIdentifier pageId, bool canEdit, string languageCode)
		{
			var openPageButton = new GridActionButton(container, languageCode, canEdit ? "Edit" : "View");
			openPageButton.Action = new OpenPageClientAction(openPageButton, pageId);
			return openPageButton;
		}

		[ModelProperty("Action", RetentionType.HardReference, SdkName = "action")]
		public ClientAction Action
		{
			get => _action.Value;
			set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				_action.Value = value;
				// After the value is stored, the new action's Container is pointed at this button
				// so it stays owned by it.
				value.Container = this;
			}
		}

		[ModelProperty("MaintainSelectionAfterMicroflow", RetentionType.SoftReference, SdkName = "maintainSelectionAfterMicroflow")]
		public bool MaintainSelectionAfterMicroflow
		{
			get => _maintainSelectionAfterMicroflow.Value;
			set => _maintainSelectionAfterMicroflow.Value = value;
		}

		public override string GetHelpPageName()
		{
			return "control-bar";
		}
	}
}
