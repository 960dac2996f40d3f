/*
 * Offers a recommendation for one kind of list change (add, clear, remove or replace), shown by a
 * fixed description per kind. It also defines how many such recommendations a group keeps and how
 * one is folded into a generic entry.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ChangeListActionRecommendation : MicroflowActionRecommendation<ChangeListAction>
    {
        private readonly ChangeListActionModel model;

        /// <summary>
        /// Optional name of the variable the change targets, held as an Option so a recommendation
        /// can be made with or without one.
        /// </summary>
        public readonly Option<string> changeVariableName;

        public ChangeListActionRecommendation(ChangeListActionModel model, Option<string> changeVariableName)
        {
            this.model = model;
            this.changeVariableName = changeVariableName;
        }

        public override string Description
        {
            get
            {
                switch (model.ChangeFunction)
                {
                    case ChangeFunctionType.Add:
                        return $"Add to a list";
                    case ChangeFunctionType.Clear:
                        return $"Clear a list";
                    case ChangeFunctionType.Remove:
                        return $"Remove from a list";
                    case ChangeFunctionType.Set:
                        return $"Replace a list";
                    default:
                        // Change functions outside the four handled cases throw
                        // InvalidOperationException with the offending value in the message.
                        throw new InvalidOperationException($"Not a recognized ChangeFunction {model.ChangeFunction}");
                }
            }
        }

        public override string RecommendationGroup => "Change list";

        /// <summary>
        /// The group is truncated in ToTopNWithGeneric mode with a limit of 5. A new properties
        /// object is created on every read.
        /// </summary>
        public override RecommendationGroupProperties GroupProperties => new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);

        /// <summary>
        /// Folding is delegated to FoldedChangeListActionRecommendation.Create, which receives this
        /// whole recommendation, including its model and variable name.
        /// </summary>
        public override MicroflowRecommendation MakeGeneric()
        {
            return FoldedChangeListActionRecommendation.Create(this);
        }
    }
}
