/*
 * Represents a generate-document action by its error handling mode alone, serialized as an enum
 * name. Create converts the action's error handling to the service form and wraps the model in a
 * successful Result; there is no failure path. Equals compares activity type and error handling,
 * and the hash mixes both, so equal models hash alike.
 */
using Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class GenerateDocumentActionModel : MxObject<GenerateDocumentActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.GenerateDocumentAction;

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        // Needed for deserialization
        public GenerateDocumentActionModel()
        {
        }

        public GenerateDocumentActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(GenerateDocumentActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)this.ActivityType, (int)ErrorHandlingType });

        /// <summary>
        /// Never fails: the only input read from the action is its error handling type.
        /// </summary>
        public static Result<MxObject> Create(GenerateDocumentAction generateDocumentAction)
        {
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(generateDocumentAction.ErrorHandlingType);

            var model = new GenerateDocumentActionModel(marsErrorHandlingType);
            return Result.Success<MxObject>(model);
        }
    }
}
