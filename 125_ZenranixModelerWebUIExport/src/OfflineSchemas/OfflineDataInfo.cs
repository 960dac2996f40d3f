/*
 * Describes one piece of offline data a page needs: the entity path it reaches and whether it is a
 * list. OfflineSchemaExporter turns list entries into fetch instructions.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
    internal class OfflineDataInfo
    {
        /// <summary>
        /// Private, so instances come only from the factories. ForDataSource sets IsList true and
        /// both ForObject overloads set it false.
        /// </summary>
        private OfflineDataInfo(EntityPath entityPath, bool isList)
        {
            EntityPath = entityPath;
            IsList = isList;
        }
        public EntityPath EntityPath { get; }
        public bool IsList { get; }

        public static OfflineDataInfo ForDataSource(EntityPath entityPath)
        {
            return new OfflineDataInfo(entityPath, true);
        }

        public static OfflineDataInfo ForObject(EntityPath entityPath)
        {
            return new OfflineDataInfo(entityPath, false);
        }

        public static OfflineDataInfo ForObject(EntityIdentifier entityId)
        {
            return new OfflineDataInfo(new RootEntityPath(entityId), false);
        }
    }
}
