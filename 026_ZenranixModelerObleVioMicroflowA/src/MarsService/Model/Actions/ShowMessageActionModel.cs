/*
 * Describes a show-message action as a MARS model object made of message type, a blocking flag and
 * error handling. Create reads these from a modeler ShowMessageAction, maps the two enums to MARS
 * types and always succeeds. Equals and GetHashCode compare by these three values, and the enums
 * are serialized by name.
 */
#region Using directives

using Zenranix.Common;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowMessageActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using directives

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ShowMessageActionModel : MxObject<ShowMessageActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ShowMessageAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MessageType Type { get; set; } = MessageType.Information;

        public ShowMessageActionModel()
        {
        }

        public ShowMessageActionModel(
            bool blocking,
            MessageType type,
            MarsErrorHandlingType errorHandlingType)
        {
            Blocking = blocking;
            Type = type;
            ErrorHandlingType = errorHandlingType;
        }

        public bool Blocking { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(ShowMessageActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Null gives false and the same reference gives true; otherwise the type, Type,
            // Blocking and error handling must all match.
            return ActivityType == other.ActivityType
                   && Type == other.Type
                   && Blocking == other.Blocking
                   && ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // Combines Type, Blocking and error handling; ActivityType is constant for this class
            // and is left out.
            var hashCode = GetHashCode(
                (int)Type,
                Blocking.GetHashCode(),
                (int)ErrorHandlingType);

            return hashCode;
        }

        public static Utility.Result<MxObject> Create(
            ShowMessageAction showMessageAction)
        {
            var blocking = showMessageAction.Blocking;
            // The message type goes through GetMessageType because the modeler and MARS enums are
            // separate types.
            var messageType = showMessageAction.Type.GetMessageType();
            var errorHandlingType = showMessageAction.ErrorHandlingType.GetMarsErrorHandlingType();

            // No path here returns a failure.
            return Utility.Result.Success<MxObject>(
                new ShowMessageActionModel(
                    blocking,
                    messageType,
                    errorHandlingType));
        }
    }
}
