/*
 * Describes a show-home-page action as a MARS model object whose only variable part is its error
 * handling. Create maps that setting from the modeler action and always succeeds. Equals compares
 * ActivityType and error handling, and GetHashCode combines those same two values.
 */
#region Using directives

using Zenranix.Common;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowHomePageActions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using directives

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ShowHomePageActionModel : MxObject<ShowHomePageActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ShowHomePageAction;

        public ShowHomePageActionModel()
        {
        }

        public ShowHomePageActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(ShowHomePageActionModel other)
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
            // Unlike most of these models, the hash includes ActivityType along with the error
            // handling.
            var hashCode = GetHashCode((int)ActivityType, (int)ErrorHandlingType);

            return hashCode;
        }

        public static Utility.Result<MxObject> Create(
            ShowHomePageAction showHomePageAction)
        {
            // Built straight from the modeler action's error handling; no path returns a failure.
            var model = new ShowHomePageActionModel(showHomePageAction.ErrorHandlingType.GetMarsErrorHandlingType());
            return Utility.Result.Success<MxObject>(model);
        }
    }
}
