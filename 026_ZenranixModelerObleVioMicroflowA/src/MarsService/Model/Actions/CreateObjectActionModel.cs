/*
 * Models a create-object activity by commit mode, object kind, client refresh flag and error
 * handling. Create rejects an unknown variable data type and maps the commit setting. It then
 * converts the data type to an MxType limited to PE and NPE, returning a failure with the
 * conversion's message if that step fails. The model is built only after every check passes, and
 * equality compares the activity type plus all four settings.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class CreateObjectActionModel : MxObject<CreateObjectActionModel>
    {
        /// <summary>
        /// Single objects only, persistable or not; the list kinds are accepted by the list models
        /// instead.
        /// </summary>
        private static readonly IEnumerable<MxType> supportedObjectTypes = new[]
        {
            MxType.PE,
            MxType.NPE
        };

        public override ActivityType ActivityType { get; } = ActivityType.CreateObjectAction;

        [UsedImplicitly]
        [JsonConverter(typeof(StringEnumConverter))]
        public CommitType Commit { get; set; } = CommitType.No;

        [JsonConverter(typeof(StringEnumConverter))]
        public MxType ObjectType { get; set; } = MxType.PE;

        public CreateObjectActionModel()
        {
        }

        public CreateObjectActionModel(
            CommitType commitType,
            MxType objectType,
            bool refreshInClient,
            MarsErrorHandlingType errorHandlingType)
        {
            Commit = commitType;
            ObjectType = objectType;
            RefreshInClient = refreshInClient;
            ErrorHandlingType = errorHandlingType;
        }

        /// <summary>
        /// Copied from the action by Create; also part of equality and hash.
        /// </summary>
        [UsedImplicitly] public bool RefreshInClient { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(CreateObjectActionModel other)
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
                   Commit == other.Commit &&
                   RefreshInClient == other.RefreshInClient &&
                   ObjectType == other.ObjectType &&
                   ErrorHandlingType == other.ErrorHandlingType;
        }

        /// <summary>
        /// Lists the same four settings as Equals in a fixed order; reordering would change hash
        /// values but keep equal instances hashing alike.
        /// </summary>
        public override int GetHashCode()
            => GetHashCode((int) Commit, RefreshInClient.GetHashCode(), (int) ObjectType, (int) ErrorHandlingType);

        public static Result<MxObject> Create(CreateChangeAction createObjectAction)
        {
            if (createObjectAction.VariableDataType == DataType.Unknown)
            {
                return Result.Failure<MxObject>("variable data type is unknown");
            }

            // The commit mapping runs before the conversion, but its value is used only when the
            // conversion succeeds.
            CommitType commitType = createObjectAction.Commit.GetCommitType();

            Result<MxType> mxTypeResult = createObjectAction.VariableDataType.ConvertToMxType(supportedObjectTypes, createObjectAction);

            if (mxTypeResult.Failed)
            {
                return Result.Failure<MxObject>(mxTypeResult.ErrorMessage);
            }

            MarsErrorHandlingType errorHandlingType = createObjectAction.ErrorHandlingType.GetMarsErrorHandlingType();
            
            // Argument order follows the constructor: commit, object kind, refresh flag, error
            // handling. Refresh comes third here but second in ChangeObjectActionModel.
            return Result.Success((MxObject) new CreateObjectActionModel(commitType,
                mxTypeResult.Value, 
                createObjectAction.RefreshInClient,
                errorHandlingType));
        }
    }
}
