using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Util
{
    /// <summary>
    /// What the offline profiles of the project say about an entity.
    /// </summary>
    public static class OfflineUtil
    {
        /// <summary>
        /// Whether an offline web profile of the entity's project synchronizes the entity in the
        /// given mode (as its offline entity configuration sets it).
        /// </summary>
        public static bool IsEntityWithSyncMode(IEntity entity, OfflineEntitySyncMode syncMode)
        {
            return entity.GetProject().GetNavigation().OfflineProfiles
                .SelectMany(profile => profile.OfflineEntityConfigs)
                .Any(config => config.SyncMode == syncMode && Equals(config.EntityId, entity.Identifier));
        }
    }
}
