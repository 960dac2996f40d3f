/*
 * Action that holds one list operation and a result variable name. Checking, renaming and
 * used-variable queries are passed to the operation. The output variable's type is read from the
 * operation's result type, so swapping the operation changes the variable's type. It also opens
 * the edit dialog and offers a context menu entry that leads to the result variable's entity.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Undo;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [UINameAttribute("List operation")]
    [ModelClass("Microflows", "ListOperationsAction")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    public class ListOperationAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IVariableSource, IUseVariable, IUseVariableBase
    {
        private readonly UndoAware<ListOperation> _operation;
        private readonly UndoAware<string> _resultVariableName;

        public ListOperationAction(ActionActivity container) : base(container)
        {
            // A new action starts with a Union operation, so Operation is never null after
            // construction.
            _operation = new UndoAware<ListOperation>(this, new Union(this));
            _resultVariableName = new UndoAware<string>(this, "");
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            Operation.Check(problems);
        }

        [ModelProperty("NewOperation", RetentionType.External)]
        public ListOperation Operation
        {
            get { return _operation.Value; }
            set { _operation.Value = value; }
        }

        public void Edit()
        {
            new ListOperationActionForm(this).ShowDialogInTransaction(this, "edit list operation");
        }

        /// <summary>
        /// Marked as having no runtime side effect.
        /// </summary>
        protected override bool? HasRuntimeSideEffect
        {
            get { return false; }
        }

        public override string GetCaption()
        {
            // The caption is the description of the current operation's type, so it follows
            // operation changes.
            return Description.Type(Operation, false);
        }

        public override string GetHelpPageName()
        {
            return "list-operation";
        }

        [ModelProperty("ResultVariableName", RetentionType.External)]
        public string VariableName
        {
            get { return _resultVariableName.Value; }
            // Unlike the operation, the name is set inside UndoManager.PropDo with a "result
            // variable name" label.
            set { UndoManager.PropDo(this, "result variable name", () => _resultVariableName.Value = value); }
        }

        /// <summary>
        /// Derived each time from the operation, for example Boolean for a comparison, or the
        /// entity type for an operation that returns a single object.
        /// </summary>
        public DataType VariableDataType
        {
            get { return Operation.ResultDataType; }
        }

        public DataType VariableDataTypeForVariableName
        {
            get { return Operation.ResultDataTypeForVariableName; }
        }

        public void RenameVariable(string oldName, string newName)
        {
            Operation.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            // Materialized into a list, because the operation yields a lazy sequence.
            return Operation.GetUsedVariables().ToList();
        }

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            List<MenuItemModel> items = new List<MenuItemModel>();

            // Create menu items for 'Go to entity X' based on variables.
            var variable = GetMicroflow().FindVariable(VariableName);
            // The entity is null when the result variable is not found or is neither an object nor
            // a list; the menu item is still added in that case.
            IEntity entity = variable == null ? null : (variable.DataType.IsObjectOrList ? variable.DataType.EntityId.Resolve<IEntity>(this) : null);

            items.Add(GetGoToEntityItem(entity));

            return items;
        }
    }
}
