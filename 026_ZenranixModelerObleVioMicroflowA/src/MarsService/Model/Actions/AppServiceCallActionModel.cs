/*
 * Represents an app service call action as a serializable model that carries only its error
 * handling mode, built from a modeler action through Create.
 */
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class AppServiceCallActionModel : MxObject<AppServiceCallActionModel>
    {
        public override ActivityType ActivityType => ActivityType.AppServiceCallAction;

        public AppServiceCallActionModel()
        {}

        public AppServiceCallActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        /// <summary>
        /// StringEnumConverter writes this enum into the JSON by name, not by number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(AppServiceCallActionModel other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // ActivityType is fixed for this class, so in practice two instances are equal exactly
            // when their error handling types match.
            return ActivityType == other.ActivityType
                   && ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode() => GetHashCode((int) ActivityType, (int) ErrorHandlingType);

        /// <summary>
        /// Always returns success; the action's error handling type is mapped to the model's enum
        /// by GetMarsErrorHandlingType.
        /// </summary>
        public static Result<MxObject> Create(AppServiceCallAction appServiceCallAction)
            => Result.Success<MxObject>(new AppServiceCallActionModel(appServiceCallAction.ErrorHandlingType.GetMarsErrorHandlingType()));
    }
}
