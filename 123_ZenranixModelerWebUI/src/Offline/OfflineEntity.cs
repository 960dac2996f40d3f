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
    }
}
