/*
 * Marks the OData mapped value that corresponds to the entity's stream attribute. It sets
 * RepresentsStream and turns off the creatable, filterable, sortable and updatable flags.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    public class ConvertRepresentsStreamForODataMappedValue : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertRepresentsStreamForODataMappedValue"; }
        }

        public override void Convert( Core.IProject project )
        {
            project.GetAllStorageObjects<ODataMappedValue>().ForEach( Convert );
        }

        private void Convert( ODataMappedValue mappedValue )
        {
            // Only the first schema attribute flagged RepresentsStream counts. For example, with
            // schema attributes Id and Photo, where Photo represents the stream, the mapped value
            // with RemoteName Photo is converted and the one with Id returns early.
            string representsStreamAttribute = mappedValue.Container.Container.SchemaEntity?.Attributes.FirstOrDefault( ( a ) => a.RepresentsStream )?.RemoteName;
            // It is not allowed to have multiple mapped attribute representing a stream:
            if ( representsStreamAttribute != mappedValue.RemoteName )
            {
                return;
            }

            mappedValue.RepresentsStream = true;
            mappedValue.Creatable = false;
            mappedValue.Filterable = false;
            mappedValue.Sortable = false;
            mappedValue.Updatable = false;
            FixIDs( mappedValue );
        }
    }
}
