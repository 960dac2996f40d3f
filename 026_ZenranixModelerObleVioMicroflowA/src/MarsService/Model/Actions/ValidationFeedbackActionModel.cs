/*
 * Describes a validation-feedback action as a MARS model object whose only variable part is its
 * error handling. Create maps that setting from the modeler action and always succeeds. Equals
 * compares ActivityType and error handling, and GetHashCode combines those same two values. The
 * enum is serialized by name.
 */
#region Using directives

using Zenranix.Common;
using Zenranix.Modeler.WebUI.MicroflowActions.ValidationFeedbackActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using directives

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ValidationFeedbackActionModel : MxObject<ValidationFeedbackActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ValidationFeedbackAction;

        public ValidationFeedbackActionModel()
        {
        }

        public ValidationFeedbackActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(ValidationFeedbackActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Null gives false and the same reference gives true; otherwise ActivityType and error
            // handling must match.
            return ActivityType == other.ActivityType
                   && ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // Both ActivityType and error handling go into the hash, matching the fields Equals
            // compares.
            var hashCode = GetHashCode((int)ActivityType, (int)ErrorHandlingType);

            return hashCode;
        }

        public static Utility.Result<MxObject> Create(
            ValidationFeedbackAction validationFeedbackAction)
        {
            // Built straight from the modeler action's error handling; no path returns a failure.
            var model = new ValidationFeedbackActionModel(validationFeedbackAction.ErrorHandlingType.GetMarsErrorHandlingType());
            return Utility.Result.Success<MxObject>(model);
        }
    }
}
