/*
 * Turns a microflow call action into a model of the called microflow's return type and the call's
 * error handling. Create looks up the called microflow only when the call stores its result in a
 * variable; otherwise the return type stays Void and the call cannot fail. When it does look, a
 * missing microflow, an unknown return type or a failed conversion each end in a failure Result
 * before the error handling is mapped.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class MicroflowCallActionModel : MxObject<MicroflowCallActionModel>
    {
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[] { MxType.Boolean, MxType.DateTime, MxType.Enumeration, MxType.NPE, MxType.NPEList, MxType.Number, MxType.PE, MxType.PEList, MxType.String, MxType.Void };

        public override ActivityType ActivityType { get; } = ActivityType.MicroflowCallAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.String;
        
        // Needed for deserialization
        public MicroflowCallActionModel()
        {
        }

        public MicroflowCallActionModel(MxType returnType, MarsErrorHandlingType errorHandlingType)
        {
            ReturnType = returnType;
            ErrorHandlingType = errorHandlingType;
        }
        
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }
        
        /// <summary>
        /// Null is unequal and the same reference is equal; otherwise the activity type, return
        /// type and error handling must match.
        /// </summary>
        public override bool Equals(MicroflowCallActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ReturnType == other.ReturnType && ErrorHandlingType == other.ErrorHandlingType);
        
        public override int GetHashCode() =>
            GetHashCode(new[] { (int)ReturnType, (int)ErrorHandlingType });

        public static Result<MxObject> Create(MicroflowCallAction microflowCallAction)
        {
            // Convert to the Mx type
            var returnType = MxType.Void;
            if (microflowCallAction.UseReturnVariable)
            {
                // Read only inside this branch, so an unresolved target matters only when the
                // result is used.
                IMicroflow microflow = microflowCallAction.MicroflowCall.Microflow;
                if(microflow == null)
                {
                    // Microflow is not found. This can happen during refactoring.
                    return Result.Failure<MxObject>("called microflow is unknown");
                }
                // Convert to the Mx type
                var microflowReturnDataType = microflow.ReturnType;
                if (microflowReturnDataType == DataType.Unknown)
                {
                    return Result.Failure<MxObject>("called microflow return type is unknown");
                }
                // For example, a called microflow returning a string gives ReturnType String if
                // the conversion accepts it; a conversion failure passes its message on unchanged.
                var conversionResult = MicroflowObjectsExtensions.ConvertToMxType(microflowReturnDataType, supportedObjectTypes, microflowCallAction);
                if(conversionResult.Failed)
                {
                    return Result.Failure<MxObject>(conversionResult.ErrorMessage);
                }
                returnType = conversionResult.Value;
            }

            // Convert to Mars error handling
            var marsErrorHandlingType = MicroflowObjectsExtensions.GetMarsErrorHandlingType(microflowCallAction.ErrorHandlingType);

            // Create the domain model
            var microflowCallActionModel = new MicroflowCallActionModel(returnType, marsErrorHandlingType);
            return Result.Success<MxObject>(microflowCallActionModel);
        }
    }
}
