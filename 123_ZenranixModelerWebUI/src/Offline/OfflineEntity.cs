using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.WebUI.Offline
{
    /// <summary>
    /// An entity an offline profile brings to the device, and how its objects are synchronized
    /// (found while collecting the profile's pages; stored per entity as an OfflineEntityConfig).
    /// </summary>
    public sealed class OfflineEntity
    {
        public OfflineEntity(EntityIdentifier entityId, OfflineEntitySyncMode syncMode)
        {
            EntityId = entityId;
            SyncMode = syncMode;
        }

        public EntityIdentifier EntityId { get; }

        public OfflineEntitySyncMode SyncMode { get; }

        /// <summary>
        /// Equal when entity and sync mode are, so an entity reached twice is listed once.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is OfflineEntity other && Equals(EntityId, other.EntityId) && SyncMode == other.SyncMode;
        }

        public override int GetHashCode()
        {
            return (EntityId?.GetHashCode() ?? 0) * 31 + SyncMode.GetHashCode();
        }
    }
}
