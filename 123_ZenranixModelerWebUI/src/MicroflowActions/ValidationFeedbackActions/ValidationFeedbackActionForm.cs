/*
 * Edits a validation feedback action through a variable picker, a member picker and a feedback
 * template section. The member list holds the attributes and associations of the chosen variable's
 * entity, and it is rebuilt whenever the variable changes. The constructor builds it once, so the
 * member combo box has items when controls are collected. Both pickers report a blocking error
 * while nothing is chosen.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions
{
    public class ValidationFeedbackActionForm : MicroflowActionForm<ValidationFeedbackAction>
    {
        private readonly List<Variable> allowedVariables;
        private readonly TemplateFormPart templateFormPart;
        /// <summary>
        /// Replaced with a new list on every call to UpdateMembers.
        /// </summary>
        private List<IIdentifiable> members;
        private Variable variable;

        public ValidationFeedbackActionForm(ValidationFeedbackAction action) : base(action)
        {
            templateFormPart = new TemplateFormPart(action.FeedbackTemplate);
            allowedVariables = Element.Container.ScopeVariables.FindAll(ValidationFeedbackAction.VariableIsValid);
            // Stays null when the stored name matches no allowed variable, which triggers the
            // variable picker's blocking error.
            variable = allowedVariables.Find((Variable v) => v.Name == Element.ValidationVariableName);
            UpdateMembers();
        }

        protected override void CollectActionControls(IGroup form)
        {
            var group = form.AddGroupBox("Action");
            group.AddComboBox("Variable", allowedVariables, v => v.DisplayMember)
            .Get(() => variable)
            .Set(v =>
            {
                variable = v;
                Element.ValidationVariableName = variable == null ? "" : variable.Name;
                // The old member is cleared because it belonged to the previous variable's entity.
                // Leaving it set could point to an attribute or association the new entity lacks.
                Element.Member = null;
                UpdateMembers();
            })
            .Validate(() => variable == null ? Validation.BlockingError("No variable selected.") : null);

            group.AddComboBox("Member", members, i => i.Name)
            .Get(() => Element.Member)
            .Set(v => Element.Member = v)
            .Validate(() => Element.Member == null ? Validation.BlockingError("No member selected.") : null);

            templateFormPart.CollectControls(group);
        }

        private void UpdateMembers()
        {
            members = new List<IIdentifiable>();
            // A null or invalid variable leaves the list empty, so the member picker offers
            // nothing.
            if (variable != null && ValidationFeedbackAction.VariableIsValid(variable))
            {
                // If the entity id cannot be resolved, entity is null and the list stays empty.
                var entity = IdentifierUtil.Resolve(variable.DataType.EntityId, Element);
                if (entity != null)
                {
                    // Attributes are added first and associations after them, which sets their
                    // order in the member combo box.
                    members.AddRange(entity.GetAttributes(true));
                    members.AddRange(entity.GetAssociations());
                }
            }
        }
    }
}
