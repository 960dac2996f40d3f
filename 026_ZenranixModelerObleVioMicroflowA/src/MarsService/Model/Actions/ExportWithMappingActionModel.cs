/*
 * Represents an export-with-mapping action by its error handling mode only. Create maps the
 * action's error handling to the service enum and always returns a successful Result, since
 * nothing in it can fail. Equality compares the activity type and the error handling, and the hash
 * combines both as integers. The empty constructor exists for the JSON deserializer.
 */
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ExportWithMappingActionModel : MxObject<ExportWithMappingActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ExportWithMappingAction;

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        // Needed for deserialization
        public ExportWithMappingActionModel()
        {
        }

        public ExportWithMappingActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ExportWithMappingActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ErrorHandlingType == other.ErrorHandlingType);

        /// <summary>
        /// Casting the activity type to int lets it join the error handling value in the integer
        /// array given to the GetHashCode overload.
        /// </summary>
        public override int GetHashCode() =>
            GetHashCode(new[] { (int)this.ActivityType, (int)ErrorHandlingType });

        public static Result<MxObject> Create(ExportAction exportAction)
        {
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(exportAction.ErrorHandlingType);

            var model = new ExportWithMappingActionModel(marsErrorHandlingType);
            return Result.Success<MxObject>(model);
        }
    }
}
