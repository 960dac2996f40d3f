/*
 * Model element for a microflow or nanoflow action that commits the object or list variable named
 * by CommitVariableName. Its three settings live in undo-aware fields exposed as model properties.
 * Check and the edit form both rely on GetVariableProblem to accept a variable, WithEvents decides
 * which event handlers apply and how the action is drawn, and insertion into a nanoflow turns
 * events and client refresh on.
 */
using System;
using System.Drawing;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
	[UINameAttribute("Commit object(s)")]
	[Storage.ModelClassAttribute("Microflows", "CommitAction", SdkName = "Microflows$CommitAction")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
    public sealed class CommitAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IUseVariable, IHasInferredUsages
	{
		/// <summary>
		/// Defaults used both when constructing the fields and as radio-button defaults in the
		/// form; an empty variable name means no variable is chosen.
		/// </summary>
		public const bool DEFAULT_WITH_EVENTS = true;
		public const string DEFAULT_COMMIT_VARIABLE_NAME = "";
		public const bool DEFAULT_REFRESH_IN_CLIENT = false;

		private readonly UndoAware<bool> _withEvents;
		private readonly UndoAware<string> _commitVariableName;
		private readonly UndoAware<bool> _refreshInClient;

		public CommitAction(ActionActivity container)
			: base(container)
		{
			_withEvents = new UndoAware<bool>(this, DEFAULT_WITH_EVENTS, false);
			_commitVariableName = new UndoAware<string>(this, DEFAULT_COMMIT_VARIABLE_NAME, false);
			_refreshInClient = new UndoAware<bool>(this, DEFAULT_REFRESH_IN_CLIENT, false);
		}

		[ModelProperty("WithEvents", RetentionType.All, SdkName = "withEvents")]
		public bool WithEvents
		{
			get { return _withEvents.Value; }
			set { _withEvents.Value = value; }
		}

		[ModelProperty("CommitVariableName", RetentionType.All, SdkName = "commitVariableName")]
		public string CommitVariableName
		{
			get { return _commitVariableName.Value; }
			set { _commitVariableName.Value = value; }
		}

		[ModelProperty("RefreshInClient", RetentionType.All, SdkName = "refreshInClient")]
		public bool RefreshInClient
		{
			get { return _refreshInClient.Value; }
			set { _refreshInClient.Value = value; }
		}

		public void Edit()
		{
            FormSpecUtil.ShowEtoDialogInTransaction(new CommitActionForm(this), this, "edit commit-objects action");
		}

        public Variable GetVariable()
        {
            // Found by name alone, so it follows whatever CommitVariableName currently holds.
            return MicroflowActionUtil.FindVariable(this, CommitVariableName);
        }

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// An empty name yields CE0040; otherwise the named variable is checked for type and
			// commit capability.
			if (CommitVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0040__OBJECT_OR_LIST_PROPERTY_REQUIRED).At(this);
			}
			else
			{
				var variable = GetVariable();
				problems.AddErrorIfHasValue(GetVariableProblem(variable)).At(this);
			}
		}

        internal IEntity Entity
        {
            // Entity of the committed variable's type, used to find applicable event handlers.
            get { return MicroflowActionUtil.FindEntityOfVariableType(this, CommitVariableName); }
        }

        internal override void Draw(Graphics graphics, Rectangle rect)
        {
            // Passes the inverse of WithEvents and the refresh flag so the icon reflects both
            // settings.
            MicroflowActionUtil.DrawImages(graphics, rect, true, !WithEvents, ApplicableEventHandlers, RefreshInClient);
        }

		public override void OnPostInsert()
		{
			base.OnPostInsert();
			// In a nanoflow both flags are forced on, and the form hides their controls there, so
			// they stay on.
			if (GetDocument() is Nanoflow)
			{
				WithEvents = true;
				RefreshInClient = true;
			}
		}

		protected override IEnumerable<DomainModels.EventHandler> ComputeApplicableEventHandlers()
		{
			// With events the only event type passed is Commit; without events an empty list is
			// passed.
			IList<EventType> eventTypes = WithEvents ? ObjectUtil.Singleton(EventType.Commit) : new List<EventType>();
			return MicroflowActionUtil.ComputeApplicableEventHandlers(eventTypes, this.Entity);
		}

        public Option<ProblemDescription> GetVariableProblem(Variable commitVariable)
        {
            // Kinds other than object or list are rejected first, e.g. a String variable gets
            // CE0041 with its name and type text.
            if (commitVariable.DataType.Kind != DataTypeKind.Object &&
                commitVariable.DataType.Kind != DataTypeKind.List)
            {
                return ProblemDescriptions.CE0041__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT_OR_LIST(commitVariable.Name,
                     commitVariable.DataType.ToString());
            }
            // If the entity id does not resolve, the check counts as a success, so CE5117 is
            // reported only for a resolved entity whose commit capability fails.
            var commitResult = commitVariable.DataType.EntityId.Resolve<IEntity>(this)?.Capabilities.CanCommit ?? Result.Success();
            if (commitResult.Failed)
            {
                return ProblemDescriptions.CE5117__VARIABLE_TYPE_CANNOT_BE_COMMITED(commitVariable.Name,
                     commitVariable.DataType.ToString(), commitResult.ErrorMessage);
            }
            // None means the variable is acceptable; the form filters its choices with this
            // result.
            return Option.None;
        }

        public override string GetCaption()
		{
			string result = "Commit";
			// For a variable named orders the caption is "Commit 'orders' " with a trailing space;
			// with no name it is just "Commit".
			if (CommitVariableName != "")
				result += " '" + CommitVariableName + "' ";
			return result;
		}

		public override bool HasClientSideEffect
		{
			// The action affects the client only when it refreshes there.
			get { return RefreshInClient; }
		}

        public void RenameVariable(string oldName, string newName)
        {
            // Only an exact name match is renamed.
            if (this.CommitVariableName==oldName)
                this.CommitVariableName = newName;
        }

        public IList<string> GetUsedVariables()
        {
            // With no variable name the action uses no variables.
            if(!string.IsNullOrEmpty(CommitVariableName))
                return ObjectUtil.Singleton(CommitVariableName);
            return new List<string>();
        }

        public IEnumerable<Usage> CollectInferredUsages()
        {
            // Records a usage of the entity of the committed variable's type.
            yield return new Usage(this, GetVariableType(CommitVariableName).EntityId, () => String.Empty);
        }

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            List<MenuItemModel> menu = new List<MenuItemModel>();

            Variable var = GetVariable();
            // The entity is null when the variable is missing or not an object or list.
            IEntity entity = var == null || !var.DataType.IsObjectOrList ? null : var.DataType.EntityId.Resolve<IEntity>(this);

            menu.Add(GetGoToEntityItem(entity));
            return menu;
        }

        public override string GetHelpPageName()
        {
            return "committing-objects";
        }
    }
}
