/*
 * Describes an exclusive split by the kind of its split condition and its error handling mode,
 * both serialized as enum names. Create first rejects a split whose condition type has an unknown
 * kind. It then maps the split condition and the error handling to their service enums and wraps
 * the new model in a successful Result. Equality compares the activity type and both enums; the
 * hash combines only the two enums.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    /// <remarks>from MarsService.Model.Microflows.ExclusiveSplitModel</remarks>
    public class ExclusiveSplitModel : MxObject<ExclusiveSplitModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ExclusiveSplit;

        /// <remarks>from MarsService.Model.Microflows.Actor.CaseValues.SplitConditionType</remarks>
        [JsonConverter(typeof(StringEnumConverter))]
        public SplitConditionType SplitCondition { get; set; }

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        // Needed for deserialization
        public ExclusiveSplitModel()
        {
        }

        public ExclusiveSplitModel(SplitConditionType splitConditionType, MarsErrorHandlingType errorHandlingType)
        {
            SplitCondition = splitConditionType;
            ErrorHandlingType = errorHandlingType;
        }

        /// <summary>
        /// Null is unequal and the same reference is equal; otherwise the activity type, condition
        /// kind and error handling must all match.
        /// </summary>
        public override bool Equals(ExclusiveSplitModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && SplitCondition == other.SplitCondition && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)SplitCondition, (int)ErrorHandlingType });

        public static Result<MxObject> Create(ExclusiveSplit exclusiveSplit)
        {
            var conditionType = exclusiveSplit.ConditionType;
            // Only the kind of the condition type is tested here; a split with an unknown kind
            // fails before its split condition is read.
            if (conditionType.Kind == DataTypeKind.Unknown)
            {
                return Result.Failure<MxObject>("condition type is unknown");
            }
            var splitConditionType = exclusiveSplit.SplitCondition.GetSplitConditionType();

            // Convert to Mars error handling
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(exclusiveSplit.ErrorHandlingType);

            // Create the domain model
            var exclusiveSplitModel = new ExclusiveSplitModel(splitConditionType, marsErrorHandlingType);
            return Result.Success<MxObject>(exclusiveSplitModel);
        }
    }
}
