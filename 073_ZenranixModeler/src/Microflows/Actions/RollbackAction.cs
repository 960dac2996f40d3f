    /*
     * Models the rollback action on an object variable, together with its edit form. The action
     * stores the variable by name plus a refresh-in-client flag; the name drives the caption, the
     * icon, the entity offered in the context menu and the rollback event handlers drawn on the
     * activity. GetVariableProblem is shared by Check and by the form, which lists only variables
     * for which it finds no problem. In nanoflows, inserting the action sets refresh on and the
     * form hides that checkbox.
     */
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Controls.Menus;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Theming;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "RollbackAction")]
    [UINameAttribute("Rollback")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
    public class RollbackAction : MicroflowAction,
        ILegacyEditableMicroflowAction,
        IContextMenu,
        IUseVariable,
        IUseVariableBase
    {
        readonly UndoAware<string> _rollbackVariable;

        /// <summary>
        /// Also serves as HasClientSideEffect and is passed to DrawImages when the activity is
        /// drawn.
        /// </summary>
        readonly UndoAware<bool> _refreshInClient;

        public RollbackAction(ActionActivity container)
            : base(container)
        {
            _rollbackVariable = new UndoAware<string>(this, "", false);
            _refreshInClient = new UndoAware<bool>(this, false, false);
        }
        
        [ModelProperty("RefreshInClient", RetentionType.Document)]
        public bool RefreshInClient
        {
            get
            {
                return _refreshInClient.Value;
            }
            set
            {
                _refreshInClient.Value = value;
            }
        }

        [ModelProperty("RollbackVariableName", RetentionType.Document)]
        public string RollbackVariableName
        {
            get
            {
                return _rollbackVariable.Value;
            }
            set
            {
                _rollbackVariable.Value = value;
            }
        }

        public override System.Drawing.Image Image
        {
            get
            {
                return GetImageWithSize(IconSize.Normal);
            }
        }

        public override System.Drawing.Image ImageForEditor
        {
            get
            {
                return GetImageWithSize(IconSize.OneAndAHalf);
            }
        }

        /// <summary>
        /// The list icon appears only when the name resolves to a list-typed variable; an empty
        /// name, an unknown variable or a non-list type all give the entity icon.
        /// </summary>
        private System.Drawing.Image GetImageWithSize(IconSize iconSize) 
        {
            if (RollbackVariableName == "")
            {
                return Icons.MFEntitiesRollbackWithSize(iconSize);
            }
            Variable var = this.GetMicroflow().FindVariable(RollbackVariableName);
            if (var == null)
            {
                return Icons.MFEntitiesRollbackWithSize(iconSize);
            }
            if (!var.DataType.IsList)
            {
                return Icons.MFEntitiesRollbackWithSize(iconSize);            
            }
            else
            {
                return Icons.MFListRollbackWithSize(iconSize);
            }
        }

        public override bool HasClientSideEffect
        {
            get
            {
                return RefreshInClient;
            }
        }

        public void Edit()
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new RollbackActionForm(this), this, "edit rollback action");
        }


        /// <summary>
        /// A go-to-entity item is always added, with a null entity when the variable is missing or
        /// not object or list typed, followed by any go-to-event items for the applicable handlers.
        /// </summary>
        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            var menus = new List<MenuItemModel>();
            var var = ScopeVariables.FirstOrDefault(v => v.Name == RollbackVariableName);
            var varEntity = (var != null && var.DataType.IsObjectOrList) ? var.DataType.EntityId.Resolve<IEntity>(this) : null;
            menus.Add(GetGoToEntityItem(varEntity));
            MicroflowActionUtil.AddGoToEventMenu(menus, this.ApplicableEventHandlers);
            return menus;
        }

        public override string GetCaption()
        {
            string output = "Rollback";
            if (RollbackVariableName != "")
            {
                output += " " + RollbackVariableName;
            }
            return output;
        }

        public override string GetHelpPageName()
        {
            return "rollback-object";
        }

        /// <summary>
        /// Returns at most one problem: a non-object type gives CE0856; otherwise a failed
        /// CanRollback on the entity gives CE0857 with its message. A null entity id or an entity
        /// that does not resolve counts as success.
        /// </summary>
        public Option<ProblemDescription> GetVariableProblem(Variable rollbackVariable) {
            if(!rollbackVariable.DataType.IsObject) {
                return ProblemDescriptions.CE0856__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT(rollbackVariable.Name, rollbackVariable.DataType.ToString());
            }
            Result canRollbackResult = rollbackVariable.DataType.EntityId?.Resolve<IEntity>(this)?.Capabilities.CanRollback ?? Result.Success();
            if(canRollbackResult.Failed) {
                return ProblemDescriptions.CE0857__VARIABLE_ROLLBACKVARIABLENAME_OF_TYPE_ROLLBACKVARIABLEDATATYPE_WHICH_CANNOT_BE_ROLLED_BACKCANROLLBACKERRORMESSAGE(rollbackVariable.Name, rollbackVariable.DataType.ToString(), canRollbackResult.ErrorMessage);
            }
            return Option.None;
        }

        /// <summary>
        /// An empty name gives CE0029; otherwise the variable is looked up in the container's scope
        /// and its problem, if any, is added.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);
            if (this.RollbackVariableName == "")
            {
                problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED).At(this);
            }
            else
            {
                Variable rollbackVariable = this.Container.FindScopeVariable(this.RollbackVariableName);
                ProblemsUtil.AddErrorIfHasValue(problems, GetVariableProblem(rollbackVariable)).At(this);
            }
        }

        /// <summary>
        /// After base handling, a nanoflow document forces RefreshInClient on; elsewhere it keeps
        /// the false set in the constructor.
        /// </summary>
        public override void OnPostInsert()
        {
            base.OnPostInsert();
            if (this.GetDocument() is Nanoflow)
            {
                this.RefreshInClient = true;
            }
        }

        public void RenameVariable(string oldName, string newName)
        {
            if (RollbackVariableName == oldName)
            {
                RollbackVariableName = newName;
            }
        }

        /// <summary>
        /// Yields zero or one name.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            List<string> usageVariables = new List<string>();
            if (RollbackVariableName != "")
            {
                usageVariables.Add(RollbackVariableName);
            }
            return usageVariables;
        }

        /// <summary>
        /// Only RollBack events on the entity of the variable's type are considered.
        /// </summary>
        protected override IEnumerable<DomainModels.EventHandler> ComputeApplicableEventHandlers()
        {
            return MicroflowActionUtil.ComputeApplicableEventHandlers(
                new[] { EventType.RollBack },
                MicroflowActionUtil.FindEntityOfVariableType(this, this.RollbackVariableName));
        }

        internal override void Draw(Graphics graphics, Rectangle rect)
        {
            MicroflowActionUtil.DrawImages(graphics, rect, false, false, ApplicableEventHandlers, RefreshInClient);
        }
    }

	/// <summary>
	/// Edit form: a variable picker limited to valid candidates, plus the refresh checkbox outside
	/// nanoflows.
	/// </summary>
	public class RollbackActionForm : MicroflowActionForm<RollbackAction>
	{
		readonly InputVariableFormPart inputVariablePart;

		readonly bool insideNanoflow;

		public RollbackActionForm(RollbackAction action) 
			: base(action)
		{
			// The filter reuses GetVariableProblem, so list variables and entities that cannot
			// roll back are not offered; the full scope is passed to the part as well.
			var allowedVars = action.Container.ScopeVariables
				.Where(var => Element.GetVariableProblem(var).IsNone());
			
			inputVariablePart = new InputVariableFormPart(
				action.Container.ScopeVariables,
				allowedVars,
				PointerUtil.New(() => Element.RollbackVariableName, v => Element.RollbackVariableName = v));
			
			// Computed once at construction and used to skip the refresh checkbox.
			insideNanoflow = Element.GetDocument() is Nanoflow;
		}

		protected override void CollectActionControls(IGroup form)
		{
			var actionGroup = form.AddGroupBox("Action");
			inputVariablePart.CollectControls(actionGroup, "Object");
			if (insideNanoflow)
			{
				return;
			}
			actionGroup.AddCheckBox("Refresh in client").Get(() => Element.RefreshInClient).Set(v => Element.RefreshInClient = v);
		}

		/// <summary>
		/// OK is blocked with an error dialog while no object is chosen; otherwise the base form
		/// decides.
		/// </summary>
		public override bool OnOKPressed()
		{
			if (Element.RollbackVariableName == "")
			{
				Dialogs.Error("Please select an object first.");
				return false;
			}
			return base.OnOKPressed();
		}
	}
}
