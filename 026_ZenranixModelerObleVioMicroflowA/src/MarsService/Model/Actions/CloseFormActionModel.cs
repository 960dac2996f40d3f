/*
 * Models a close-form activity that keeps only the error handling read from the web UI
 * CloseFormAction. Create wraps the new model in a successful Result with no checks. Equality
 * compares activity type and error handling.
 */
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.CloseFormActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class CloseFormActionModel : MxObject<CloseFormActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.CloseFormAction;

        public CloseFormActionModel()
        {
        }

        public CloseFormActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        /// <summary>
        /// Written as the enum member name; holds the enum's zero value when the parameterless
        /// constructor is used.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(CloseFormActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType && ErrorHandlingType == other.ErrorHandlingType;
        }
        
        /// <summary>
        /// The hash mixes the same two fields that Equals compares.
        /// </summary>
        public override int GetHashCode() => GetHashCode((int) ActivityType, (int) ErrorHandlingType);

        /// <summary>
        /// Upcast to MxObject so that every factory shares the Result&lt;MxObject&gt; return type.
        /// </summary>
        public static Result<MxObject> Create(CloseFormAction closeFormAction)
        {
            return Result.Success((MxObject)new CloseFormActionModel(closeFormAction.ErrorHandlingType.GetMarsErrorHandlingType()));
        }
    }
}
