/*
 * Models a change-variable activity whose only setting is the error handling of the source
 * ChangeVariableAction. Create copies that setting and succeeds on every path. Equality and hash
 * rest on activity type and error handling.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ChangeVariableActionModel : MxObject<ChangeVariableActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ChangeVariableAction;

        public ChangeVariableActionModel()
        {
        }

        public ChangeVariableActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(ChangeVariableActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return ActivityType == other.ActivityType && ErrorHandlingType == other.ErrorHandlingType;
        }
        
        /// <summary>
        /// Both values go to the base helper, which also seeds with ActivityType, so equal
        /// instances get equal hashes.
        /// </summary>
        public override int GetHashCode() => GetHashCode((int) ActivityType, (int) ErrorHandlingType);

        public static Result<MxObject> Create(ChangeVariableAction changeVariableAction)
        {
            // No validation is done here, unlike the models that convert a variable type.
            return Result.Success((MxObject)new ChangeVariableActionModel(changeVariableAction.ErrorHandlingType.GetMarsErrorHandlingType()));
        }
    }
}
