/*
 * Turns a Java action call into a model holding the converted return type and the error handling
 * mode. Create runs three guarded steps in order. It fails when the called Java action cannot be
 * resolved, and fails when the call's return type is unknown. It then fails with the converter's
 * own message when the return type cannot be converted against the allowed list. Only after all
 * three pass is the error handling mapped and the model returned as a success. Both enums
 * serialize as names, and equality covers activity type, return type and error handling.
 */
using System.Collections.Generic;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class JavaActionCallActionModel : MxObject<JavaActionCallActionModel>
    {
        /// <summary>
        /// Allowed return kinds for a Java action; unlike the end event list, it holds no Binary
        /// entry.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[] { MxType.Boolean, MxType.DateTime, MxType.Enumeration, MxType.NPE, MxType.NPEList, MxType.Number, MxType.PE, MxType.PEList, MxType.String, MxType.Void };

        public override ActivityType ActivityType { get; } = ActivityType.JavaActionCallAction;
        
        /// <remarks>from MarsService.Model.Microflows.JavaActionCallActionModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ReturnType { get; set; } = MxType.String;

        // Needed for deserialization
        public JavaActionCallActionModel()
        {
        }

        public JavaActionCallActionModel(MxType returnType, MarsErrorHandlingType errorHandlingType)
        {
            ReturnType = returnType;
            ErrorHandlingType = errorHandlingType;
        }        
       
        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(JavaActionCallActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && ReturnType == other.ReturnType && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { (int)ReturnType, (int)ErrorHandlingType });

        public static Result<MxObject> Create(JavaActionCallAction javaActionCallAction)
        {
            // Resolving the action first gives a missing target its own message before any return
            // type is read.
            if (javaActionCallAction.Action == null)
            {
                // Java action is not found. This can happen during refactoring.
                return Result.Failure<MxObject>("java action is unknown");
            }

            // Convert to the Mx type
            var returnDataType = javaActionCallAction.ReturnType;
            // An unknown return type is reported here rather than handed to the converter.
            if (returnDataType.IsUnknown)
            {
                return Result.Failure<MxObject>("java action return type is unknown");
            }
            var conversionResult = MicroflowObjectsExtensions.ConvertToMxType(returnDataType, supportedObjectTypes, javaActionCallAction);
            if(conversionResult.Failed)
            {
                return Result.Failure<MxObject>(conversionResult.ErrorMessage);
            }

            // Convert to the Mars error handling type
            var marsErrorHandlingType = javaActionCallAction.ErrorHandlingType.GetMarsErrorHandlingType();

            // Create the domain model
            var javaActionCallActionModel = new JavaActionCallActionModel(conversionResult.Value, marsErrorHandlingType);
            return Result.Success<MxObject>(javaActionCallActionModel);
        }
    }
}
