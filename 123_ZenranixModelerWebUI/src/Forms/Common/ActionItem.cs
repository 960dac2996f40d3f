/*
 * Provides the base for forms elements that run an action when used. The item holds one
 * ActionBase, which starts as NoAction, and forwards usage collection and checking to it. It
 * supplies the page and microflow configurations the action needs. Convert moves the legacy
 * action-type, page-settings and microflow-settings properties into a matching action object.
 * Subclasses can forbid the empty action, change the default action type shown in the editor, or
 * add page checks through CheckPage.
 */
using Zenranix.Modeler.WebUI.Forms.Actions;
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public abstract class ActionItem<TContainer> : FormsElement<TContainer>, IActionItem where TContainer : class, IFormsElementContainer
	{
		protected enum OldActionType
		{
			[UsedImplicitly]
			None = 0,
			Form,
			Microflow
		}

		/// <summary>
		/// Wrapped in UndoAware and created with a NoAction owned by this item, so Action is set
		/// from construction and a new item does nothing until another action is assigned.
		/// </summary>
		private readonly UndoAware<ActionBase> _action;

		protected ActionItem(TContainer container) : base(container)
		{
			_action = new UndoAware<ActionBase>(this, new NoAction(this));
		}

		[ModelProperty("Action", RetentionType.AllNonDefault)]
		public ActionBase Action { get { return _action.Value; } set { _action.Value = value; } }

		[ModelProperty("ActionType", RetentionType.Never)]
		protected OldActionType OldAction { get; set; }

		[ModelProperty("OnClickMicroflowSettings", RetentionType.Never)]
		protected MicroflowSettings OldMicroflowSettings { get; set; }

		[ModelProperty("OnClickFormSettings", RetentionType.Never)]
		protected PageSettings OldPageSettings { get; set; }

		/// <summary>
		/// A stored legacy type of Form or Microflow becomes a FormAction or MicroflowAction
		/// carrying the old settings. None, the default value 0, leaves the current Action
		/// unchanged. In the shown code only this method reads the legacy properties.
		/// </summary>
		protected override bool Convert()
		{
			switch (OldAction)
			{
				case OldActionType.Form:
					Action = new FormAction(this) { PageSettings = OldPageSettings };
					break;
				case OldActionType.Microflow:
					Action = new MicroflowAction(this) { MicroflowSettings = OldMicroflowSettings };
					break;
			}
			return base.Convert();
		}

		public virtual void CollectUsages(UsagesInfo usages)
		{
			Action.CollectUsages(usages, true);
		}

		public virtual Type DefaultActionType
		{
			get { return typeof(NoAction); }
		}

		protected virtual bool AllowNoAction {
			get { return true; }
		}

		/// <summary>
		/// The missing-action error is only added when a subclass sets AllowNoAction to false.
		/// Delegation still runs after that error, and the action calls back into CheckPage, which
		/// does nothing here, for the page it targets.
		/// </summary>
		public virtual void Check(IProblems problems)
		{
			if (Action is NoAction && !AllowNoAction)
				problems.LegacyAddError("No action selected.").At(this);
			Action.Check(problems, MicroflowConfig, PageConfig, page => CheckPage(problems, page));
		}

		protected virtual void CheckPage(IProblems problems, Page page)
		{
		}

		/// <summary>
		/// A new config is built on each read, so changes made to one instance do not carry over to
		/// later reads.
		/// </summary>
		public PageSettingsConfig PageConfig
		{
			get { return new PageSettingsConfig("Page") { IsFormRequired = true }; }
		}

		public MicroflowSettingsConfig MicroflowConfig
		{
			get { return ActionItemUtil.GetMicroflowConfig(this); }
		}
	}
}
