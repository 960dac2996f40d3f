/*
 * Models a change-object activity by commit mode, client refresh flag, entity kind and error
 * handling. Create refuses an action with no entity, because it reads the persistable flag from
 * that entity. Otherwise it maps the entity to PE when persistable and to NPE when not. Equality
 * compares every setting plus the activity type.
 */
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions
{
    public class ChangeObjectActionModel : MxObject<ChangeObjectActionModel>
    {
        public override ActivityType ActivityType { get; } = ActivityType.ChangeObjectAction;

        public ChangeObjectActionModel()
        {
        }

        public ChangeObjectActionModel(
            CommitType commitType,
            bool refreshInClient,
            MxType objectType,
            MarsErrorHandlingType errorHandlingType)
        {
            Commit = commitType;
            RefreshInClient = refreshInClient;
            ObjectType = objectType;
            ErrorHandlingType = errorHandlingType;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public CommitType Commit { get; set; } = CommitType.No;

        /// <summary>
        /// Copied as is from the action's flag; part of both equality and hash.
        /// </summary>
        public bool RefreshInClient { get; set; }

        /// <summary>
        /// Nullable, though Create always sets it; the default is PE when the parameterless
        /// constructor is used.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MxType? ObjectType { get; set; } = MxType.PE;

        [JsonConverter(typeof(StringEnumConverter))]
        public MarsErrorHandlingType ErrorHandlingType { get; set; }

        public override bool Equals(ChangeObjectActionModel other)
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
        /// A null ObjectType contributes -1. Equals uses lifted comparison, so two nulls are equal
        /// and null differs from any value.
        /// </summary>
        public override int GetHashCode()
            => GetHashCode((int) Commit, RefreshInClient.GetHashCode(), ObjectType.HasValue ? (int) ObjectType.Value : -1, (int) ErrorHandlingType);

        public static Result<MxObject> Create(ChangeAction changeAction)
        {
            // Checked first because the persistable flag below dereferences Entity.
            if (changeAction.Entity == null)
            {
                return Result.Failure<MxObject>("entity is null");
            }

            CommitType commitType = changeAction.Commit.GetCommitType();
            bool refreshInClient = changeAction.RefreshInClient;
            // Example: a persistable entity gives PE and any other gives NPE; list kinds never
            // arise here.
            MxType mxType = changeAction.Entity.Persistable ? MxType.PE : MxType.NPE;
            MarsErrorHandlingType errorHandlingType = changeAction.ErrorHandlingType.GetMarsErrorHandlingType();

            return Result.Success((MxObject) new ChangeObjectActionModel(
                commitType,
                refreshInClient,
                mxType,
                errorHandlingType));
        }
    }
}
