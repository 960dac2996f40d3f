/*
 * Models a cast activity whose only setting is its error handling, which Create copies from a
 * modeler CastAction and always wraps in a success. Two instances are equal when activity type and
 * error handling match.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class CastActionModel : MxObject<CastActionModel>
    {
        public CastActionModel()
        {
        }

        public CastActionModel(MarsErrorHandlingType errorHandlingType)
        {
            ErrorHandlingType = errorHandlingType;
        }
        
        public override ActivityType ActivityType { get; } = ActivityType.CastAction;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(CastActionModel other)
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
        /// The base helper seeds with ActivityType, and ActivityType is also mixed in as the first
        /// prop; equal instances still get equal hashes because both values come from the same
        /// fields.
        /// </summary>
        public override int GetHashCode() => GetHashCode((int) ActivityType, (int) ErrorHandlingType);

        public static Result<MxObject> Create(CastAction castAction)
        {
            return Result.Success((MxObject)new CastActionModel(castAction.ErrorHandlingType.GetMarsErrorHandlingType()));
        }
    }
}
