/*
 * Edit dialog for a list operation action. A combo box picks the operation type; changing it
 * replaces the model's operation and builds a new form part for it. The result variable section
 * derives its type and default name from the current operation. OK runs the operation part, then
 * the output part, then the base form, and stops at the first that refuses.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class ListOperationActionForm : MicroflowActionForm<ListOperationAction>
    {
        private readonly ListOperationAction action;
        private readonly List<Variable> scopeVariables;
        /// <summary>
        /// Not readonly, because it is replaced whenever the operation type changes.
        /// </summary>
        private IFormPart operationFormPart;
        private readonly VariableSourceFormPart variableSourceFormPart;

        public ListOperationActionForm(ListOperationAction action) : base(action)
        {
            this.action = action;
            // The scope is captured once and passed to every form part made while the dialog is
            // open.
            scopeVariables = action.Container.ScopeVariables;

            operationFormPart = action.Operation.GetFormPart(scopeVariables);

            // The type and default-name delegates read Element on each call, so they follow
            // operation changes. The default name key is "ReturnValueName" for Unknown or Boolean
            // results and "New" for any other type.
            variableSourceFormPart = VariableSourceFormPart.New(
                                        action,
                                        () => true,
                                        () => Element.VariableDataTypeForVariableName,
                                        () => (Element.VariableDataType.IsUnknown || Element.VariableDataType.IsBoolean) ? "ReturnValueName" : "New",
                                        false);
        }

        protected override void CollectActionControls(IGroup form)
        {
            var action = form.AddGroupBox("Action");
            // The fixed set and order of operations offered in the combo box.
            var options = ListUtil.New(typeof(Union), typeof(Intersect), typeof(Subtract), typeof(Contains), typeof(Equals), typeof(Sort), typeof(Filter), typeof(FilterByExpression), typeof(Find), typeof(FindByExpression), typeof(Head), typeof(Tail));

            action.AddComboBox("Operation", options, t => Description.Type(t))
                .Get(() => Element.Operation.GetType())
                .Set(
                    v =>
                        {
                            // Picking a type creates a new operation, which discards the settings
                            // of the previous one, and the new form part is bound to it.
                            this.action.Operation = ListOperation.CreateFromType(v, this.action);
                            this.operationFormPart = Element.Operation.GetFormPart(scopeVariables);
                        });

            // Controls come from whichever form part is current when this method runs.
            this.operationFormPart.CollectControls(action);
        }

        protected override void CollectOutputControls(IGroup grp)
        {
            this.variableSourceFormPart.CollectControls(grp);
        }

        public override bool OnOKPressed()
        {
            // The checks short-circuit, so the output part and base are not asked once an earlier
            // one returns false.
            return this.operationFormPart.BeforeCommit()
                && this.variableSourceFormPart.BeforeCommit()
                && base.OnOKPressed();
        }
    }
}
