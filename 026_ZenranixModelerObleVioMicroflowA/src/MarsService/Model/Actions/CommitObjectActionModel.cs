/*
 * Models a commit activity by whether events run, whether the client refreshes and how errors are
 * handled. Create copies both flags straight from the CommitAction, converts the error handling
 * and always returns success. Equality compares activity type and all three settings.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class CommitObjectActionModel : MxObject<CommitObjectActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.CommitObjectAction;

        public CommitObjectActionModel()
        {
        }

        public CommitObjectActionModel(bool withEvents, bool refreshInClient, MarsErrorHandlingType errorHandlingType)
        {
            WithEvents = withEvents;
            RefreshInClient = refreshInClient;
            ErrorHandlingType = errorHandlingType;
        }

        /// <summary>
        /// Plain booleans are written as JSON true or false, without the enum-name converter that
        /// error handling uses.
        /// </summary>
        public bool WithEvents { get; set; }

        public bool RefreshInClient { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(CommitObjectActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType &&
                   WithEvents == other.WithEvents &&
                   RefreshInClient == other.RefreshInClient &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }
        
        /// <summary>
        /// Booleans enter through their own hash codes; the activity type is the seed of the base
        /// helper.
        /// </summary>
        public override int GetHashCode() => GetHashCode(WithEvents.GetHashCode(), RefreshInClient.GetHashCode(), (int) ErrorHandlingType);

        public static Result<MxObject> Create(CommitAction commitAction)
        {
            MarsErrorHandlingType errorHandlingType = commitAction.ErrorHandlingType.GetMarsErrorHandlingType();

            // Argument order must match the constructor: events flag, refresh flag, then error
            // handling.
            return Result.Success((MxObject)new CommitObjectActionModel(commitAction.WithEvents, commitAction.RefreshInClient, errorHandlingType));
        }
    }
}
