/*
 * Holds how one offline navigation profile synchronizes the objects of one entity: the entity, its
 * sync mode, a download mode from before sync modes, and an XPath constraint. Each value lives in
 * an UndoAware wrapper created with this object as owner, and the public properties only read and
 * write those wrappers. The profile keeps these configs in its owned OfflineEntityConfigs list.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Navigation;

namespace Zenranix.Modeler.WebUI.Offline
{
    /// <summary>
    /// How the objects of one entity are synchronized to an offline profile: all, by an XPath
    /// constraint, nothing, or never.
    /// </summary>
    [ModelClass("Navigation", "OfflineEntityConfig", SdkName = "Navigation$OfflineEntityConfig")]
    public sealed class OfflineEntityConfig : DocumentObject<NavigationProfileBase>
    {
        private readonly UndoAware<EntityIdentifier> _entityId;
        private readonly UndoAware<OfflineEntitySyncMode> _syncMode;
        private readonly UndoAware<OfflineEntitySyncDownloadMode> _oldDownloadMode;
        private readonly UndoAware<string> _constraint;

        /// <summary>
        /// A new config syncs All unless a mode is passed, with an empty constraint.
        /// </summary>
        public OfflineEntityConfig(NavigationProfileBase container, EntityIdentifier entityId, OfflineEntitySyncMode syncMode = OfflineEntitySyncMode.All) : base(container)
        {
            _entityId = new UndoAware<EntityIdentifier>(this, entityId);
            _syncMode = new UndoAware<OfflineEntitySyncMode>(this, syncMode);
            // The old download mode starts at All whatever sync mode was passed in.
            _oldDownloadMode = new UndoAware<OfflineEntitySyncDownloadMode>(this, OfflineEntitySyncDownloadMode.All);
            _constraint = new UndoAware<string>(this, "");
        }

        /// <summary>
        /// Calls the main constructor with a null entity, so EntityId stays null and SyncMode is
        /// All until they are set.
        /// </summary>
        [UsedImplicitly]
        private OfflineEntityConfig(NavigationProfileBase container) : this(container, null)
        {
        }

        /// <summary>
        /// The entity is stored with Model retention, while the other three properties use
        /// Persistent.
        /// </summary>
        [ModelProperty("Entity", RetentionType.Model, SdkName = "entity")]
        public EntityIdentifier EntityId
        {
            get { return _entityId.Value; }
            set { _entityId.Value = value; }
        }

        [ModelProperty("SyncMode", RetentionType.Persistent, SdkName = "syncMode")]
        public OfflineEntitySyncMode SyncMode
        {
            get { return _syncMode.Value; }
            set { _syncMode.Value = value; }
        }

        /// <summary>
        /// The download mode from before sync modes; the conversion turns it into SyncMode.
        /// </summary>
        [ModelProperty("DownloadMode", RetentionType.Persistent)]
        public OfflineEntitySyncDownloadMode OldDownloadMode
        {
            get { return _oldDownloadMode.Value; }
            set { _oldDownloadMode.Value = value; }
        }

        /// <summary>
        /// The XPath constraint of the objects synchronized when SyncMode is Constrained.
        /// </summary>
        [ModelProperty("Constraint", RetentionType.Persistent, SdkName = "constraint")]
        public string Constraint
        {
            get { return _constraint.Value; }
            set { _constraint.Value = value; }
        }
    }
}
