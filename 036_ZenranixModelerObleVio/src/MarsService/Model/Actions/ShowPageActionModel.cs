/*
 * Models a show-page action for the service by the type of the object passed to the page and by
 * its error handling. Create looks up the data type of the action's form object variable and
 * rejects an unknown type. It converts any other type to a supported kind, returning a failure
 * message when that is not possible.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class ShowPageActionModel : MxObject<ShowPageActionModel>
    {
        /// <summary>
        /// These are the result types passed to ConvertToMxType: single objects, with no list
        /// types.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.NPE,
            MxType.PE,
        };

        public override ActivityType ActivityType { get; } = ActivityType.ShowPageAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MxType InputType { get; set; } = MxType.PE;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public ShowPageActionModel()
        {
        }

        public ShowPageActionModel(MxType inputType, MarsErrorHandlingType errorHandlingType)
        {
            InputType = inputType;
            ErrorHandlingType = errorHandlingType;
        }
        public override bool Equals(ShowPageActionModel other)
        {
            if (other == null) // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType &&
                   InputType == other.InputType &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return GetHashCode((int) InputType,
                (int) ErrorHandlingType);
        }

        public static Result<MxObject> Create(ShowPageAction showPageAction)
        {
            var variableType = showPageAction.GetVariableType(showPageAction.FormObjectVariable);
            // An unknown type fails here with its own message, before any conversion is tried.
            if (variableType == DataType.Unknown)
                return Result.Failure<MxObject>("variable data type is unknown");

            // The error handling is mapped before the type conversion, but it is used only when
            // the conversion succeeds.
            var errorHandlingType = showPageAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var dataTypeResult =
                variableType.ConvertToMxType(supportedObjectTypes, showPageAction);
            if (dataTypeResult.Failed)
            {
                return Result.Failure<MxObject>(dataTypeResult.ErrorMessage);
            }
            var actionModel = new ShowPageActionModel(dataTypeResult.Value, errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }
    }
}
