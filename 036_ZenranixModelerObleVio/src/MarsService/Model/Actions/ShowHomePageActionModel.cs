/*
 * Models a show-home-page action for the service by its error handling alone. Create maps the
 * action's error handling and always succeeds. Two models are equal exactly when their activity
 * type and error handling match.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class ShowHomePageActionModel : MxObject<ShowHomePageActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ShowHomePageAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// Left empty, so properties keep their defaults when an instance is built this way.
        /// </summary>
        public ShowHomePageActionModel()
        {
        }

        public ShowHomePageActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ShowHomePageActionModel other)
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
            // Both values are cast to int before combining. The activity type is the same for
            // every instance of this class.
            return GetHashCode(
                (int) ActivityType,
                (int) ErrorHandlingType
            );
        }

        public static Result<MxObject> Create(ShowHomePageAction showHomePageAction)
        {
            var errorHandlingType = showHomePageAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel = new ShowHomePageActionModel(errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }
    }
}
