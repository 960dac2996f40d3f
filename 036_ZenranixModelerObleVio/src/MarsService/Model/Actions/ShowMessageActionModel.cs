/*
 * Models a show-message action for the service by whether it blocks, its message type and its
 * error handling. Create copies Blocking, converts the message type with GetMessageType and maps
 * the error handling, and it always succeeds. Equals compares these together with the activity
 * type.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class ShowMessageActionModel : MxObject<ShowMessageActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ShowMessageAction;

        public bool Blocking { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MessageType Type { get; set; } = MessageType.Information;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public ShowMessageActionModel()
        {
        }

        public ShowMessageActionModel(bool blocking, MessageType type, MarsErrorHandlingType errorHandlingType)
        {
            Blocking = blocking;
            Type = type;
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(ShowMessageActionModel other)
        {
            if (other == null) // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Only these four values count. Source actions that differ in any other property
            // produce equal models.
            return ActivityType == other.ActivityType &&
                   Type == other.Type &&
                   Blocking == other.Blocking &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            return GetHashCode((int) Type,
                Blocking
                    .GetHashCode(), // Avoid 'The enum underlying type is int and the other nullable operand is bool, but it must be int?, byte?, etc.'
                (int) ErrorHandlingType);
        }

        public static Result<MxObject> Create(ShowMessageAction showMessageAction)
        {
            var blocking = showMessageAction.Blocking;
            // GetMessageType converts the source action's type into this model's MessageType enum.
            var type = showMessageAction.Type.GetMessageType();
            var errorHandlingType = showMessageAction.ErrorHandlingType.GetMarsErrorHandlingType();
            var actionModel = new ShowMessageActionModel(blocking, type, errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }
    }
}
