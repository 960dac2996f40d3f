/*
 * Describes a microflow end event by the return type of the microflow that contains it. Create
 * asks the end event for its microflow and fails when that microflow's return type is unknown.
 * Otherwise it converts the return type against the allowed list and passes any conversion error
 * message through unchanged. The result feeds a single ReturnType property, serialized as an enum
 * name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    /// <remarks>from MarsService.Model.Microflows.EndEventModel</remarks>
    public class EndEventModel : MxObject<EndEventModel>
    {
        /// <summary>
        /// Allowed return kinds, including Void and Binary; the list is handed to the conversion in
        /// Create.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[] { MxType.Binary, MxType.Boolean, MxType.DateTime, MxType.Enumeration, MxType.NPE, MxType.NPEList, MxType.Number, MxType.PE, MxType.PEList, MxType.String, MxType.Void };
        public override ActivityType ActivityType { get; } = ActivityType.EndEvent;

        /// <summary>
        /// Defaults to String until set by the constructor or the deserializer.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.String;

        // Needed for deserialization
        public EndEventModel()
        {
        }

        public EndEventModel(MxType returnType)
        {
            ReturnType = returnType;
        }

        public override bool Equals(EndEventModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ReturnType == other.ReturnType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)ReturnType });

        public static Result<MxObject> Create(EndEvent endEvent)
        {
            // Convert to the Mx type
            var returnDataType = endEvent.GetMicroflow().ReturnType;
            // Checked before conversion, so an unknown return type gets its own message instead of
            // reaching the converter.
            if (returnDataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("return data type is unknown");
            }
            var conversionResult = MicroflowObjectsExtensions.ConvertToMxType(returnDataType, supportedObjectTypes, endEvent);
            if(conversionResult.Failed)
            {
                return Result.Failure<MxObject>(conversionResult.ErrorMessage);
            }

            // Create the domain model
            var endEventModel = new EndEventModel(conversionResult.Value);
            return Result.Success<MxObject>(endEventModel);
        }
    }
}
