/*
 * Models a rollback for the service by its refresh-in-client flag and error handling. Create
 * copies both from a RollbackAction and always succeeds.
 */
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MarsService.Model.Actions
{
    public class RollbackActionModel : MxObject<RollbackActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.RollbackAction;

        public bool RefreshInClient { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public RollbackActionModel()
        {
        }

        /// <summary>
        /// Private, so outside code builds instances only through Create or the parameterless
        /// constructor plus setters.
        /// </summary>
        private RollbackActionModel(bool refreshInClient, MarsErrorHandlingType errorHandlingType)
        {
            RefreshInClient = refreshInClient;
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(RollbackActionModel other)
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
                   RefreshInClient == other.RefreshInClient &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            // ActivityType is left out of the hash. Equals checks both hashed values, so equal
            // models still hash alike.
            return GetHashCode(
                RefreshInClient.GetHashCode(),
                (int) ErrorHandlingType
            );
        }

        public static Result<MxObject> Create(RollbackAction rollbackAction)
        {
            var errorHandlingType = rollbackAction.ErrorHandlingType.GetMarsErrorHandlingType();
            // RefreshInClient is taken directly, while the error handling goes through
            // GetMarsErrorHandlingType.
            var actionModel = new RollbackActionModel(rollbackAction.RefreshInClient, errorHandlingType);
            return Result.Success<MxObject>(actionModel);
        }
    }
}
