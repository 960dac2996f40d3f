/*
 * Turns a microflow delete action into a serializable model that records whether the client is
 * refreshed, the kind of object deleted and the error handling mode. Create reads the deleted
 * variable's data type and rejects an unknown type. It then converts that type against the allowed
 * object kinds and maps the error handling, returning a failure Result at the first step that
 * cannot proceed. The parameterless constructor serves JSON deserialization, where the enum
 * properties are read and written as names. Equality and hashing use only these values, so two
 * models built from equivalent actions compare equal.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class DeleteObjectActionModel : MxObject<DeleteObjectActionModel>
    {
        /// <summary>
        /// Passed to the conversion in Create as the set of object kinds allowed for a deleted
        /// variable.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[] { MxType.NPE, MxType.PE, MxType.NPEList, MxType.PEList };

        public override ActivityType ActivityType { get; } = ActivityType.DeleteObjectAction;
        
        /// <remarks>from MarsService.Model.Microflows.DeleteObjectActionModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ObjectType { get; set; } = MxType.PE;

        // Needed for deserialization
        public DeleteObjectActionModel()
        {
        }

        public DeleteObjectActionModel(bool refreshInClient, MxType objectType, MarsErrorHandlingType errorHandlingType)
        {
            RefreshInClient = refreshInClient;
            ObjectType = objectType;
            ErrorHandlingType = errorHandlingType;
        }

        /// <remarks>from MarsService.Model.Microflows.DeleteObjectActionModel</remarks> 
        public bool RefreshInClient { get; set; }

        /// <remarks>from MarsService.Model.Microflows.ErrorHandlingModel</remarks> 
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// A null argument is unequal. Because &amp;&amp; binds tighter than ||, an identical
        /// reference short-circuits to true; otherwise all four values must match.
        /// </summary>
        public override bool Equals(DeleteObjectActionModel other) =>
            other != null && (ReferenceEquals(this, other) || this.ActivityType == other.ActivityType && RefreshInClient == other.RefreshInClient && ObjectType == other.ObjectType && ErrorHandlingType == other.ErrorHandlingType);

        public override int GetHashCode() =>
            GetHashCode(new[] { RefreshInClient.GetHashCode(), (int)ObjectType, (int)ErrorHandlingType });

        public static Result<MxObject> Create(DeleteAction deleteAction)
        {
            // Convert to the Mx type
            var variableDataType = deleteAction.GetVariableType(deleteAction.DeleteVariableName);
            if (variableDataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("variable data type is unknown");
            }
            var conversionResult = MicroflowObjectsExtensions.ConvertToMxType(variableDataType, supportedObjectTypes, deleteAction);
            if(conversionResult.Failed)
            {
                return Result.Failure<MxObject>(conversionResult.ErrorMessage);
            }

            // Convert to the Mars error handling type
            var marsErrorHandlingType = deleteAction.ErrorHandlingType.GetMarsErrorHandlingType();

            // Create the domain model
            var deleteObjectActionModel = new DeleteObjectActionModel(deleteAction.RefreshInClient, conversionResult.Value, marsErrorHandlingType);
            return Result.Success<MxObject>(deleteObjectActionModel);
        }
    }
}
