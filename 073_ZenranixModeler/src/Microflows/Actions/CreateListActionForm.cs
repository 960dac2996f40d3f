/*
 * Dialog for an action that creates a new list. The user picks an entity, and the output name is
 * then suggested from that entity. OK is accepted only once an entity is chosen and the output
 * name passes its own check.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class CreateListActionForm : MicroflowActionForm<CreateListAction>
    {
        private readonly OutputVariableFormPart outputVariableFormPart;

        public CreateListActionForm(CreateListAction action) : base(action)
        {
            // Pointer that lets the output part read and write the action's variable name
            // directly.
            Pointer<string> variableNamePointer = PointerUtil.New(() => action.VariableName, v => action.VariableName = v);
            outputVariableFormPart = new OutputVariableFormPart(action.GetMicroflow(), variableNamePointer, () => "List name", "ListName");
        }

        protected override void CollectActionControls(IGroup form)
        {
            // NOTE: No membership check needed as it creates a new list

            form.AddGroupBox("Action")
                .AddIdentifierSelector<EntityIdentifier, IEntity>(
                    Element,
                    "Entity",
                    entity => CommonSelectors.SelectEntity(Element, entity, false))
                .Get(() => Element.EntityId)
                .Set(v =>
                {
                    Element.EntityId = v;

                    // Each time an entity is chosen, a new name is suggested; this comes after the
                    // entity is stored, because UpdateVariableName reads it back.
                    this.UpdateVariableName();
                });
        }

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            this.outputVariableFormPart.CollectControls(outputGroup);
        }

        /// <summary>
        /// If no entity is set, the name is left alone. For an entity named Customer, the suggested
        /// name is CustomerList.
        /// </summary>
        private void UpdateVariableName()
        {
            if (Element.EntityId != null)
            {
                string name = Element.EntityId.Name + "List";
                outputVariableFormPart.UpdateName(name);
            }
        }

        /// <summary>
        /// Refuses OK while no entity is chosen, and the name check is not run in that case.
        /// </summary>
        public override bool OnOKPressed()
        {
            if (Element.EntityId == null)
            {
                Dialogs.Error("Please select an entity first.");
                return false;
            }

            // Returns false when the name check found a problem and showed it in a dialog.
            if (this.outputVariableFormPart.OnOKPressed().ShowErrorDialog())
            {
                return false;
            }

            return true;
        }
    }
}
