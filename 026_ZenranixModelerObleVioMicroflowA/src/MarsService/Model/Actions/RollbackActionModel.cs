/*
 * Describes a rollback action as a MARS model object holding the refresh-in-client flag and error
 * handling. Create reads both from a modeler RollbackAction and always succeeds. Equals compares
 * ActivityType and both values, and GetHashCode combines the two values only. The error-handling
 * enum is serialized by name.
 */
#region Using directives

using Zenranix.Common;
using Zenranix.Modeler.Microflows.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion Using directives

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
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
        /// Private, so outside code builds populated instances only through Create; the public
        /// parameterless constructor leaves both values at their defaults.
        /// </summary>
        private RollbackActionModel(
            bool refreshInClient,
            MarsErrorHandlingType errorHandlingType)
        {
            RefreshInClient = refreshInClient;
            ErrorHandlingType = errorHandlingType;
        }

        public override bool Equals(RollbackActionModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Null gives false and the same reference gives true; otherwise the type and both
            // values must match.
            return ActivityType == other.ActivityType
                   && RefreshInClient == other.RefreshInClient
                   && ErrorHandlingType == other.ErrorHandlingType;
        }

        public override int GetHashCode()
        {
            var hashCode = GetHashCode(
                RefreshInClient.GetHashCode(),
                (int)ErrorHandlingType);

            return hashCode;
        }

        public static Utility.Result<MxObject> Create(
            RollbackAction rollbackAction)
        {
            // Converts the modeler's error-handling enum to the MARS enum; RefreshInClient is
            // copied unchanged in the constructor call.
            var errorHandlingType = rollbackAction.ErrorHandlingType.GetMarsErrorHandlingType();
            return Utility.Result.Success<MxObject>(
                new RollbackActionModel(
                    rollbackAction.RefreshInClient,
                    errorHandlingType));
        }
    }
}
