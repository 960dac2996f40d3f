/*
 * Defines concrete recommendations for a microflow: retrieving over an association, showing the
 * home page, a message or a page, a start event, looping over a list, a fixed object of a given
 * type, and validation feedback. Each subclasses a generic recommendation base and overrides only
 * what differs, such as its description, its group, whether it needs user input, and how the
 * inserted action or object is configured. The retrieve and loop recommendations generate the name
 * of the variable they introduce through the supplied name generator, within the microflow that
 * holds the new object.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Features.ObleVio;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class RetrieveByAssociationActionRecommendation : MicroflowActionRecommendation<RetrieveAction>
    {
        /// <summary>
        /// Association node whose Association is followed from its Start side.
        /// </summary>
        private readonly IAssociationNode node;
        private readonly IVariable variable;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public RetrieveByAssociationActionRecommendation(IAssociationNode node, IVariable variable,
            IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.node = node;
            this.variable = variable;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        protected override bool NeedsUserInput
        {
            get { return false; }
        }

        public override string Description
        {
            get
            {
                // The target type depends on the direction taken from node.Start, and that type
                // decides between the single-object and the list wording.
                DataType associationTargetDataType = node.Association.GetDataType(node.Start);
                if (!associationTargetDataType.IsList)
                {
                    // Single case, e.g. target Customer and variable Order give "Retrieve", the
                    // article from GetAOrAnArticle, then "Customer connected to "Order"".
                    return "Retrieve " + associationTargetDataType.EntityId.Name.GetAOrAnArticle() + " " +
                           associationTargetDataType.EntityId.Name
                           + " connected to \"" + variable.Name + "\"";
                }

                // List case, e.g. target Line over Order_Line from Order gives: Retrieve a list of
                // Line from "Order/Order_Line".
                return "Retrieve a list of " + associationTargetDataType.EntityId.Name + " from \"" + variable.Name +
                       "/" + node.Association.Name
                       + "\"";
            }
        }

        public override string RecommendationGroup
        {
            get { return "Retrieve over association"; }
        }

        protected override void ConfigureAction(RetrieveAction action)
        {
            base.ConfigureAction(action);

            var associationId = node.Association.Identifier;
            // The source records both the association and the start variable, which together
            // define what is retrieved.
            action.RetrieveSource = new AssociationRetrieveSource(action)
            {
                AssociationId = associationId,
                StartVariableName = variable.Name
            };

            // The helper receives the action with its new source and returns the result type used
            // for naming.
            DataType dataType = AssociationRetrieveSourceHelpers.GetVariableAssociationDataType(action, variable,
                associationId);

            // The name is generated from the result type, within the microflow that contains the
            // action.
            action.VariableName =
                microflowVariableNameGenerator.GenerateVariableName(action.Container.GetMicroflow(), dataType);
        }
    }

    public class ShowHomePageActionRecommendation : MicroflowActionRecommendation<ShowHomePageAction>
    {
        protected override bool NeedsUserInput
        {
            get { return false; }
        }

        public ShowHomePageActionRecommendation()
        {
        }
    }

    public class ShowMessageActionRecommendation : MicroflowActionRecommendation<ShowMessageAction>
    {
        private readonly ShowMessageActionModel showMessageAction;

        public ShowMessageActionRecommendation(ShowMessageActionModel showMessageAction)
        {
            this.showMessageAction = showMessageAction;
        }

        public override string Description
        {
            // Built from the text of the model type's ToString.
            get { return "Show " + showMessageAction.Type.ToString() + " message"; }
        }

        protected override void ConfigureAction(ShowMessageAction action)
        {
            base.ConfigureAction(action);

            // The model's type is converted with GetShowMessageType, and Blocking is copied
            // unchanged.
            action.Type = showMessageAction.Type.GetShowMessageType();
            action.Blocking = showMessageAction.Blocking;
        }
    }

    public class ShowPageActionRecommendation : MicroflowActionRecommendation<ShowPageAction>
    {
        public ShowPageActionRecommendation()
        {
        }
    }

    public class StartEventRecommendation : NoActionMicroflowObjectRecommendation<StartEvent>
    {
        public StartEventRecommendation()
        {
        }
    }

    /// <summary>
    /// Loops over a list variable and names the iterator through the name generator.
    /// </summary>
    public class LoopedActivityRecommendation : MicroflowObjectRecommendation<LoopedActivity>
    {
        private readonly IVariable variable;
        private readonly IMicroflowBase microflow;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;


        public LoopedActivityRecommendation(IVariable variable, IMicroflowBase microflow,
            IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.microflow = microflow;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
            this.variable = variable;
        }

        public override string Description
        {
            get { return "Loop through \"" + variable.Name + "\""; }
        }

        public override string RecommendationGroup
        {
            get { return "Loop through a list of objects"; }
        }

        protected override bool NeedsUserInput
        {
            get { return false; }
        }

        /// <summary>
        /// Returns NeedsUserInput, so the result here is false.
        /// </summary>
        protected override bool ConfigureInsertedObject(LoopedActivity insertedObject)
        {
            insertedObject.ListVariableName = variable.Name;
            // The iterator name is generated in the given microflow from the list variable's data
            // type, with "Iterator" passed as an extra argument.
            insertedObject.VariableName =
                microflowVariableNameGenerator.GenerateVariableName(microflow, variable.DataType, "Iterator");

            return NeedsUserInput;
        }
    }

    /// <summary>
    /// Inserts an object of type T with no further configuration; whether it needs user input comes
    /// from the constructor flag, which defaults to true.
    /// </summary>
    public class StaticMicroflowRecommendation<T> : MicroflowObjectRecommendation<T> where T : MicroflowObject
    {
        private readonly bool needsUserInput;
        public StaticMicroflowRecommendation(bool needsUserInput = true)
        {
            this.needsUserInput = needsUserInput;
        }

        public override string Description { get; }
        public override string RecommendationGroup { get; }

        protected override bool ConfigureInsertedObject(T insertedObject)
        {
            // Returns the constructor flag unchanged.
            return needsUserInput;
        }
    }

    public class ValidationFeedbackActionRecommendation : MicroflowActionRecommendation<ValidationFeedbackAction>
    {
        private readonly ValidationFeedbackActionModel model;
        /// <summary>
        /// Holds the option that was passed in as changeVariableName.
        /// </summary>
        public readonly Option<string> objectVariableName;

        public override string Description
        {
            get { return "Add Validation Feedback"; }
        }

        public ValidationFeedbackActionRecommendation(ValidationFeedbackActionModel model, Option<string> changeVariableName)
        {
            this.model = model;
            this.objectVariableName = changeVariableName;
        }
    }
}
