/*
 * Models a loop activity by its error handling mode only. Create reads the loop's error handling,
 * converts it to the service enum and always returns success. Equality compares activity type and
 * error handling. The hash feeds both as integers to the array-based GetHashCode overload, so
 * models that compare equal also hash equal. The empty constructor supports JSON deserialization.
 */
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    /// <remarks>from MarsService.Model.Microflows.LoopedActivityModel</remarks>
    public class LoopedActivityModel : MxObject<LoopedActivityModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.LoopedActivity;

        // Needed for deserialization
        public LoopedActivityModel()
        {
        }

        public LoopedActivityModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(LoopedActivityModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)this.ActivityType, (int)ErrorHandlingType });

        public static Result<MxObject> Create(LoopedActivity loopedActivity)
        {
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(loopedActivity.ErrorHandlingType);

            // No loop contents are captured, so two loops with the same error handling yield equal
            // models.
            var model = new LoopedActivityModel(marsErrorHandlingType);
            return Result.Success<MxObject>(model);
        }
    }
}
