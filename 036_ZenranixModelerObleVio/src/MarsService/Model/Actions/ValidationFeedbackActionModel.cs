/*
 * Models a validation feedback action for the service by its error handling alone. Create maps the
 * action's error handling and always succeeds. The JSON converter writes that value as its enum
 * name.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class ValidationFeedbackActionModel : MxObject<ValidationFeedbackActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ValidationFeedbackAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        /// <summary>
        /// Used without arguments, ErrorHandlingType keeps the enum's default value.
        /// </summary>
        public ValidationFeedbackActionModel()
        {
        }

        public ValidationFeedbackActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ValidationFeedbackActionModel other)
        {
            if (other == null) // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The ActivityType comparison is constant within this class, but it keeps Equals in
            // the same form as the other models.
            return ActivityType == other.ActivityType &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return GetHashCode(
                (int) ActivityType,
                (int) ErrorHandlingType
            );
        }

        public static Result<MxObject> Create(ValidationFeedbackAction validationFeedbackAction)
        {
            // No other property of the source action is read.
            var errorHandlingType = validationFeedbackAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel = new ValidationFeedbackActionModel(errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }
    }
}
