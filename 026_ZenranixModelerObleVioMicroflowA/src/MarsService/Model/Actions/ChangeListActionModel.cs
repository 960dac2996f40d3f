/*
 * Models a change-list activity by its change function, list kind and error handling. Create looks
 * up the type of the variable being changed and rejects an unknown type. It then converts the type
 * to an MxType, passing the two list kinds as the accepted set, and returns any conversion failure
 * as its own. A model is built only when both checks pass.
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
    public class ChangeListActionModel : MxObject<ChangeListActionModel>
    {
        /// <summary>
        /// Passed to ConvertToMxType as the set of kinds this activity accepts; static, so it is
        /// shared by all instances and never reassigned.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.NPEList,
            MxType.PEList,
        };

        public override ActivityType ActivityType { get; } = ActivityType.ChangeListAction;

        /// <summary>
        /// Defaults to a persistable list when the parameterless constructor is used.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ObjectType { get; set; } = MxType.PEList;

        public ChangeListActionModel()
        {
        }

        public ChangeListActionModel(
            ChangeFunctionType changeFunctionType,
            MxType mxType,
            MarsErrorHandlingType errorHandlingType)
        {
            ChangeFunction = changeFunctionType;
            ObjectType = mxType;
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public ChangeFunctionType ChangeFunction { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(ChangeListActionModel other)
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
                   ChangeFunction == other.ChangeFunction &&
                   ObjectType == other.ObjectType &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        /// <summary>
        /// Covers the same fields Equals compares; the activity type enters as the seed of the base
        /// helper.
        /// </summary>
        public override int GetHashCode() =>
            GetHashCode((int) ChangeFunction, (int) ObjectType, (int) ErrorHandlingType);

        public static Result<MxObject> Create(ChangeListAction changeListAction)
        {
            // The type comes from the action's own variable lookup, keyed by the name of the
            // changed variable.
            DataType dataType = changeListAction.GetVariableType(changeListAction.ChangeVariableName);

            // Stops before conversion: an unknown type yields a failure with a fixed message
            // rather than a model.
            if (dataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("variable type is unknown");
            }

            ChangeFunctionType changeFunctionType = changeListAction.Type.GetChangeFunctionType();

            Result<MxType> mxTypeResult = dataType.ConvertToMxType(supportedObjectTypes, changeListAction);

            // The conversion's error message is passed through unchanged, rewrapped as a failure
            // of Result<MxObject>.
            if (mxTypeResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeResult.ErrorMessage);
            }

            MarsErrorHandlingType errorHandlingType =
                changeListAction.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success((MxObject) new ChangeListActionModel(
                changeFunctionType,
                mxTypeResult.Value,
                errorHandlingType));
        }
    }
}
