/*
 * Models a web service call for the service by its error handling alone. Create reads only the
 * mapped error handling from a WebServiceCallAction and always returns success.
 */
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class WebServiceCallActionModel : MxObject<WebServiceCallActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.WebServiceCallAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// With no arguments, ErrorHandlingType stays at the enum's default value until a setter
        /// changes it.
        /// </summary>
        public WebServiceCallActionModel()
        {
        }

        public WebServiceCallActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(WebServiceCallActionModel other)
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
            // The hash combines the constant activity type with the error handling, so models of
            // this class differ in hash only by error handling.
            return GetHashCode(
                (int) ActivityType,
                (int) ErrorHandlingType
            );
        }

        public static Result<MxObject> Create(WebServiceCallAction webServiceCallAction)
        {
            var errorHandlingType = webServiceCallAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel = new WebServiceCallActionModel(errorHandlingType);
            // The success result is typed as MxObject, as in every other Create here, including
            // those that can fail.
            return Result.Success<MxObject>(actionModel);
        }
    }
}
