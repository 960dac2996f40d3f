/*
 * Recommends a list operation of the kind recorded in a model. Description maps each operation
 * type to a fixed phrase. Every entry sits in "Perform a list operation" with ToTopNWithGeneric
 * and a maximum size of 5, and MakeGeneric gives the "Other list operation" entry. Insertion and
 * action setup come from the generic action base, which sets the activity's action type to
 * ListOperationAction.
 */
using System;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MarsService;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.ActionRecommendations
{
    public class ListOperationActionRecommendation : MicroflowActionRecommendation<ListOperationAction>
    {
        private readonly ListOperationActionModel model;
        /// <summary>
        /// Optional name of a list variable, stored as passed to the constructor.
        /// </summary>
        public readonly Option<String> listVariableName;


        public ListOperationActionRecommendation(ListOperationActionModel listOperationAction, Option<String>
            listVariableName)
        {
            this.model = listOperationAction;
            this.listVariableName = listVariableName;
        }


        /// <summary>
        /// Covers ten operation types, each with one phrase. For example Head gives "Take the first
        /// object", and Tail gives "Take all objects except first".
        /// </summary>
        public override String Description
        {
            get
            {
                switch (this.model.Operation)
                {
                    case ListOperationType.Contains:
                        return "Contains a list/object";
                    case ListOperationType.Equals:
                        return "Equals to a list/object";
                    case ListOperationType.Filter:
                        return "Filter a list";
                    case ListOperationType.Find:
                        return "Find an object";
                    case ListOperationType.Head:
                        return "Take the first object";
                    case ListOperationType.Intersect:
                        return "Take objects in both";
                    case ListOperationType.Sort:
                        return "Sort a list";
                    case ListOperationType.Subtract:
                        return "Subtract a list/object";
                    case ListOperationType.Tail:
                        return "Take all objects except first";
                    case ListOperationType.Union:
                        return "Combine with a list/object";
                    default:
                        // Any other operation value throws when the description is read, naming
                        // the value in the message.
                        throw new InvalidOperationException($"Not a recognized list operation : {this.model.Operation}");
                }
            }
        }


        public override RecommendationGroupProperties GroupProperties =>
            new RecommendationGroupProperties(RecommendationTruncationMode.ToTopNWithGeneric, 5);


        public override String RecommendationGroup
            => "Perform a list operation";


        public override MicroflowRecommendation MakeGeneric() =>
            FoldedListOperationActionRecommendation.Create(this);


        /// <summary>
        /// Maps the same ten types to operation objects, each constructed with the given action.
        /// For example Sort yields a new Sort for that action.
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
                    // Equals here is the list operation type constructed with new, not
                    // object.Equals.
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
                    // An unknown type throws instead of returning null, so a returned operation is
                    // never null.
                    throw new InvalidOperationException($"Unsupported list operation : {type}");
            }
        }
    }
}
