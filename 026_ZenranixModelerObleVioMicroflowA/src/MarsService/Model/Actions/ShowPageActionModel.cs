/*
 * Describes a show-page action as a MARS model object made of the page input's MxType and error
 * handling. Create looks up the data type of the page's object variable and rejects Unknown. It
 * then converts that type to one of the supported single-object MxTypes, so any failure comes back
 * as a failure result. Equals and GetHashCode compare by the two values.
 */
#region Using directives

using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using directives

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ShowPageActionModel : MxObject<ShowPageActionModel>
    {
        /// <summary>
        /// Only single objects are accepted, NPE and PE; list types are not in this set, so
        /// converting them takes the failure path.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.NPE,
            MxType.PE
        };

        public override ActivityType ActivityType { get; } = ActivityType.ShowPageAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MxType InputType { get; set; } = MxType.PE;

        public ShowPageActionModel()
        {
        }

        public ShowPageActionModel(
            MxType inputType,
            MarsErrorHandlingType errorHandlingType)
        {
            InputType = inputType;
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(ShowPageActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType
                   && InputType == other.InputType
                   && ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            var hashCode = GetHashCode(
                (int)InputType,
                (int)ErrorHandlingType);

            return hashCode;
        }

        public static Utility.Result<MxObject> Create(
            ShowPageAction showPageAction)
        {
            // The variable's type is looked up through the action itself.
            var inputType = showPageAction.GetVariableType(showPageAction.FormObjectVariable);
            // Unknown is rejected before conversion, with a message of its own.
            if (inputType == DataType.Unknown)
            {
                return Utility.Result.Failure<MxObject>("variable data type is unknown");
            }
            // Computed before the conversion, but it is only used when the conversion succeeds.
            var errorHandlingType = showPageAction.ErrorHandlingType.GetMarsErrorHandlingType();
            
            // A type outside the supported set makes the conversion fail, and its error message is
            // passed through unchanged.
            var inputTypeResult = inputType.ConvertToMxType(
                supportedObjectTypes,
                showPageAction);
            if (inputTypeResult.Failed)
            {
                return Utility.Result.Failure<MxObject>(inputTypeResult.ErrorMessage);
            }

            return Utility.Result.Success<MxObject>(
                new ShowPageActionModel(inputTypeResult.Value, errorHandlingType));
        }
    }
}
