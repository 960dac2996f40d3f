/*
 * Builds the model for a list operation action from three parts: the list kind the operation works
 * on, the operation itself and the error handling mode. Create rejects a missing operation and
 * asks the operation for its list type. It fails on an unknown type or on one the converter
 * rejects, then maps the error handling and classifies the operation by its runtime type. The
 * properties default to Head and PEList, which a deserialized model keeps when the JSON omits
 * them.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MicroflowActions = Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ListOperationActionModel : MxObject<ListOperationActionModel>
    {
        /// <summary>
        /// Handed to the conversion in Create as the allowed kinds for the operation's input list;
        /// both entries are list kinds.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[] { MxType.NPEList, MxType.PEList };

        public override ActivityType ActivityType { get; } = ActivityType.ListOperationAction;

        [JsonConverter(typeof(StringEnumConverter))] 
        public ListOperationType Operation { get; set; } = ListOperationType.Head;

        /// <remarks>from MarsService.Model.Microflows.Actions.ObjectTypeModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ObjectType { get; set; } = MxType.PEList;

        // Needed for deserialization
        public ListOperationActionModel()
        {
        }

        public ListOperationActionModel(MxType objectType, MarsErrorHandlingType errorHandlingType, ListOperationType listOperationType)
        {
            ObjectType = objectType;
            ErrorHandlingType = errorHandlingType;
            Operation = listOperationType;
        }

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// Null is unequal and the same reference is equal; otherwise the activity type, operation,
        /// list kind and error handling must all match.
        /// </summary>
        public override bool Equals(ListOperationActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && Operation == other.Operation && ObjectType == other.ObjectType && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)Operation, (int)ObjectType, (int)ErrorHandlingType });

        public static Result<MxObject> Create(ListOperationAction listOperationAction)
        {
            // Must come before GetListType, which is called on the operation and would otherwise
            // be reached through a null reference.
            if (listOperationAction.Operation == null)
            {
                // Operation is not found. This can happen during refactoring.
                return Result.Failure<MxObject>("operation is null");
            }

            // Convert to the Mx type
            var listOperationDataType = listOperationAction.Operation.GetListType();
            if (listOperationDataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("operation input data type is unknown");
            }
            var conversionResult = MicroflowObjectsExtensions.ConvertToMxType(listOperationDataType, supportedObjectTypes, listOperationAction);
            if(conversionResult.Failed)
            {
                return Result.Failure<MxObject>(conversionResult.ErrorMessage);
            }

            // Convert to the Mars error handling type
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(listOperationAction.ErrorHandlingType);

            // Convert to the List Operation type
            var listOperationType = ConvertToMarsListOperationType(listOperationAction.Operation);

            // Create the domain model
            var listOperationActionModel = new ListOperationActionModel(conversionResult.Value, marsErrorHandlingType, listOperationType);
            return Result.Success<MxObject>(listOperationActionModel);
        }

        /// <summary>
        /// Maps each listed operation class to its service enum by type pattern. For example, a
        /// Sort instance yields ListOperationType.Sort, and any class not listed falls to the
        /// default and is reported as Head.
        /// </summary>
        private static ListOperationType ConvertToMarsListOperationType(ListOperation listOperation)
        {
            switch (listOperation)
            {
                case MicroflowActions.Filter _:
                    return ListOperationType.Filter;
                case MicroflowActions.Find _:
                    return ListOperationType.Find;
                case MicroflowActions.Head _:
                    return ListOperationType.Head;
                case MicroflowActions.Intersect _:
                    return ListOperationType.Intersect;
                case MicroflowActions.Subtract _:
                    return ListOperationType.Subtract;
                case MicroflowActions.Tail _:
                    return ListOperationType.Tail;
                case MicroflowActions.Union _:
                    return ListOperationType.Union;
                case MicroflowActions.Contains _:
                    return ListOperationType.Contains;
                case MicroflowActions.Equals _:
                    return ListOperationType.Equals;
                case MicroflowActions.Sort _:
                    return ListOperationType.Sort;
                // Head here matches the property's default, so an unrecognized operation cannot be
                // told apart from a real Head in the model.
                default:
                    return ListOperationType.Head;
            }
        }
    }
}
