/*
 * Models a create-variable activity by the primitive kind of the new variable and its error
 * handling. Create fails early on an unknown data type, then converts the type against a list of
 * five accepted primitive kinds. Any conversion failure message is passed on. Otherwise the model
 * is built from the converted kind and the mapped error handling.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class CreateVariableActionModel : MxObject<CreateVariableActionModel>
    {
        /// <summary>
        /// Only these five primitive kinds are accepted here; object and list kinds are handled by
        /// other activity models.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.Boolean,
            MxType.DateTime,
            MxType.Number,
            MxType.Enumeration,
            MxType.String
        };

        public override ActivityType ActivityType { get; } = ActivityType.CreateVariableAction;

        /// <summary>
        /// String unless a constructor or setter supplies another kind.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType VariableType { get; set; } = MxType.String;

        public CreateVariableActionModel()
        {
        }

        public CreateVariableActionModel(MxType variableType, MarsErrorHandlingType errorHandlingType)
        {
            VariableType = variableType;
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(CreateVariableActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType &&
                   VariableType == other.VariableType && ErrorHandlingType == other.ErrorHandlingType;
        }
        
        /// <summary>
        /// Mixes variable kind and error handling onto the activity type seed, matching the fields
        /// Equals compares.
        /// </summary>
        public override int GetHashCode() => GetHashCode((int) VariableType, (int) ErrorHandlingType);

        public static Result<MxObject> Create(CreateVariableAction createVariableAction)
        {
            // An unknown data type never reaches conversion; it returns a fixed failure message.
            if (createVariableAction.VariableDataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("variable data type is unknown");
            }

            Result<MxType> mxTypeResult = createVariableAction.VariableDataType.ConvertToMxType(supportedObjectTypes, createVariableAction);

            if (mxTypeResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeResult.ErrorMessage);
            }

            var errorHandlingType = createVariableAction.ErrorHandlingType.GetMarsErrorHandlingType();
            // The conversion's Value is read only after the Failed check above.
            return Result.Success((MxObject)new CreateVariableActionModel(mxTypeResult.Value, errorHandlingType));
        }
    }
}
