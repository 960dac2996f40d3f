/*
 * Recommends one list operation chosen by a service model. Description turns the operation type
 * into a label. Insertion sets the action type, then builds the matching ListOperation object with
 * the action as its parent. Both switches cover the same ten operation types and throw
 * InvalidOperationException for any other value, so a new type in the model needs a case in each.
 * The group uses ToTopNWithGeneric with a maximum size of 5, and MakeGeneric folds it into "Other
 * list operation".
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.ActionRecommendations
{
    public class ListOperationActionRecommendation : MicroflowActionRecommendation<ListOperationAction>
    {
        /// <summary>
        /// Service model whose Operation selects both the label and the ListOperation subtype.
        /// </summary>
        private readonly ListOperationActionModel model;
        public readonly Option<string> listVariableName;

        public ListOperationActionRecommendation(ListOperationActionModel listOperationAction,
            Option<string> listVariableName)
        {
            model = listOperationAction;
            this.listVariableName = listVariableName;
        }

        public override string Description
        {
            get
            {
                // The labels are fixed text that names no variable; for example, Head gives "Take
                // the first object".
                switch (model.Operation)
                {
                    case ListOperationType.Contains:
                        return $"Contains a list/object";
                    case ListOperationType.Equals:
                        return $"Equals to a list/object";
                    case ListOperationType.Filter:
                        return $"Filter a list";
                    case ListOperationType.Find:
                        return $"Find an object";
                    case ListOperationType.Head:
                        return $"Take the first object";
                    case ListOperationType.Intersect:
                        return $"Take objects in both";
                    case ListOperationType.Sort:
                        return $"Sort a list";
                    case ListOperationType.Subtract:
                        return $"Subtract a list/object";
                    case ListOperationType.Tail:
                        return $"Take all objects except first";
                    case ListOperationType.Union:
                        return $"Combine with a list/object";
                    default:
                        // Reached when the model carries an operation outside the ten handled
                        // here. It fires when the label is read, not when the recommendation is
                        // built.
                        throw new InvalidOperationException($"Not a recognized list operation : {model.Operation}");
                }
            }
        }

        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric,
                maximumSize: 5);

        public override string RecommendationGroup { get; } = "Perform a list operation";

        public override MicroflowRecommendation MakeGeneric()
        {
            return FoldedListOperationActionRecommendation.Create(this);
        }

        protected override void ConfigureAction(ListOperationAction action)
        {
            // Runs the base hook first, then sets the action's operation to the one matching the
            // model.
            base.ConfigureAction(action);
            action.Operation = GetListOperation(model.Operation, action);
        }

        /// <summary>
        /// Each operation is constructed with the action as its parent, then assigned back to that
        /// action's Operation.
        /// </summary>
        private ListOperation GetListOperation(ListOperationType type, ListOperationAction action)
        {
            switch (type)
            {
                case ListOperationType.Head:
                    return new Head(action);
                case ListOperationType.Contains:
                    return new Contains(action);
                case ListOperationType.Equals:
                    return new Equals(action);
                case ListOperationType.Filter:
                    return new Filter(action);
                case ListOperationType.Find:
                    return new Find(action);
                case ListOperationType.Intersect:
                    return new Intersect(action);
                case ListOperationType.Sort:
                    return new Sort(action);
                case ListOperationType.Subtract:
                    return new Subtract(action);
                case ListOperationType.Tail:
                    return new Tail(action);
                case ListOperationType.Union:
                    return new Union(action);
                default:
                    // This is the same fallback as in Description, but here it is thrown during
                    // insertion, inside the undo step opened by Apply.
                    throw new InvalidOperationException($"Unsupported list operation : {type}");
            }
        }
    }
}
