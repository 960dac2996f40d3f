/*
 * One-time project conversion that runs FixIDs on each HttpConfiguration storage object in the
 * project, identified by the Name string.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class ConvertHttpConfiguration : OneTimeConversionBase
    {
        public override string Name => "ConvertHttpConfiguration";

        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<HttpConfiguration>().ForEach(FixIDs);
        }
    }
}
