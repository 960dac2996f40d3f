/*
 * Defines the data view control bar button that runs a configurable client action, together with
 * its properties form. The model object keeps its action in an undo-aware field that starts as a
 * do-nothing action. It validates through that action and reports roles through it. It turns into
 * a regular ActionButton by cloning the action onto the new button. The form binds an action
 * editor to the Action property through a getter/setter pointer, so every edit passes through the
 * same setter.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewActionButton", OldQualifiedNames = new[] { "Forms$DataViewMicroflowButton" }), UIName("Action button")]
	public class DataViewActionButton : DataViewControlBarButton, IActionContainer
	{
		// Backing store for Action. Action's getter and setter read and write its Value, so every
		// change to the action goes through this wrapper.
		private readonly UndoAware<ClientAction> _action;

		[ModelProperty("OnClickMicroflowSettings", RetentionType.Remove)]
		public MicroflowSettings OldOnClickMicroflowSettings { get; set; }

		[ModelProperty("Action", RetentionType.Store)]
		public ClientAction Action { get { return _action.Value; } set { _action.Value = value; } }

		// Write-only. Only the value Never has an effect: it replaces
		// ConditionalVisibilitySettings with a new instance that has IgnoreSecurity set. Every
		// other value is ignored.
		[ModelProperty("Visible", RetentionType.Remove)]
		public OldButtonVisibleEnum OldVisible { set { if (value == OldButtonVisibleEnum.Never) ConditionalVisibilitySettings = new ConditionalVisibilitySettings(this) { IgnoreSecurity = true }; } }

		public DataViewActionButton(DataViewControlBar container, bool init) : base(container, "Action", "Actie", init)
		{
			// Starts with DoNothingClientAction, so Action is non-null from construction onward.
			_action = new UndoAware<ClientAction>(this, new DoNothingClientAction(this));
		}

		[StorageConstructor]
		public new static IStorageObject Construct(IStorageObject container)
		{
			return new DataViewActionButton((DataViewControlBar)container, false);
		}

		public override string GetNamePrefix()
		{
			return "actionButton";
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// Base checks run first. The action's own check is then called without a null test, so
			// this relies on Action staying set.
			Action.Check(problems);
		}

		// Builds the options from the data view's entity and the entity that encloses the data
		// view. It then enables validation, progress, asynchronous running and confirmation for
		// microflow actions.
		public ActionConfig GetActionConfig(ClientAction clientAction)
		{
			IEntity entity = Container.Container.GetEntity();
			IEntity enclosingEntity = Container.Container.FindEnclosingEntity();
			ActionConfig config = new ActionConfig(entity, enclosingEntity);
			//Microflow config
			config.MicroflowConfig.SupportsValidation = true;
			config.MicroflowConfig.SupportsProgress = true;
			config.MicroflowConfig.SupportsAsynchronous = true;
			config.MicroflowConfig.SupportsConfirmation = true;

			return config;
		}

		public override string GetHelpPageName()
		{
			return "Data+view+action+button";
		}

		public override bool HasRolesRestrictions => true;

		// Roles come entirely from the action, so the button's allowed roles change whenever its
		// action is replaced.
		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			return Action.GetAllowedRoles();
		}

		// Creates a regular ActionButton in the data view, using the project's default language
		// code. Common properties are copied first. The action is then cloned with the new button
		// as its owner.
		public override Button ToNormalButton()
		{
			var button = new ActionButton(UIContainer, this.GetProject().Settings.LanguageSettings.DefaultLanguageCode);
			CopyCommonProperties(button);
			button.Action = Replicator.MakeClone(Action, button);
			return button;
		}
	}

	/// <summary>
	/// Properties form for the action button, adding the action editor to the shared control bar
	/// button form.
	/// </summary>
	internal class DataViewActionButtonForm : DataViewControlBarButtonForm<DataViewActionButton>
	{
		private readonly ActionFormPart actionFormPart;

		public DataViewActionButtonForm(DataViewActionButtonView view) : base(view)
		{
			// The pointer reads and writes through Element.Action. The form part therefore always
			// works on the action the element currently holds, not the one present when the form
			// was built.
			actionFormPart = new ActionFormPart(PointerUtil.New(() => Element.Action, v => Element.Action = v));
		}

		protected override void CollectEventsControls(UIFramework.IGroup grp)
		{
			// Action controls are added before the base event controls, so they come first in the
			// group.
			actionFormPart.CollectControls(grp);
			base.CollectEventsControls(grp);
		}
	}
}
