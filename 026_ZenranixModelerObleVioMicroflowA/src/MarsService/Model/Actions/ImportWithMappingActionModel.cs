/*
 * Models an import-with-mapping action through its error handling mode only. Create translates the
 * action's error handling into the service enum and returns it inside a successful Result, with no
 * failure branch. Two models are equal when activity type and error handling match. The hash is
 * built from those same two values as integers, keeping it in step with Equals.
 */
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ImportWithMappingActionModel : MxObject<ImportWithMappingActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ImportWithMappingAction;

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        // Needed for deserialization
        public ImportWithMappingActionModel()
        {
        }

        /// <summary>
        /// Used by Create. The parameterless constructor is kept for deserialization, which fills
        /// ErrorHandlingType through its public setter.
        /// </summary>
        public ImportWithMappingActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ImportWithMappingActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)this.ActivityType, (int)ErrorHandlingType });

        public static Result<MxObject> Create(ImportAction importAction)
        {
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(importAction.ErrorHandlingType);

            var model = new ImportWithMappingActionModel(marsErrorHandlingType);
            return Result.Success<MxObject>(model);
        }
    }
}
