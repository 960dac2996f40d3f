/*
 * Models a REST call for the service by its activity type and error handling only. Create copies
 * the mapped error handling from a RestCallAction and always returns success.
 */
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class RestCallActionModel : MxObject<RestCallActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.RestCallAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// Parameterless constructor, which Newtonsoft.Json can use when deserializing. Built this
        /// way, ErrorHandlingType holds the enum's default value.
        /// </summary>
        public RestCallActionModel()
        {
        }

        public RestCallActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(RestCallActionModel other)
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
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // This hash includes the constant ActivityType alongside the error handling, so two
            // instances hash apart only when their error handling differs.
            return GetHashCode(
                (int) ActivityType,
                (int) ErrorHandlingType
            );
        }

        public static Result<MxObject> Create(RestCallAction restCallAction)
        {
            // Only the source action's error handling is read, and it is mapped with
            // GetMarsErrorHandlingType.
            var errorHandlingType = restCallAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel =
                new RestCallActionModel(errorHandlingType);

            return Result.Success<MxObject>(actionModel);
        }
    }
}
