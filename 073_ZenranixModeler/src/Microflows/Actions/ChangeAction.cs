/*
 * Models the microflow and nanoflow action that changes members of an existing object variable,
 * building on ChangeItemsAction for commit, refresh and the item list. The target is held by name
 * only: GetChangeVariable and Entity look it up again on each call, so a rename must go through
 * RenameVariable to keep the lookups working. ChangeActionForm offers only scope variables
 * accepted by VariableIsValid and writes the selection back as a name, and its item dialog uses
 * the entity of that selected variable. Check validates the target before the inherited checks
 * run.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Undo;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ChangeAction")]
    [UINameAttribute("Change object")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Nanoflows)]
    public class ChangeAction : ChangeItemsAction, ILegacyEditableMicroflowAction, IUseVariable
    {
        private readonly UndoAware<string> _changeVariableName;

        public ChangeAction(ActionActivity container)
            : base(container)
        {
            _changeVariableName = new UndoAware<string>(this, "");
        }

        #region ActionControlWithVariable Members

        [ModelProperty("ChangeVariableName", RetentionType.NotTransient)]
        public string ChangeVariableName
        {
            get { return _changeVariableName.Value; }
            set { UndoManager.PropDo(this, "change variable", () => _changeVariableName.Value = value); }
        }

        #endregion

        public override void Check(IProblems problems)
        {
            // Returns early on a missing object, so the variable test, the no-effect test, and the
            // base and per-item checks all wait until an object is chosen.
            if (ChangeVariableName == "")
            {
                problems.AddError(ProblemDescriptions.CE0031__OBJECT_PROPERTY_REQUIRED__CHANGEACTION).At(this);
                return;
            }
            var result = VariableIsValid(GetChangeVariable());
            problems.AddErrorIfFailed(result).At(this);
            // An action that neither refreshes, changes items nor commits has no effect, and this
            // is reported as an error.
            if (!RefreshInClient && Items.Count == 0 && Commit == CommitEnum.No)
            {
                problems.AddError(ProblemDescriptions.CE0032__CHANGE_ACTION_HAS_NO_ITEMS_SPECIFIED_AND_DOES_NOT_COMMIT_OBJECT).At(this);                
            }
            base.Check(problems);
        }

        public Variable GetChangeVariable()
        {
            return MicroflowActionUtil.FindVariable(this, ChangeVariableName);
        }

        public void Edit()
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new ChangeActionForm(this), this, "edit change-object action");
        }

        public override string GetCaption()
        {
            string caption = "Change";
            if (ChangeVariableName == "")
            {
                return caption;
            }
            // For example, variable Order with items for Status and Total gives "Change 'Order'
            // (Status, Total)"; with no items the caption keeps a trailing space after the quoted
            // name.
            caption += string.Format(" '{0}' ", ChangeVariableName);
            if (Items.Any())
            {
                caption += string.Format("({0})", string.Join(", ", Items.Select(GetMemberName)));
            }
            return caption;
        }

        private static string GetMemberName(ChangeActionItem item)
        {
            // An item targets either an attribute or an association; the association name is used
            // whenever no attribute is set.
            if (item.AttributeId != null)
                return item.AttributeId.Name;

            return item.AssociationId.Name;
        }

        public override string GetHelpPageName()
        {
            return "change-object";
        }

        #region IUseVariable Members

        public override void RenameVariable(string oldName, string newName)
        {
            // Renames the action's own target first, then lets the base class rename references
            // inside each item.
            if (ChangeVariableName == oldName)
            {
                ChangeVariableName = newName;
            }
            base.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Hides the base method. Because the class lists IUseVariable again, calls through that
        /// interface reach this version, while calls through a ChangeItemsAction reference get only
        /// the items' variables. The result is the items' names plus the target, returned as a new
        /// list.
        /// </summary>
        public new IList<string> GetUsedVariables()
        {
            IList<string> result = base.GetUsedVariables();
            if (!string.IsNullOrEmpty(ChangeVariableName))
            {
                result.Add(ChangeVariableName);
            }
            return result.ToList();
        }

        #endregion

        public override IEntity Entity
        {
            // Resolves through the variable's declared type on every call, so it follows later
            // changes to that type.
            get { return MicroflowActionUtil.FindEntityOfVariableType(this, ChangeVariableName); }
        }

        /// <summary>
        /// Accepts only object-typed variables that allow changes; each failure message names the
        /// variable so Check can report it.
        /// </summary>
        public static Result VariableIsValid(Variable variable)
        {
            if (variable.DataType.Kind != DataTypeKind.Object)
            {
                return Result.Failure("Variable '{0}' is of type {1}, but should be of type Object.", variable.Name, variable.DataType);
            }
            if (!variable.AllowChanges)
            {
                return Result.Failure("It is not allowed to change variable '{0}'", variable.Name);
            }
            return Result.Success();
        }
    }

    public class ChangeActionForm : ChangeItemsActionForm<ChangeAction>
    {
        private readonly List<Variable> objectVars;
        private Variable variable;

        public ChangeActionForm(ChangeAction action)
            : base(action)
        {
            // Computed once per form, so the combo box lists the valid scope variables as they
            // were when the form opened.
            objectVars = action.Container.ScopeVariables.FindAll(v => ChangeAction.VariableIsValid(v).Successful);
            // Null when the stored name matches no valid variable, such as a renamed or non-object
            // variable; the combo box then shows no selection.
            variable = objectVars.Find(v => v.Name == action.ChangeVariableName);
        }

        protected override void CollectInputControls(IGroup inputGroup)
        {
            inputGroup.AddComboBox("Object", objectVars, v => v.DisplayMember)
                .Get(() => variable).Set(v =>
                                             {
                                                 variable = v;
                                                 // Clearing the selection stores an empty name, which
                                                 // Check reports as a missing object.
                                                 Element.ChangeVariableName = variable == null ? "" : variable.Name;
                                             });
        }

        protected override ChangeActionItem AddChangeActionItem()
        {
            // Items are tied to the selected object's entity, so no item can be added before an
            // object is picked or when that entity no longer resolves.
            if (variable == null)
            {
                Dialogs.Error("Please select an object first.");
                return null;
            }
            IEntity entity = GetChangeVariableEntity();
            if (entity == null)
            {
                Dialogs.Error("Object '" + variable.Name + "' is of an entity that no longer exists.");
                return null;
            }
            ChangeActionItem result = null;
            // The item is created inside an undo unit but is only added to the list when the
            // dialog closes with OK; otherwise null is returned and the list is unchanged.
            UndoManager.Do(Element, "add change member action", () =>
            {
                var item = new ChangeActionItem(Element);
                using (var dialog = new ChangeActionItemForm(entity, item))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        Element.Items.Add(item);
                        result = item;
                    }
                }
            });
            return result;
        }

        private IEntity GetChangeVariableEntity()
        {
            // Returns null both when nothing is selected and when the type has no entity id; the
            // caller reports a null entity as no longer existing.
            if (variable == null || variable.DataType.EntityId == null)
            {
                return null;
            }
            return variable.DataType.EntityId.Resolve<IEntity>(Element);
        }
    }
}
