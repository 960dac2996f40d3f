/*
 * Edits a microflow action that synchronizes an object or list to the device. The constructor
 * builds the list of pickable variables and restores the current choice from the action's stored
 * variable name. The combo box then keeps that choice and the stored name in step.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.MicroflowActions.SynchronizeActions
{
    public class PushToClientActionForm : MicroflowActionForm<PushToClientAction>
    {
        private Variable selectedVariable;

        private readonly IList<Variable> availableVariables;

        public PushToClientActionForm(PushToClientAction action) : base(action)
        {
            // Candidates are the container's scope variables minus the microflow's predefined
            // ones. Only variables whose entity id resolves against the action to a persistable
            // entity are kept. A variable with no entity id yields null through `?.` and is
            // dropped.
            availableVariables = Element.Container.ScopeVariables.Except(Element.GetMicroflow().PredefinedVariables)
                .Where(variable => variable.DataType.EntityId?.Resolve(action) is { Persistable: true })
                .ToList();

            // If the stored name matches no candidate, the selection starts as null and the combo
            // box shows nothing.
            selectedVariable = availableVariables.FirstOrDefault(x => x.Name == Element.DataVariableName);
        }

        protected override void CollectActionControls(IGroup form)
        {
            form.AddComboBox("Object or List", availableVariables, v => v.DisplayMember)
                .Get(() => selectedVariable)
                .Set(v =>
                {
                    selectedVariable = v;
                    // Clearing the selection stores an empty string rather than null.
                    Element.DataVariableName = v == null ? "" : v.Name;
                });

            form.AddLabel("Uncommitted objects will be ignored and not synchronized.");
        }

        public override string Title => "Synchronize to device";
    }
}
